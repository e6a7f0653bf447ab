/*
 * Drives one scripted session from the menu into a race and back, using the scene builders in
 * Scenes and the Play and Engine helpers, printing each screen's state and counting misses. Main
 * registers the scenes and loads the menu, then clicks through the rider, bike, weapon and level
 * screens by object name. Each step reads labels and components back through Scenes.named, so
 * every name clicked or read must match one that Scenes creates. The race is a frame loop that
 * steers, fights, takes nitro and does a stunt until the game-over flag is set or the frame cap is
 * reached. Failed expectations and logged script exceptions both make Main return 1.
 */
using System;
using UnityEngine;

/// <summary>
/// The start: plays one session as a player would, from the main menu through a race and back,
/// printing what the player sees. Exits non-zero when a step does not reach its result.
/// </summary>
public static class Program {
	/// <summary>
	/// Count of failed Expect checks; Main adds the number of logged exceptions to it when it picks
	/// the exit code.
	/// </summary>
	static int failures;

	static void Say(string line) {
		Console.WriteLine(line);
	}

	/// <summary>
	/// Records a miss without stopping, so later steps still run and print and every failure is
	/// reported, not only the first.
	/// </summary>
	static void Expect(bool ok, string what) {
		if (!ok) {
			failures++;
			Console.WriteLine("  !! expected: " + what);
		}
	}

	/// <summary>
	/// Returns the first active screen in this fixed order, so if two were active the earlier name
	/// would win. The ContainsKey test matters in the race scene, which builds none of these names
	/// and where Get would throw; there the result is none.
	/// </summary>
	static string Screen() {
		foreach (string name in new string[] { "Main Screen", "Rider 1 Screen", "Rider 2 Screen", "Rider 3 Screen", "Bike 1 Screen", "Bike 2 Screen", "Bike 3 Screen", "Weapon Screen", "Loading Screen", "Options Screen", "Global Bucks Store", "Level 1 Screen", "Level 2 Screen" }) {
			if (Scenes.named.ContainsKey(name) && Scenes.Get(name).activeInHierarchy) {
				return name;
			}
		}
		return "none";
	}

	/// <summary>
	/// Only called while the menu is loaded; the race scene's Main Camera carries no carselection.
	/// </summary>
	static string CameraOn() {
		return Scenes.Get<carselection>("Main Camera").target.name;
	}

