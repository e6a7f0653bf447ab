/*
 * Deactivates its own object whenever it is enabled in the Amazon build.
 */
using UnityEngine;

public class DisableOnAmazon : MonoBehaviour {

	public void OnEnable() {
		if (Globals.isAmazonVersion) {
			gameObject.SetActive(false);
		}
	}
}
