using UnityEngine;

public class ACIABAndroidEventListener : MonoBehaviour {
	public bool isBillingSupported = false;

	#region MonoBehaviour
	/// <summary>
	/// Subscribes only while enabled so a disabled listener gets no store events.
	/// </summary>
	private void OnEnable() {
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
	}

	private void OnDisable() {
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}
	#endregion

	#region Store delegates
	private void billingSupportedEvent() {
		isBillingSupported = true;
	}

	private void billingNotSupportedEvent(string error) {
		isBillingSupported = false;
	}

	private void purchaseSucceededEvent(string sku) {
		CreditProduct(sku);
	}

	/// <summary>
	/// Credits a bought product, the paid build's suffix taken off first: "removeads" removes the
	/// full-screen ads, "<n>bonusbucks" adds n bonus bucks.
	/// </summary>
	public static void CreditProduct(string sku) {
		string product = sku.Substring(0, sku.Length - Globals.GetSuffixedSku(string.Empty).Length);
		if (product == "removeads") {
			ACPrefsManager.SetRemoveAds(true);
		}
		else if (product.EndsWith("bonusbucks")) {
			ACPrefsManager.IncrementBonusBucks(int.Parse(product.Replace("bonusbucks", string.Empty)));
		}
	}

	/// <summary>
	/// A failed or unpaid purchase changes nothing.
	/// </summary>
	private void purchaseFailedEvent(string error) {
		Debug.Log("Purchase failed: " + error);
	}
	#endregion
}
