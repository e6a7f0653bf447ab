using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh install: no objects, no saved preferences, the plug-ins' state
/// cleared, then loads one of the example's scenes.
/// </summary>
public abstract class GameTest : IDisposable {
	protected GameTest() {
		Engine.Reset();
		Scenes.Register();
		AllStatsManager.Reset();
		ACInputButton.Clear();
		Globals.isAmazonVersion = false;
		Globals.isShowingPopup = false;
		Globals.isWaitingForPopup = false;
		Globals.isShowingBannerAd = false;
		GoogleIAB.payPurchases = false;
		AmazonIAP.payPurchases = false;
		GoogleIAB.lastPurchase = null;
		AmazonIAP.lastPurchase = null;
		AdMobAndroid.bannerShown = false;
		AdMobAndroid.interstitialsShown = 0;
		EtceteraAndroid.alertTitle = null;
		EtceteraAndroid.askedForReview = false;
		FlurryAndroid.sessionStarted = false;
		AdMobAndroid.interstitialRequested = false;
	}

	public void Dispose() {
		Globals.isAmazonVersion = false;
	}

	/// <summary>The main menu after its first frames, with the welcome alert answered.</summary>
	protected void Menu() {
		Engine.Load("Main Menu");
		Play.Frames(3);
		Play.AnswerAlert();
		Play.Frames(1);
	}

	/// <summary>From the main menu through the first rider, its bike and the free weapon to the
	/// saved level's screen, clicking what is on screen.</summary>
	protected static void ToLevels() {
		Play.Click("Play");
		Play.Click("Rider 1 Pick");
		Play.Click("Bike 1 Pick");
		Play.Click("Pick Weapon");
	}

	/// <summary>A race after the tutorial and the countdown, with the player on the road.</summary>
	protected ranking Race(int level = 1, bool rivals = false) {
		Engine.Load("Level " + level);
		if (!rivals) {
			foreach (string racer in new string[] { "Racer 1", "Racer 2", "Parked Car" }) {
				Scenes.Get(racer).SetActive(false);
			}
		}
		Play.StartRace();
		Play.Seconds(3.1f);
		return Scenes.Get<ranking>("LevelControl");
	}

	/// <summary>Races round the track, steering by tilt, until done or the time is up.</summary>
	protected static bool RaceUntil(Func<bool> done, float seconds) {
		for (float t = 0; t < seconds; t += 0.02f) {
			if (done()) return true;
			Play.SteerToNextWaypoint();
			Play.Frames(1);
		}
		return done();
	}

	protected void NoScriptErrors() {
		Assert.Empty(Debug.exceptions);
	}
}
