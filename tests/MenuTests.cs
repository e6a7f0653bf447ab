/*
 * Drives the main menu through clicks and messages, then checks the screens, labels, saved prefs
 * and bonus-bucks balance that result. Every test but the prefs one starts with Menu() and ends
 * with NoScriptErrors(). Buck totals carry across screens, so the order of clicks inside a test
 * matters: the first visit to the rider screen grants 5 bucks, and the first visit to a bike
 * screen grants 5 more. Purchases take two clicks: the first shows the price, and the second pays
 * or, when the balance is short, opens the store.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	static int Bucks() {
		return ACPrefsManager.GetBonusBucks();
	}

	[Fact]
	public void OptionsSetQualityToggleFxAndGoBack() {
		Menu();
		Play.Click("Options");
		Assert.True(Scenes.Get("Options Screen").activeSelf);
		// FX starts off, so the label offers to turn it on; one click stores 1 under FXEnabled and
		// flips the label.
		Assert.Equal("TURN FX ON", Play.Text("FX Label"));
		Play.Click("FX");
		Assert.Equal(1, PlayerPrefs.GetInt("FXEnabled"));
		Assert.Equal("TURN FX OFF", Play.Text("FX Label"));
		Play.Click("Music");
		// The low quality button sets engine level 0 but stores 1 under Quality, so the saved
		// value and the engine level are numbered differently; the click also closes the options
		// screen.
		Play.Click("Quality LOW");
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Equal(1, PlayerPrefs.GetInt("Quality"));
		Assert.True(Scenes.Get("Main Screen").activeSelf);
		Assert.False(Scenes.Get("Options Screen").activeSelf);
		Scenes.Get("Menu Init").SendMessage("OnPressedHigh");
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Play.Click("Options");
		Play.Click("Close Options");
		Assert.True(Scenes.Get("Main Screen").activeSelf);
		Assert.False(Scenes.Get("Options Screen").activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void RidersGiveFiveBucksOnceAndWrapBothWays() {
		Menu();
		Play.Click("Play");
		Assert.True(Scenes.Get("Rider 1 Screen").activeSelf);
		// The first visit grants 5 bucks; going Back and pressing Play again leaves the balance at
		// 5.
		Assert.Equal(5, Bucks());
		// Previous from rider 1 wraps to rider 3 and Next from 3 back to 1, so three riders cycle;
		// the choice is saved as selectedRider.
		Play.Click("Rider 1 Previous");
		Assert.True(Scenes.Get("Rider 3 Screen").activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("selectedRider"));
		Play.Click("Rider 3 Next");
		Assert.True(Scenes.Get("Rider 1 Screen").activeSelf);
		Play.Click("Rider 1 Back");
		Play.Click("Play");
		Assert.Equal(5, Bucks());
		NoScriptErrors();
	}

	[Fact]
	public void LockedRiderIsBoughtInTwoClicksAndTooFewBucksOpenTheStore() {
		Menu();
		Play.Click("Play");
		Play.Click("Rider 1 Previous");
		// Rider 3 starts locked. The first click only swaps the label for its price of 15; the
		// second, with 5 bucks, opens the store in place of the rider screen.
		Assert.Equal("UNLOCK", Play.Text("Rider 3 Pick Label"));
		Assert.False(Scenes.Get("Rider 3 Upgrades").activeSelf);
		Assert.Equal("RIDER 3\nLOCKED", Play.Text("Rider 3 Name"));
		Play.Click("Rider 3 Pick");
		Assert.Equal("15 BONUS $", Play.Text("Rider 3 Pick Label"));
		Play.Click("Rider 3 Pick");
		Assert.True(Scenes.Get("Global Bucks Store").activeSelf);
		Assert.False(Scenes.Get("Rider 3 Screen").activeSelf);
		Assert.False(Scenes.Get("Global Get Bucks").activeSelf);
		Play.Click("Close Store");
		Assert.True(Scenes.Get("Rider 3 Screen").activeSelf);
		Assert.True(Scenes.Get("Global Get Bucks").activeSelf);

		// Leaving the screen cleared the confirmation, so buying takes two clicks again.
		ACPrefsManager.SetBonusBucks(20);
		// With 20 bucks two clicks pay the 15 and leave 5, unlock r3 and show the upgrades and
		// light; a third click picks the rider and opens its bike screen.
		Play.Click("Rider 3 Pick");
		Play.Click("Rider 3 Pick");
		Assert.True(ACPrefsManager.GetItemPurchased("r3"));
		Assert.Equal(5, Bucks());
		Assert.Equal("PICK RIDER", Play.Text("Rider 3 Pick Label"));
		Assert.True(Scenes.Get("Rider 3 Upgrades").activeSelf);
		Assert.True(Scenes.Get<Light>("Rider 3 Light").enabled);
		Play.Click("Rider 3 Pick");
		Assert.True(Scenes.Get("Bike 3 Screen").activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void RiderUpgradesCostABuckAreCappedRefundedAndSaved() {
		Menu();
		Play.Click("Play");
		ACPrefsManager.SetBonusBucks(12);
		// Each click costs a buck and adds a tenth to the slider, so with 12 bucks and 11 clicks
		// only ten are charged: the balance ends at 2 with the slider capped at 1, and Reset then
		// refunds all ten.
		for (int i = 0; i < 11; i++) {
			Play.Click("Rider 1 Stamina Button");
		}
		Assert.Equal(2, Bucks());
		Assert.Equal(1f, Scenes.Get<UISlider>("Rider 1 Stamina").sliderValue);
		Play.Click("Rider 1 Reset Button");
		Assert.Equal(12, Bucks());
		Assert.Equal(0f, Scenes.Get<UISlider>("Rider 1 Stamina").sliderValue);

		Play.Click("Rider 1 Stamina Button");
		Play.Click("Rider 1 Defense Button");
		// Bought points stay pending until Confirm: r_sta is still 0 after the click and becomes 1
		// only afterwards, with the balance 2 below 12.
		Assert.Equal(0, PlayerPrefs.GetInt("r_sta"));
		Play.Click("Rider 1 Confirm Button");
		Assert.Equal(1, ACPrefsManager.GetRiderStat(1, 1));
		Assert.Equal(1, PlayerPrefs.GetInt("r_sta"));
		Assert.Equal(1, PlayerPrefs.GetInt("r_def"));
		Assert.Equal(10, Bucks());

		// Leaving the screen without confirming refunds what is pending.
		Play.Click("Rider 1 Offense Button");
		Assert.Equal(9, Bucks());
		Play.Click("Rider 1 Back");
		Assert.Equal(10, Bucks());

		// With no bucks left a click buys nothing.
		ACPrefsManager.SetBonusBucks(0);
		Play.Click("Play");
		Play.Click("Rider 1 Stunts Button");
		Assert.Equal(0f, Scenes.Get<UISlider>("Rider 1 Stunts").sliderValue);
		NoScriptErrors();
	}

	[Fact]
	public void BikesOpenForTheRiderConfirmUpgradesGiveBucksOnceAndChangeColour() {
		Menu();
		Play.Click("Play");
		Play.Click("Rider 1 Next");
		// Rider 2 spends one of the 5 granted bucks on stamina. Pick confirms it and opens the
		// bike screen, whose first visit adds 5: 5 - 1 + 5 = 9. The second Pick leaves 9, so the
		// bike bucks come only once.
		Play.Click("Rider 2 Stamina Button");
		Play.Click("Rider 2 Pick");
		Assert.True(Scenes.Get("Bike 2 Screen").activeSelf);
		Assert.Equal(1, ACPrefsManager.GetRiderStat(2, 1));
		Assert.Equal(9, Bucks());
		Assert.Equal("Bike 2 Colour 1", Scenes.Get<Renderer>("Bike 2 Model").material.mainTexture.name);
		// Previous from colour 1 wraps to 3 and Next from 3 back to 1; the model's texture follows
		// the stored selectedBike2.
		Play.Click("Bike 2 Previous Colour");
		Assert.Equal(3, PlayerPrefs.GetInt("selectedBike2"));
		Assert.Equal("Bike 2 Colour 3", Scenes.Get<Renderer>("Bike 2 Model").material.mainTexture.name);
		Play.Click("Bike 2 Next Colour");
		Assert.Equal(1, PlayerPrefs.GetInt("selectedBike2"));
		Play.Click("Bike 2 Back");
		Play.Click("Rider 2 Pick");
		Assert.Equal(9, Bucks());
		NoScriptErrors();
	}

	[Fact]
	public void BikeUpgradesAreBoughtConfirmedAndSavedForTheRace() {
		Menu();
		Play.Click("Play");
		Play.Click("Rider 1 Pick");
		// The balance starts at 10 (5 from each first visit to the rider and bike screens). An
		// engine click and two tire clicks spend 3, leaving 7, and Reset returns all three.
		Play.Click("Bike 1 Engine Button");
		Play.Click("Bike 1 Tires Button");
		Play.Click("Bike 1 Tires Button");
		Assert.Equal(0.2f, Scenes.Get<UISlider>("Bike 1 Tires").sliderValue);
		Assert.Equal(7, Bucks());
		Play.Click("Bike 1 Reset Button");
		Assert.Equal(10, Bucks());
		Play.Click("Bike 1 Nitro Button");
		Play.Click("Bike 1 Pick");
		Assert.Equal(1, ACPrefsManager.GetBikeStat(1, 1, 2));
		Assert.Equal(1, PlayerPrefs.GetInt("b_nit"));
		Assert.Equal(9, Bucks());
		Assert.True(Scenes.Get("Weapon Screen").activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void WeaponsCycleAndAPaidWeaponCostsTwentyBucksInTwoClicks() {
		Menu();
		Play.Click("Play");
		Play.Click("Rider 1 Pick");
		Play.Click("Bike 1 Pick");
		Assert.True(Scenes.Get("Fists").activeSelf);
		Assert.Equal("RACE", Play.Text("Pick Weapon Label"));
		Assert.False(Scenes.Get("Weapon Price Tag").activeSelf);
		Play.Click("Next Weapon");
		Assert.True(Scenes.Get("Bat").activeSelf);
		Assert.False(Scenes.Get("Fists").activeSelf);
		Assert.True(Scenes.Get<Animation>("Bat").IsPlaying("bat-show"));
		Play.Click("Next Weapon");
		Play.Click("Next Weapon");
		Assert.Equal(0, PlayerPrefs.GetInt("selectedWeapon"));
		Play.Click("Next Weapon");
		Assert.Equal("UNLOCK", Play.Text("Pick Weapon Label"));
		Assert.True(Scenes.Get("Weapon Price Tag").activeSelf);
		Play.Click("Pick Weapon");
		Assert.Equal("20 BONUS $", Play.Text("Pick Weapon Label"));
		Play.Click("Pick Weapon");
		Assert.True(Scenes.Get("Global Bucks Store").activeSelf);
		Assert.False(Scenes.Get("Weapon Screen").activeSelf);
		Play.Click("Close Store");
		Assert.True(Scenes.Get("Weapon Screen").activeSelf);

		// Leaving the screen cleared the confirmation, so buying takes two clicks again.
		ACPrefsManager.SetBonusBucks(25);
		// With 25 bucks the first click only shows the price, and the second pays 20, leaving 5.
		// The third opens the level screen with selectedWeapon 1 saved.
		Play.Click("Pick Weapon");
		Assert.Equal(25, Bucks());
		Play.Click("Pick Weapon");
		Assert.Equal(5, Bucks());
		Play.Click("Pick Weapon");
		Assert.True(Scenes.Get("Level 1 Screen").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("selectedWeapon"));
		NoScriptErrors();
	}

	[Fact]
	public void LevelsWrapShowBestScoresAndLockedTracksAreBought() {
		// Prefs are set before the menu loads so that its labels read them: a best of 1500 on
		// level 2, a career score of 4200 and 12 bucks.
		ACPrefsManager.SetScore(2, 1500);
		ACPrefsManager.SetScore(4200);
		ACPrefsManager.SetBonusBucks(12);
		Menu();
		// The doubled backslash expects a literal backslash and n in the label text, not a line
		// break.
		Assert.Equal("CAREER SCORE:\\n4200", Play.Text("Career Score Label"));
		Assert.Equal("12", Play.Text("Global Bucks Label"));
		ToLevels();
		Assert.True(Scenes.Get("Level 1 Screen").activeSelf);
		// Previous from level 1 wraps to level 10 and Next from 10 back to 1, so ten levels cycle.
		Play.Click("Level 1 Previous");
		Assert.True(Scenes.Get("Level 10 Screen").activeSelf);
		Play.Click("Level 10 Next");
		Play.Click("Level 1 Next");
		Assert.True(Scenes.Get("Level 2 Screen").activeSelf);
		Assert.Equal("BEST SCORE:\\n1500", Play.Text("Level 2 Best"));
		Play.Click("Level 2 Reselect");
		Assert.True(Scenes.Get("Level 2 Screen").activeSelf);
		Assert.Equal("UNLOCK", Play.Text("Level 2 Race Label"));
		// The locked level takes two clicks, as riders and weapons do. Afterwards l2 is marked
		// bought and the button reads RACE, while the bucks label still shows 12.
		Play.Click("Level 2 Race");
		Play.Click("Level 2 Race");
		Assert.True(ACPrefsManager.GetItemPurchased("l2"));
		Assert.Equal("12", Play.Text("Global Bucks Label"));
		Assert.Equal("RACE", Play.Text("Level 2 Race Label"));
		NoScriptErrors();
	}

	[Fact]
	public void PrefsKeepTheirStoredEncodingAndDefaults() {
		// This test runs without the menu, so only the stored prefs are checked. Bucks are kept as
		// (value + 7) * 23, so the default 0 is stored as 161 and 10 as 17 * 23 = 391.
		Assert.Equal(0, ACPrefsManager.GetBonusBucks());
		Assert.Equal((0 + 7) * 23, PlayerPrefs.GetInt("30459812"));
		ACPrefsManager.SetBonusBucks(10);
		Assert.Equal(391, PlayerPrefs.GetInt("30459812"));
		ACPrefsManager.SetScore(100);
		Assert.Equal(861, PlayerPrefs.GetInt("94839256"));
		ACPrefsManager.SetScore(4, 50);
		Assert.Equal(803, PlayerPrefs.GetInt("231445674"));
		Assert.Equal(0, ACPrefsManager.GetScore(5));
		Assert.Equal(-5, ACPrefsManager.GetRiderStat(1, 1));
		ACPrefsManager.SetRiderStat(1, 1, 3);
		Assert.Equal(296, PlayerPrefs.GetInt("8451" + "0231"));
		Assert.Equal(-11, ACPrefsManager.GetBikeStat(1, 1, 1));
		ACPrefsManager.SetBikeStat(1, 1, 1, 2);
		Assert.Equal(403, PlayerPrefs.GetInt("8451" + "6451" + "4981"));
		Assert.False(ACPrefsManager.GetInitialRiderBucksAdded());
		ACPrefsManager.SetInitialRiderBucksAdded(true);
		Assert.Equal(98, PlayerPrefs.GetInt("00332456"));
		Assert.False(ACPrefsManager.GetItemPurchased("l2"));
		Assert.False(ACPrefsManager.GetRemoveFullAds());
		Assert.False(ACPrefsManager.GetRemoveAds());
	}

	[Fact]
	public void WidgetsResizeHoverRandomiseAndHide() {
		Menu();
		GameObject play = Scenes.Get("Play");
		// A press shrinks the button to 0.98 on x, checked to three decimals, while z stays 1;
		// releasing restores 1.
		play.SendMessage("OnPress", true);
		Assert.Equal(0.98f, play.transform.localScale.x, 3);
		Assert.Equal(1f, play.transform.localScale.z);
		play.SendMessage("OnPress", false);
		Assert.Equal(1f, play.transform.localScale.x);

		GameObject item = Scenes.Get("Menu Item Bike");
		// Hovering for just over a second moves the item to z -13 and turns it red; leaving it for
		// the same time returns it to z 3.
		item.SendMessage("OnMouseEnter");
		Play.Seconds(1.1f);
		Assert.Equal(-13f, item.transform.position.z, 2);
		Assert.Equal(Color.red, item.GetComponent<Renderer>().material.color);
		item.SendMessage("OnMouseExit");
		Play.Seconds(1.1f);
		Assert.Equal(3f, item.transform.position.z, 2);

		int shown = 0;
		foreach (string fight in new string[] { "Fight 1", "Fight 2", "Fight 3" }) {
			if (Scenes.Get(fight).activeSelf) shown++;
		}
		Assert.Equal(1, shown);

		Play.Click("Options");
		Assert.False(Scenes.Get("Credits Panel").activeSelf);
		Play.Click("Credits");
		Assert.True(Scenes.Get("Credits Panel").activeSelf);
		Play.Click("Close Options");
		Assert.False(Scenes.Get("Options Screen").activeSelf);

		// The loading text starts empty and the spinner hidden; only the race click on level 1
		// shows the spinner.
		Assert.Equal(string.Empty, Scenes.Get<GUIText>("Loading Text").text);
		Assert.False(Scenes.Get("Loading Spinner").activeSelf);
		ToLevels();
		Scenes.Get("Level 1 Race").SendMessage("OnClick");
		Assert.True(Scenes.Get("Loading Spinner").activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void LoadingTextLoadsItsLevelWhenStarted() {
		Menu();
		loading text = Scenes.Get<loading>("Loading Text");
		text.start = true;
		Play.Frames(1);
		Assert.Equal("Level 1", Application.loadedLevelName);
		NoScriptErrors();
	}
}
