/*
 * Loads the main menu with a quality pref set and checks that, after two frames, quality, billing,
 * review prompt, analytics and interstitial ads have started, and that releasing escape requests
 * quit.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest {
	[Fact]
	public void StartUpInitialisesServicesOnTheFirstFrameAndEscapeQuits() {
		PlayerPrefs.SetInt("Quality", 1);
		Engine.Load("Main Menu");
		Play.Frames(2);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.True(Scenes.Get<ACIABAndroidEventListener>("Store Listeners").isBillingSupported);
		Assert.True(EtceteraAndroid.askedForReview);
		Assert.True(FlurryAndroid.sessionStarted);
		Assert.True(AdMobAndroid.interstitialRequested);
		Assert.False(Scenes.Get("Game Center").activeSelf);
		Input.ReleaseKey("escape");
		Play.Frames(1);
		Assert.True(Application.quitRequested);
		NoScriptErrors();
	}
}
