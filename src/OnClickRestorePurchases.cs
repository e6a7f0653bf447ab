/*
 * Restores purchases on click, and hides itself on enable when restoring isn't available.
 */
using UnityEngine;

public class OnClickRestorePurchases : MonoBehaviour
{
	public void OnEnable() {
		if (!Globals.CanRestorePurchases()) {
			gameObject.SetActive(false);
		}
	}
	
	public void OnClick() {
		Globals.RestorePurchases();
	}
}
