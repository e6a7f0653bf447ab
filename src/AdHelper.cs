/*
 * Holds two static availability flags for ad networks; its enable, disable, display, request and
 * ad-callback methods all have empty bodies.
 */
using UnityEngine;

public class AdHelper : MonoBehaviour
{
	public static bool adMobAdAvailable;
	public static bool iAdAvailable;
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	public static void displayInterstitial()
	{
	}
	
	public void requestInterstitials(string interstitialUnitId)
	{
	}
	
	void interstitalAdFailed(string error)
	{
	}
	
	void interstitialAdLoaded()
	{
	}
}
