// Stand-in for the Google Play in-app billing plug-in. Billing answers as supported; a purchase
// answers unpaid through purchaseFailedEvent unless a test has set payPurchases itself.
using System;

public class GoogleIAB {
	public static bool payPurchases = false;
	public static string lastPurchase;

	public static void init(string publicKey) {
		GoogleIABManager.Raise(GoogleIABManager.billingSupportedEvent);
	}

	public static void purchaseProduct(string sku) {
		lastPurchase = sku;
		if (payPurchases) {
			if (GoogleIABManager.purchaseSucceededEvent != null) GoogleIABManager.purchaseSucceededEvent(sku);
		} else if (GoogleIABManager.purchaseFailedEvent != null) {
			GoogleIABManager.purchaseFailedEvent("unpaid");
		}
	}
}

public class GoogleIABManager {
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<string> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;

	internal static void Raise(Action e) {
		if (e != null) e();
	}
}
