using UnityEngine;

public class ACItemInvincibleTrigger : MonoBehaviour {
	public float invincibleTimer = 5.0f;

	/// <summary>
	/// The pickup is taken and disappears.
	/// </summary>
	public void Use() {
		gameObject.SetActive(false);
	}
}
