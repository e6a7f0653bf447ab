/*
 * Holds static build flags and shared UI state, builds store product IDs, sends purchases to
 * Amazon or Google Play billing, and coordinates banner ads with one-time tutorial popups.
 * ShowTutorial and showAds share isShowingPopup, so a banner requested while a popup is open is
 * deferred until NotifyPopupFinished is called.
 */
using System;
using UnityEngine;

public class Globals
{
	public static bool isPaidVersion = false;
	public static bool isAmazonVersion = false;
    public static int totalLevels = 9;
	public static bool debug = false;
	
	public static bool initialisedAdMob = false;
	public static bool useAdMob = true;
	
	public static bool isShowingPopup = false;
	public static bool isWaitingForPopup = false;

    public static string androidDeveloperPortalPublicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";

    public static bool isShowingBannerAd = false;
    public static string topBannerAd = "Race Stunt Fight 2 Android";
    public static string fullScreenAd = "Race Stunt Fight 2 Android Full";

    private static string suffix = string.Empty;

	static Globals()
	{
		// Paid builds append "p1" to every product ID, which gives them IDs separate from the free
		// build; otherwise the suffix is empty.
		suffix = string.Empty;
		if (isPaidVersion)
		{
			suffix = suffix + "p";
			suffix = suffix + "1";	
		}
	}
    
	public static string[] GetSkus()
    {
		// Paid builds leave out the remove-ads product.
		if (isPaidVersion)
		{
			string[] skusPaid = new string[] 
			{"20bonusbucks" + suffix, "75bonusbucks" + suffix, "200bonusbucks" + suffix, "999bonusbucks" + suffix};
			return skusPaid;
		}
		string[] skus = new string[] 
		{"removeads" + suffix,"20bonusbucks" + suffix, "75bonusbucks" + suffix, "200bonusbucks" + suffix, "999bonusbucks" + suffix};
		return skus;
	}
	
	public static string GetSuffixedSku(string sku)
	{
		return sku + suffix;
	}
	
    public static void PurchaseProduct(string productString)
    {
		if(isAmazonVersion)
		{
			// Expects the store's event listener to be present in the scene; the purchase is
			// requested only when that listener reports billing support.
			if ((UnityEngine.Object.FindObjectOfType(typeof(ACAmazonIAPEventListener)) as ACAmazonIAPEventListener).isBillingSupported)
			{
				AmazonIAP.initiatePurchaseRequest(GetSuffixedSku(productString));
			}
		}
		else
		{
			if ((UnityEngine.Object.FindObjectOfType(typeof(ACIABAndroidEventListener)) as ACIABAndroidEventListener).isBillingSupported)
	        {
				GoogleIAB.purchaseProduct(GetSuffixedSku(productString));
	        }
		}
    }
	
	public static bool CanRestorePurchases()
	{
		return false;
	}
	
	public static void RestorePurchases()
	{
		
	}
	
	public static void OpenURL(string AmazonURL, string GooglePlayURL, string iPhoneURL, string osxURL, string Win8URL, string DefaultURL)
	{
		string url = DefaultURL;
		if (isAmazonVersion){
			url = AmazonURL;
		}
		else {
			url = GooglePlayURL;
		}
		// Falls back to DefaultURL when the store-specific URL is null or empty, and nothing opens
		// if both are.
		if (url != null && url != string.Empty)
		{
			Application.OpenURL(url);
		}
		else if (DefaultURL != null && DefaultURL != string.Empty)
		{
			Application.OpenURL(DefaultURL);
		}
	}
	
	public static bool ShowTutorial(string key, string title, string message, bool forceShow = false)
    {
		isShowingPopup = false;
		// Shows once per key by storing 1 after display, while forceShow shows it again. The
		// return value tells callers that a popup is now open.
		if (PlayerPrefs.GetInt(key, 0) == 0 || forceShow){
			EtceteraAndroid.showAlert(title, message, "Okay");
			isShowingPopup = true;
			PlayerPrefs.SetInt(key, 1);
		}
		return isShowingPopup;
    }
	public static void NotifyPopupFinished(){
		isShowingPopup = false;
		if (isWaitingForPopup){
			isWaitingForPopup = false;
			showAds();
		}
	}
	public static void showAds(){
		isShowingBannerAd = true;
		if (!ACPrefsManager.GetRemoveAds()){
			// Defers the banner while a popup is open; NotifyPopupFinished later calls showAds
			// again.
			if (isShowingPopup){
				isWaitingForPopup = true;
				return;
			}
			AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.TopCenter);
		}
	}
	public static void hideAds(){
		isShowingBannerAd = false;
		if (!ACPrefsManager.GetRemoveAds()){
			
		AdMobAndroid.destroyBanner();
			
		}
	}
	public static void showFullScreenAd(){
		if (!ACPrefsManager.GetRemoveAds()){
			// Logs whether an interstitial is ready, then requests display either way.
			Debug.Log ("We are trying to display an Interstitial Ad: " + AdMobAndroid.isInterstitalReady());
			AdMobAndroid.displayInterstital();	
		}
	}
}
