// Stand-in for the AdMob Android plug-in: no ads are fetched or shown; it keeps whether a banner is
// on screen and how often an interstitial was requested and displayed.
public enum AdMobAndroidAd { phone, tablet, smartBanner }

public enum AdMobAdPlacement { TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }

public class AdMobAndroid {
	public static bool initialized, bannerShown, interstitialRequested;
	public static int interstitialsShown;

	public static void init(string publisherId) { initialized = true; }
	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) { bannerShown = true; }
	public static void destroyBanner() { bannerShown = false; }
	public static void requestInterstital(string interstitialUnitId) { interstitialRequested = true; }
	public static bool isInterstitalReady() { return interstitialRequested; }
	public static void displayInterstital() { interstitialsShown++; }
}
