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
		Globals.CreditProduct(sku);
	}

	/// <summary>
	/// A failed or unpaid purchase changes nothing.
	/// </summary>
	private void purchaseFailedEvent(string error) {
		Debug.Log("Purchase failed: " + error);
	}
	#endregion
}
