// Stand-in for the Etcetera Android plug-in (native alerts and the review prompt): it keeps the open
// alert and the review request. The host answers an alert through EtceteraAndroidManager.
using System;

public class EtceteraAndroid {
	public static string alertTitle, alertMessage, alertButton;
	public static bool askedForReview;

	public static void showAlert(string title, string message, string positiveButton) {
		alertTitle = title;
		alertMessage = message;
		alertButton = positiveButton;
	}

	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore) {
		askedForReview = true;
	}
}

public class EtceteraAndroidManager {
	public static event Action<string> alertButtonClickedEvent;
	public static event Action alertCancelledEvent;

	/// <summary>The player presses the alert's button: the alert closes and listeners hear it.</summary>
	public static void alertButtonClicked(string positiveButton) {
		EtceteraAndroid.alertTitle = null;
		if (alertButtonClickedEvent != null) alertButtonClickedEvent(positiveButton);
	}

	public static void alertCancelled() {
		EtceteraAndroid.alertTitle = null;
		if (alertCancelledEvent != null) alertCancelledEvent();
	}
}
