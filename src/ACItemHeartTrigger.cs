using UnityEngine;

public class ACItemHeartTrigger : MonoBehaviour {
	/// <summary>
	/// The pickup is taken and disappears.
	/// </summary>
	public void Use() {
		gameObject.SetActive(false);
	}
}
