// Stand-in for the Flurry analytics Android plug-in: it only records that a session started.
public class FlurryAndroid {
	public static bool sessionStarted;

	public static void onStartSession(string apiKey, bool initializeInAppPurchasesOnStart, bool enableTestAds) {
		sessionStarted = true;
	}
}
