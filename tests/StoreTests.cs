/*
 * Checks the store, ad, download, tutorial, link and web-portal flows. It does this by clicking
 * menu buttons or sending messages and then reading the recorded state of the fake billing, ad and
 * alert services along with PlayerPrefs through ACPrefsManager. Purchases are credited only after
 * a test sets payPurchases on the matching billing fake. Waits that depend on networking or async
 * work go through FramesUntil, which keeps advancing frames on a wall-clock limit.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest {
	/// <summary>
	/// Advances one frame at a time until the condition holds or 15 real seconds pass; a timeout
	/// returns quietly, so the assert that follows reports the failure.
	/// </summary>
	static void FramesUntil(Func<bool> done) {
		DateTime end = DateTime.Now.AddSeconds(15);
		while (!done() && DateTime.Now < end) {
			Play.Frames(1);
		}
	}

	[Fact]
	public void LoadingShowsTheFullScreenAdAndLoadsABundledLevel() {
		// Level 4 is marked bought, so its race button loads rather than sending the player to the
		// store.
		ACPrefsManager.SetItemPurchased("l4", true);
		PlayerPrefs.SetInt("selectedLevel", 4);
		Menu();
		ToLevels();
		Scenes.Get("Level 4 Race").SendMessage("OnClick");
		Assert.Equal("LOADING...", Play.Text("Loading Label"));
		Assert.Equal(1, AdMobAndroid.interstitialsShown);
		// A bundled level needs just one frame after the click to become the loaded level.
		Play.Frames(1);
		Assert.Equal("Level 4", Application.loadedLevelName);
		NoScriptErrors();
	}

	[Fact]
	public void TheBucksStoreHidesTheScreenOnShowAndGivesItBack() {
		Menu();
		string[] screens = { "Main Screen", "Rider 1 Screen", "Bike 1 Screen", "Weapon Screen", "Level 1 Screen" };
		string[] onwards = { "Play", "Rider 1 Pick", "Bike 1 Pick", "Pick Weapon" };
		// Each pass opens the store over one screen, checks that closing restores that same
		// screen, then moves on. The last screen has no onward button, hence the bounds check.
		for (int i = 0; i < screens.Length; i++) {
			Play.Click("Global Get Bucks");
			Assert.True(Scenes.Get("Global Bucks Store").activeSelf);
			Assert.False(Scenes.Get(screens[i]).activeSelf);
			Play.Click("Close Store");
			Assert.True(Scenes.Get(screens[i]).activeSelf);
			Assert.True(Scenes.Get("Global Get Bucks").activeSelf);
			if (i < onwards.Length) {
				Play.Click(onwards[i]);
			}
		}
		NoScriptErrors();
	}

	[Fact]
	public void ALevelPastTheBundledOnesIsDownloadedOrSaysItCant() {
		// With ads removed, loading shows no interstitial.
		ACPrefsManager.SetRemoveAds(true);
		ACPrefsManager.SetItemPurchased("l10", true);
		PlayerPrefs.SetInt("selectedLevel", 10);
		Menu();
		ToLevels();
		Scenes.Get("Level 10 Race").SendMessage("OnClick");
		Assert.Equal(0, AdMobAndroid.interstitialsShown);
		Assert.Equal("DOWNLOADING...", Play.Text("Loading Label"));
		FramesUntil(() => Play.Text("Loading Label") != "DOWNLOADING...");
		// The level is not bundled and the download fails here, so the label shows the error and
		// the menu scene stays loaded.
		Assert.Equal("CAN'T DOWNLOAD. EXIT GAME AND RETRY.", Play.Text("Loading Label"));
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void PurchasesAreUnpaidByDefaultAndCreditedWhenTheStorePays() {
		Menu();
		Play.Click("Global Get Bucks");
		Play.Click("Buy 20bonusbucks");
		Assert.Equal("20bonusbucks", GoogleIAB.lastPurchase);
		// Purchases start out unpaid, so the request is recorded but nothing is credited.
		Assert.Equal(0, ACPrefsManager.GetBonusBucks());
		Play.Click("Close Store");
		Play.Click("Remove Ads");
		Assert.Equal("removeads", GoogleIAB.lastPurchase);
		Assert.False(ACPrefsManager.GetRemoveFullAds());

		GoogleIAB.payPurchases = true;
		Play.Click("Global Get Bucks");
		Play.Click("Buy 20bonusbucks");
		Assert.Equal(20, ACPrefsManager.GetBonusBucks());
		Play.Click("Buy 999bonusbucks");
		// 20 + 999 = 1019; the store also closes after a paid purchase.
		Assert.Equal(1019, ACPrefsManager.GetBonusBucks());
		Assert.False(Scenes.Get("Global Bucks Store").activeSelf);
		Play.Click("Remove Ads");
		Assert.True(ACPrefsManager.GetRemoveFullAds());
		NoScriptErrors();
	}

	[Fact]
	public void TheAmazonBuildBuysThroughAmazon() {
		Globals.isAmazonVersion = true;
		Menu();
		Assert.True(Scenes.Get<ACAmazonIAPEventListener>("Store Listeners").isBillingSupported);
		// The alternate-store build hides More Games and, inside the store, Restore Purchases.
		Assert.False(Scenes.Get("More Games").activeSelf);
		Play.Click("Global Get Bucks");
		Assert.False(Scenes.Get("Restore Purchases").activeSelf);
		Play.Click("Buy 75bonusbucks");
		Assert.Equal("75bonusbucks", AmazonIAP.lastPurchase);
		Assert.Equal(0, ACPrefsManager.GetBonusBucks());
		AmazonIAP.payPurchases = true;
		Play.Click("Buy 75bonusbucks");
		Assert.Equal(75, ACPrefsManager.GetBonusBucks());
		Play.Click("Close Store");
		Play.Click("Remove Ads");
		Assert.True(ACPrefsManager.GetRemoveFullAds());
		NoScriptErrors();
	}

	[Fact]
	public void WithoutBillingSupportNothingIsBought() {
		// No frame runs after loading, so billing has not started and the click buys nothing.
		Engine.Load("Main Menu");
		Scenes.Get("Remove Ads").SendMessage("OnClick");
		Assert.Null(GoogleIAB.lastPurchase);
		Assert.False(Scenes.Get<ACIABAndroidEventListener>("Store Listeners").isBillingSupported);
	}

	[Fact]
	public void BannersWaitForAnOpenAlertAndFollowTheScreens() {
		Engine.Load("Main Menu");
		Play.Frames(10);
		Assert.Equal("Welcome", EtceteraAndroid.alertTitle);
		Assert.True(Globals.isShowingBannerAd);
		// The banner stays hidden while the welcome alert is open and shows once it is answered.
		Assert.False(AdMobAndroid.bannerShown);
		Play.AnswerAlert();
		Assert.True(AdMobAndroid.bannerShown);
		Play.Click("Hide Ads");
		Assert.False(AdMobAndroid.bannerShown);
		Play.Click("Play");
		Play.Click("Rider 1 Back");
		// Hiding ads holds only for that screen; going back to the menu shows the banner again.
		Assert.True(AdMobAndroid.bannerShown);
		NoScriptErrors();
	}

	[Fact]
	public void TutorialsShowOncePerKeyUnlessForced() {
		Engine.Load("Main Menu");
		Play.Frames(2);
		Assert.Equal("Welcome", EtceteraAndroid.alertTitle);
		Play.AnswerAlert();
		Play.Click("Options");
		Play.Click("Close Options");
		// Closing Options opens no alert, because the welcome tutorial was already shown; Main
		// Help shows it again on purpose.
		Assert.Null(EtceteraAndroid.alertTitle);
		Play.Click("Main Help");
		Assert.Equal("Welcome", EtceteraAndroid.alertTitle);

		Assert.True(Globals.ShowTutorial("k", "t", "m"));
		Assert.False(Globals.ShowTutorial("k", "t", "m"));
		// A key shows once, unless the force flag is passed.
		Assert.True(Globals.ShowTutorial("k", "t", "m", true));
		NoScriptErrors();
	}

	[Fact]
	public void LinksOpenTheStoresPageAndQuitQuits() {
		Menu();
		Play.Click("Website");
		Assert.Equal("https://www.studio.example/", Application.openedURL);
		Scenes.Get("Rate").SendMessage("OnPress", true);
		Assert.Equal("market://details?id=com.studio.bikegame", Application.openedURL);
		Globals.isAmazonVersion = true;
		// The rate link depends on Globals.isAmazonVersion at the time of the press.
		Scenes.Get("Rate").SendMessage("OnPress", true);
		Assert.Equal("amzn://apps/android?p=com.studio.bikegame", Application.openedURL);
		Play.Click("Quit");
		Assert.True(Application.quitRequested);
		Application.platform = RuntimePlatform.IPhonePlayer;
		Play.Frames(1);
		// After one frame on an iPhone platform the Quit button is hidden.
		Assert.False(Scenes.Get("Quit").activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void WebBuildsReadThePortalUserAndTheProfile() {
		Menu();
		Assert.Equal("Guest", PlayerPrefs.GetString("Player Name"));
		Assert.Contains("RequestFacebookProfile", Application.externalCalls);
		Assert.Contains(Application.externalCalls, call => call.Contains("initAPI"));
		kongapi portal = Scenes.Get<kongapi>("KongregateAPI");
		// The portal string is split on "|": the first field becomes userId 42 and the last
		// becomes gameAuthToken.
		portal.OnKongregateAPILoaded("42|racer|token");
		Assert.True(portal.isKongregate);
		Assert.Equal(42, portal.userId);
		Assert.Equal("token", portal.gameAuthToken);

		WebCommunication social = Scenes.Get<WebCommunication>("Web Communication");
		social.SetFacebookProfileName("Racer");
		Assert.Equal("Racer", social.m_guiText.text);

		// The photo comes from a page on this machine: a PNG header of 64 by 32 pixels.
		HttpListener server = new HttpListener();
		// A random port keeps separate runs from clashing. The listener answers a single request
		// on a background task and is stopped once the texture arrives.
		int port = new System.Random().Next(20000, 40000);
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		Task.Run(() => {
			HttpListenerContext context = server.GetContext();
			byte[] png = new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 64, 0, 0, 0, 32 };
			context.Response.OutputStream.Write(png, 0, png.Length);
			context.Response.Close();
		});
		social.gameObject.SendMessage("SetFacebookProfilePhoto", "http://127.0.0.1:" + port + "/photo.png");
		FramesUntil(() => social.m_guiTexture.texture != null);
		server.Stop();
		Assert.Equal(64, social.m_guiTexture.texture.width);
		// The GUI texture's inset height follows the downloaded image's height.
		Assert.Equal(32f, social.m_guiTexture.pixelInset.height);

		GUI.Click("Post something to my wall!");
		// The wall post completes asynchronously, so the test waits for its log line.
		FramesUntil(() => Debug.log.Contains("FaceBook Publish"));
		Assert.Contains("FaceBook Publish", Debug.log);
		NoScriptErrors();
	}
}