	public static int Main() {
		Scenes.Register();
		Engine.Load("Main Menu");
		Play.Frames(10);
		Say("== Main menu");
		Say("screen: " + Screen() + ", bonus bucks: " + Play.Text("Global Bucks Label") + ", " + Play.Text("Career Score Label").Replace("\\n", " ") + ", camera on: " + CameraOn());
		Say("alert: " + EtceteraAndroid.alertTitle + " - " + EtceteraAndroid.alertMessage);
		Expect(EtceteraAndroid.alertTitle == "Welcome", "the menu tutorial opens on the first visit");
		Expect(!AdMobAndroid.bannerShown, "the banner waits while the alert is open");
		// The alert has to be answered before the banner is read, because the banner is expected
		// to stay hidden while the alert is open.
		Play.AnswerAlert();
		Play.Frames(2);
		Say("alert answered; banner ad on screen: " + AdMobAndroid.bannerShown + "; billing supported: " + Scenes.Get<ACIABAndroidEventListener>("Store Listeners").isBillingSupported);

		Say("== Rider");
		Play.Click("Play");
		Say("screen: " + Screen() + ", bonus bucks: " + Play.Text("Global Bucks Label"));
		Expect(Screen() == "Rider 1 Screen", "PLAY opens the first rider");
		// Two stamina clicks are expected to take the bucks from five to three, one each.
		Play.Click("Rider 1 Stamina Button");
		Play.Click("Rider 1 Stamina Button");
		Say("stamina +2: slider " + Scenes.Get<UISlider>("Rider 1 Stamina").sliderValue + ", bonus bucks: " + Play.Text("Global Bucks Label"));
		Expect(Play.Text("Global Bucks Label") == "3", "two upgrades cost two of the five starting bucks");

		Say("== Bike");
		Play.Click("Rider 1 Pick");
		Say("screen: " + Screen() + ", bonus bucks: " + Play.Text("Global Bucks Label") + ", camera on: " + CameraOn());
		Expect(Screen() == "Bike 1 Screen", "PICK RIDER opens the rider's bike");
		Play.Click("Bike 1 Next Colour");
		Say("bike colour: " + Scenes.Get<Renderer>("Bike 1 Model").material.mainTexture.name);
		Play.Click("Bike 1 Engine Button");
		Say("engine +1: slider " + Scenes.Get<UISlider>("Bike 1 Engine").sliderValue + ", bonus bucks: " + Play.Text("Global Bucks Label"));

		Say("== Weapon and level");
		Play.Click("Bike 1 Pick");
		Say("screen: " + Screen() + ", weapon shown: " + (Scenes.Get("Fists").activeSelf ? "Fists" : "?") + ", button: " + Play.Text("Pick Weapon Label"));
		Play.Click("Pick Weapon");
		Say("screen: " + Screen() + ", " + Play.Text("Level 1 Best").Replace("\\n", " ") + ", camera on: " + CameraOn());
		Expect(Screen() == "Level 1 Screen", "the free weapon goes on to the level screen");
		// Sent straight to the button rather than through Play.Click, and the camera is checked
		// before any frames run for the level load.
		Scenes.Get("Level 1 Race").SendMessage("OnClick");
		Say("screen: " + Screen() + ": " + Play.Text("Loading Label") + " (full-screen ads shown: " + AdMobAndroid.interstitialsShown + "), camera on: " + CameraOn());
		Expect(CameraOn() == "Loading Stand", "the menu camera follows the menu to the loading stand");
		Play.Frames(2);

		Say("== Race: " + Application.loadedLevelName);
		Expect(Application.loadedLevelName == "Level 1", "the race loads");
		Play.Frames(1);
		Say("tutorial alert: " + EtceteraAndroid.alertTitle + "; paused: " + Scenes.Get<pauseMenu>("LevelControl").IsActive() + ", header: " + Play.Text("Header Label"));
		Play.StartRace();
		Say("resumed; countdown: " + Play.Text("Timer Label") + ", rider on a " + Play.Player().name + ", lives " + Scenes.Get<ranking>("LevelControl").lives);
		Play.Seconds(3.1f);
		Say("GO! countdown over: " + !Scenes.Get<ranking>("LevelControl").IsDoingCountdown());

		ranking rank = Scenes.Get<ranking>("LevelControl");
		pauseMenu menu = Scenes.Get<pauseMenu>("LevelControl");
		int lastCheckpoint = -1, deaths = 0, stuntFrames = 0;
		bool tookNitro = false, sawRacerBeside = false, stunted = false;
		// Capped at 60 * 50 = 3000 frames, which is sixty seconds at the 50 frames this loop
		// treats as one second of stunt; the loop also stops as soon as the pause menu reports
		// game over.
		for (int frame = 0; frame < 60 * 50 && !menu.IsGameOver(); frame++) {
			Play.SteerToNextWaypoint();
			GameObject player = Play.Player();
			// The player object is null while the rider is knocked off, so every use of it is
			// guarded.
			ACPlayer acPlayer = player == null ? null : player.GetComponent<ACPlayer>();
			if (acPlayer != null && (acPlayer.leftEnemy != null || acPlayer.rightEnemy != null)) {
				if (!sawRacerBeside) {
					Say("  a racer rides beside you (" + (acPlayer.leftEnemy != null ? acPlayer.leftEnemy.name + " left" : acPlayer.rightEnemy.name + " right") + "): punch and kick!");
				}
				sawRacerBeside = true;
				// Pressed on even frames and released on odd ones, so each press is a fresh touch
				// rather than one held button.
				Play.Touch("Attack Button", frame % 2 == 0);
			} else {
				Play.Touch("Attack Button", false);
			}
			// The pickup object going inactive is taken as the nitro being collected; the button
			// is pressed on that frame and released on every frame after.
			if (!tookNitro && Scenes.Get("Nitro").activeSelf == false) {
				tookNitro = true;
				Say("  picked up a nitro; nitro button shown: " + input().nitroButton.gameObject.activeSelf);
				Play.Touch("Nitro Button", true);
			} else if (tookNitro) {
				Play.Touch("Nitro Button", false);
			}
			// From the fourth checkpoint the stunt button is held for 50 frames, then released
			// once and never pressed again.
			if (!stunted && rank.GetCheckpoints() >= 4) {
				Play.Touch("Stunt Button", true);
				stuntFrames++;
				if (stuntFrames == 50) {
					Play.Touch("Stunt Button", false);
					stunted = true;
					Say("  a one-second stunt: score " + Play.Text("Score Label"));
				}
			}
			// Only the first knock-off is printed, because deaths stops at one.
			if (player == null && deaths == 0) {
				deaths++;
				Say("  knocked off! lives left: " + rank.lives);
			}
			// Inputs are set before the frame runs so they apply to it; the lap check below reads
			// the checkpoint count that this frame produced.
			Engine.Frame();
			// A lap is a multiple of waypointCount checkpoints. With 12 waypoints the count 12
			// prints once, and lastCheckpoint stops it printing again on later frames that still
			// read 12.
			if (rank.GetCheckpoints() != lastCheckpoint && rank.GetCheckpoints() > 0 && rank.GetCheckpoints() % Scenes.waypointCount == 0) {
				lastCheckpoint = rank.GetCheckpoints();
				Say("  lap " + (rank.GetLap() - 1) + " done,"+ " place " + Play.Text("Position Label") + ", score " + Play.Text("Score Label") + ", speed " + (int)(Play.Player() == null ? 0 : Play.Player().GetComponent<Car>().GetSpeed()) + " km/h");
			}
		}
		Expect(sawRacerBeside, "a computer racer comes to fight beside the player");
		Expect(tookNitro, "the nitro pickup is taken");
		Expect(menu.IsGameOver(), "the race ends");
		// Six seconds pass before the result labels are read.
		Play.Seconds(6f);
		Say("== Result: " + Play.Text("Header Label"));
		Say(Play.Text("Result Score Label") + " | " + Play.Text("High Score Label") + " | " + Play.Text("Career Score Label"));
		Say(Play.Text("Notification Label").Replace("\n", " "));
		Expect(Play.Text("Header Label") == "RACE COMPLETE", "the finish shows the win screen");
		Say("buttons: " + (Scenes.Get("Middle Button").activeSelf ? Play.Text("Middle Button Label") : "none"));
		Play.Click("Middle Button");
		Play.Frames(3);

		Say("== Back in the " + Application.loadedLevelName);
		Play.Frames(3);
		Say(Play.Text("Career Score Label").Replace("\\n", " ") + ", bonus bucks: " + Play.Text("Global Bucks Label"));
		Expect(Application.loadedLevelName == "Main Menu", "MAIN MENU goes back to the menu");
		Expect(ACPrefsManager.GetScore() > 0, "the race adds to the career score");
		// Exceptions logged by game scripts count as problems even when every expectation held.
		foreach (Exception e in Debug.exceptions) {
			Console.WriteLine("  !! script error: " + e.GetType().Name + ": " + e.Message + e.StackTrace);
		}
		Say(failures == 0 && Debug.exceptions.Count == 0 ? "session complete" : "session had " + (failures + Debug.exceptions.Count) + " problem(s)");
		return failures == 0 && Debug.exceptions.Count == 0 ? 0 : 1;
	}

	static ACInput input() {
		return Scenes.Get<ACInput>("Inputs");
	}
}
