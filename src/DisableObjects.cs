using UnityEngine;

public class DisableObjects : MonoBehaviour
{
	public GameObject theObject;
	private Renderer[] renders;
	private int inside;
	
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
	/// again once the last one leaves.
	/// </summary>
	void OnTriggerEnter()
	{
		inside++;
		foreach (Renderer render in renders) {
			render.enabled = false;
		}
	}
	
	void OnTriggerExit()
	{
		inside--;
		if (inside > 0) {
			return;
		}
		foreach (Renderer render in renders) {
			render.enabled = true;
		}
	}
}
