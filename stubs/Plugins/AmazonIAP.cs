// Stand-in for the Amazon in-app purchasing plug-in. The item data request answers that billing is
// available; a purchase answers unpaid through purchaseFailedEvent unless a test has set
// payPurchases itself.
using System;

public class AmazonIAP {
	public static bool payPurchases = false;
	public static string lastPurchase;

	public static void initiateItemDataRequest(string[] skus) {
		if (AmazonIAPManager.itemDataRequestFinishedEvent != null) AmazonIAPManager.itemDataRequestFinishedEvent(skus);
	}

	public static void initiatePurchaseRequest(string sku) {
		lastPurchase = sku;
		if (payPurchases) {
			if (AmazonIAPManager.purchaseSuccessfulEvent != null) AmazonIAPManager.purchaseSuccessfulEvent(sku);
		} else if (AmazonIAPManager.purchaseFailedEvent != null) {
			AmazonIAPManager.purchaseFailedEvent("unpaid");
		}
	}
}

public class AmazonIAPManager {
	public static Action<string[]> itemDataRequestFinishedEvent;
	public static Action<string> purchaseSuccessfulEvent;
	public static Action<string> purchaseFailedEvent;
}
