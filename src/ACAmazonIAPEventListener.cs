using UnityEngine;

public class ACAmazonIAPEventListener : MonoBehaviour {
	public bool isBillingSupported = false;

	#region MonoBehaviour
	/// <summary>
	/// Subscribes only while enabled so a disabled listener gets no store events.
	/// </summary>
	private void OnEnable() {
		AmazonIAPManager.itemDataRequestFinishedEvent += itemDataRequestFinishedEvent;
		AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulEvent;
		AmazonIAPManager.purchaseFailedEvent += purchaseFailedEvent;
	}

	private void OnDisable() {
		AmazonIAPManager.itemDataRequestFinishedEvent -= itemDataRequestFinishedEvent;
		AmazonIAPManager.purchaseSuccessfulEvent -= purchaseSuccessfulEvent;
		AmazonIAPManager.purchaseFailedEvent -= purchaseFailedEvent;
	}
	#endregion

	#region Store delegates
	/// <summary>
	/// The store answered the item request, so it can sell them.
	/// </summary>
	private void itemDataRequestFinishedEvent(string[] skus) {
		isBillingSupported = true;
	}

	private void purchaseSuccessfulEvent(string sku) {
		ACIABAndroidEventListener.CreditProduct(sku);
	}

	/// <summary>
	/// A failed or unpaid purchase changes nothing.
	/// </summary>
	private void purchaseFailedEvent(string error) {
		Debug.Log("Purchase failed: " + error);
	}
	#endregion
}
