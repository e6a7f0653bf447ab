/*
 * Buys the ad removal product on click, and deactivates itself once ad removal is recorded.
 */
using UnityEngine;

public class OnClickBuyRemoveAds : MonoBehaviour
{	
	string productString = "removeads";
	
	public void OnClick() {
		Globals.PurchaseProduct(productString);
	}
	
	public void FixedUpdate() {
		if (ACPrefsManager.GetRemoveAds()) {
			gameObject.SetActive(false);
		}
	}
}
