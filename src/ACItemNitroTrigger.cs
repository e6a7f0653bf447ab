using UnityEngine;

public class ACItemNitroTrigger : MonoBehaviour {
	/// <summary>
	/// The pickup is taken and disappears.
	/// </summary>
	public void Use() {
		gameObject.SetActive(false);
	}
}
