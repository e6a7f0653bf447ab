using UnityEngine;

public class DisableObjects : MonoBehaviour
{
	public GameObject theObject;
	private Renderer[] renders;
	
	void Start()
	{
		Component[] components = theObject.transform.GetComponentsInChildren(typeof(Renderer));
		renders = new Renderer[components.Length];
		for (int i=0; i<components.Length; i++) {
			renders[i] = components[i] as Renderer;
		}

		if (renders == null) {
			renders = new Renderer[0];
		}
	}
	
	/// <summary>
	/// Hides every renderer under theObject while anything is inside this trigger, and shows them
	/// again on exit.
	/// </summary>
	void OnTriggerEnter()
	{
		foreach (Renderer render in renders) {
			render.enabled = false;
		}
	}
	
	void OnTriggerExit()
	{
		foreach (Renderer render in renders) {
			render.enabled = true;
		}
	}
}
