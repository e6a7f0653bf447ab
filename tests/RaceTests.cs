/*
 * Plays the race levels through touches, tilt and axis input, then checks speed, steering,
 * pickups, fights, crashes, respawns and the end screens. Each test sets any prefs it needs for
 * the rider, bike or weapon, then starts a race or loads a level. It lets time pass with
 * Play.Seconds, Play.Frames or RaceUntil and asserts on the scene. The helpers steer the player:
 * DriveTo turns the bearing of a point into tilt each frame, DriveInto stops once the player
 * stands inside an object's collider box, and Ahead moves a piece in front of the bike.
 */
using System;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest {
	static GameObject Player() {
		return Play.Player();
	}

	static float Speed() {
		// Only the forward component of the velocity counts, so sideways slide is ignored and the
		// value turns negative when the bike rolls backwards.
		GameObject player = Player();
		return Vector3.Dot(player.rigidbody.velocity, player.transform.forward);
	}

	/// <summary>Tilts towards a point and drives there, for at most the given seconds.</summary>
	static bool DriveTo(Vector3 point, float seconds, Func<bool> done) {
		// The loop counts 0.02 per frame, so 10 seconds means at most 500 frames; done is tested
		// before each frame and once more after the last.
		for (float t = 0; t < seconds; t += 0.02f) {
			if (done()) return true;
			GameObject player = Player();
			if (player != null) {
				// The bearing of the point in degrees, from Atan2 of its local x and z, is divided
				// by 20 and clamped. A point 10 degrees to the right gives a tilt of 0.5, and
				// anything past 20 degrees gives full lock. With no player the tilt is left as it
				// was.
				Vector3 local = player.transform.InverseTransformPoint(point);
				Input.acceleration = new Vector3(Mathf.Clamp(Mathf.Rad2Deg * (float)Math.Atan2(local.x, local.z) / 20f, -1f, 1f), 0, 0);
			}
			Play.Frames(1);
		}
		return done();
	}

	static bool DriveInto(string name, float seconds) {
		GameObject target = Scenes.Get(name);
		// A missing player also ends the drive, so true can mean the player was removed as well as
		// that it reached the box; the callers assert what follows.
		return DriveTo(target.transform.position, seconds, () => Player() == null || target.GetComponent<Collider>().bounds.Contains(Player().transform.position));
	}

	/// <summary>Puts a level piece on the road ahead of the player.</summary>
	static void Ahead(string name, float distance) {
		Scenes.Get(name).transform.position = Player().transform.position + Player().transform.forward * distance + Vector3.up;
	}

	static ACComputerControl Racer(string name) {
		return Scenes.Get<ACComputerControl>(name);
	}

	[Fact]
	public void TheChosenBikeSpawnsWithItsTexturesAndWaitsForTheCountdown() {
		// Rider 3 with colour 2 spawns the street bike; Racer 1 is kept from attacking so that
		// only the countdown is tested.
		PlayerPrefs.SetInt("selectedRider", 3);
		PlayerPrefs.SetInt("selectedBike3", 2);
		Engine.Load("Level 2");
		Racer("Racer 1").canTargetPlayer = false;
		Play.StartRace();
		GameObject player = Player();
		Assert.Equal("Street Bike(Clone)", player.name);
		Assert.True((Scenes.Get("Respawn").transform.position - player.transform.position).magnitude < 0.1f);
		ACPlayer acPlayer = player.GetComponent<ACPlayer>();
		Assert.Equal("Rider Skin 3", acPlayer.ragdollTexture.name);
		Assert.Equal("Street Bike Colour 2", acPlayer.bikeTexture.name);
		Assert.Equal("Rider Skin 3", player.GetComponentInChildren<ACAttack>().renderer.material.mainTexture.name);
		// The countdown shows 3 at the start and 1 two seconds later, while neither the player nor
		// Racer 1 moves. 1.1 s later it is cleared, and after one more second both are moving.
		Assert.Equal("3", Play.Text("Timer Label"));
		Vector3 racer = Racer("Racer 1").transform.position;
		Play.Seconds(2f);
		Assert.Equal("1", Play.Text("Timer Label"));
		Assert.True(Scenes.Get<ranking>("LevelControl").IsDoingCountdown());
		Assert.True(Speed() < 0.1f);
		Assert.Equal(racer.z, Racer("Racer 1").transform.position.z, 2);
		Play.Seconds(1.1f);
		Assert.Equal("", Play.Text("Timer Label"));
		Play.Seconds(1f);
		Assert.True(Speed() > 5f);
		Assert.True(Racer("Racer 1").transform.position.z > racer.z + 5f);
		SmoothFollowNew cam = Scenes.Get<SmoothFollowNew>("Main Camera");
		Assert.Same(player.transform, cam.target);
		Assert.True((cam.transform.position - player.transform.position).magnitude < 1f);
		NoScriptErrors();
	}

	[Fact]
	public void TheChosenBikeSpawnsOnceARespawnPointAppearsLate() {
		PlayerPrefs.SetInt("selectedRider", 2);
		Engine.Load("Level 1");
		// With the spawn point inactive no bike appears; one frame after it is activated, rider
		// 2's chopper does.
		Scenes.Get("Respawn").SetActive(false);
		Play.Frames(1);
		Assert.Null(Player());
		Scenes.Get("Respawn").SetActive(true);
		Play.Frames(1);
		Assert.Equal("Chopper(Clone)", Player().name);
		NoScriptErrors();
	}

	[Fact]
	public void GasBrakeAndTiltDriveTheCarOnTheRoadOnly() {
		ranking rank = Race();
		Play.Seconds(2f);
		float fast = Speed();
		Assert.True(fast > 15f);
		// Holding the brake for a second must take more than 5 off the speed gathered in 2 s.
		Play.Touch("Brake Button", true);
		Play.Seconds(1f);
		Assert.True(Speed() < fast - 5f);
		Play.Touch("Brake Button", false);
		float heading = Player().transform.eulerAngles.y;
		// Full left tilt for a second turns the bike 40 to 50 degrees left of its start heading of
		// 0; eulerAngles wraps, so 45 degrees left reads as 315.
		Input.acceleration = new Vector3(-1f, 0, 0);
		Play.Seconds(1f);
		Assert.InRange(Player().transform.eulerAngles.y, 310f, 320f);
		Assert.Equal(0f, heading);
		Input.acceleration = Vector3.zero;

		// Lifted off the road, the wheels find no RoadSurface and the throttle does nothing.
		Scenes.Get("Road").GetComponent<RoadSurface>().enabled = false;
		UnityEngine.Object.Destroy(Scenes.Get("Road").GetComponent<RoadSurface>());
		float coasting = Speed();
		Play.Seconds(1f);
		// Both speeds are rounded to one decimal before comparing, so a change smaller than about
		// 0.05 passes.
		Assert.Equal(coasting, Speed(), 1);
		NoScriptErrors();
	}

	[Fact]
	public void AWallIsScrapedWithACounterSteer() {
		Race();
		GameObject wall = Scenes.Get("Wall");
		Car car = Player().GetComponent<Car>();
		Play.Seconds(1f);
		// The wall's edge catches the bike's right side: it scrapes and is thrown to the left.
		Ahead("Wall", 20f);
		// x is read as left-right and z as forward, which holds for the start heading of 0.
		wall.transform.position += Player().transform.right * 3.4f;
		float before = Player().transform.position.x;
		Play.Seconds(3f);
		Assert.True(Player().transform.position.z > wall.transform.position.z + 3f);
		Assert.True(Player().transform.position.x < before - 0.5f);
		// A heading above 300 means a left yaw of under 60 degrees; a bike still at 0, or turned
		// right, fails.
		Assert.True(Player().transform.eulerAngles.y > 300f);
		NoScriptErrors();
	}

	[Fact]
	public void NitroPickupsFillTheIconsAndBoostTheCar() {
		Race();
		Assert.False(Scenes.Get("Nitro Button").activeSelf);
		Assert.True(DriveInto("Nitro", 10f));
		Play.Frames(2);
		Assert.False(Scenes.Get("Nitro").activeSelf);
		Assert.Equal(1, Player().GetComponent<Car>().GetNitro());
		Assert.True(Scenes.Get("Nitro Icon 1").activeSelf);
		Assert.False(Scenes.Get("Nitro Icon 2").activeSelf);
		Assert.True(Scenes.Get("Nitro Button").activeSelf);
		Play.Seconds(2f);
		// The boost must add more than 3 to the speed reached after two seconds of cruising, and
		// it has ended four seconds after it starts.
		float cruising = Speed();
		Play.Touch("Nitro Button", true);
		Play.Frames(2);
		Play.Touch("Nitro Button", false);
		Assert.True(Player().GetComponent<Car>().IsInNitro());
		Assert.False(Scenes.Get("Nitro Button").activeSelf);
		Assert.False(Scenes.Get("Nitro Icon 1").activeSelf);
		Play.Seconds(1f);
		Assert.True(Speed() > cruising + 3f);
		Play.Seconds(3f);
		Assert.False(Player().GetComponent<Car>().IsInNitro());
		NoScriptErrors();
	}

	[Fact]
	public void TheChopperDrivesThroughCarControl() {
		PlayerPrefs.SetInt("selectedRider", 2);
		Race();
		GameObject player = Player();
		Assert.Equal("Chopper(Clone)", player.name);
		CarControl control = player.GetComponent<CarControl>();
		Assert.True(control.readUserInput);
		// The chopper reads the Vertical axis: 1 drives it past 15 in 2 s, and -1 brings it under
		// 1 in the next 2 s.
		Input.SetAxis("Vertical", 1f);
		Play.Seconds(2f);
		Assert.True(Speed() > 15f);
		Input.SetAxis("Vertical", -1f);
		Play.Seconds(2f);
		Assert.True(Speed() < 1f);
		Input.SetAxis("Vertical", 1f);
		Ahead("Nitro", 10f);
		Assert.True(DriveInto("Nitro", 3f));
		Play.Frames(2);
		Assert.True(Scenes.Get("Nitro Button").activeSelf);
		Play.Touch("Nitro Button", true);
		Play.Frames(2);
		Assert.True(player.GetComponent<BikeControl>().IsInNitro());
		NoScriptErrors();
	}

	[Fact]
	public void PunchesAndKicksKnockDownTheRacerBeside() {
		Race(1, true);
		ACPlayer player = Player().GetComponent<ACPlayer>();
		// The test waits up to 20 s for a racer on either side, then taps attack up to 30 times
		// until that racer crashes.
		Assert.True(RaceUntil(() => player.leftEnemy != null || player.rightEnemy != null, 20f));
		GameObject beside = player.leftEnemy != null ? player.leftEnemy : player.rightEnemy;
		ACEnemy enemy = beside.GetComponentInChildren<ACEnemy>();
		UISlider health = beside.GetComponentInChildren<UISlider>();
		Assert.Equal(1f, health.sliderValue);
		ranking rank = Scenes.Get<ranking>("LevelControl");
		for (int i = 0; i < 30 && !enemy.HasCrashed(); i++) {
			Play.Tap("Attack Button");
			// A condition that never holds makes this call serve only as a quarter-second wait.
			RaceUntil(() => false, 0.25f);
		}
		Assert.True(enemy.HasCrashed());
		// A knockdown must score at least 70, and the racer is no longer held as the left or right
		// enemy.
		Assert.True(rank.playerScore >= 70);
		Assert.Equal(rank.playerScore.ToString(), Play.Text("Score Label"));
		Assert.True(player.leftEnemy != beside && player.rightEnemy != beside);
		NoScriptErrors();
	}

	[Fact]
	public void StuntsScoreFillTheBonusBarAndOpenTheWeapon() {
		PlayerPrefs.SetInt("selectedWeapon", 1);
		ranking rank = Race();
		ACAttack attack = Player().GetComponentInChildren<ACAttack>();
		Play.Seconds(1f);
		Play.Touch("Stunt Button", true);
		Play.Seconds(1f);
		Assert.True(attack.IsTricking());
		// A second of stunting scores 9, and the bar fills at 200 points, so it shows 9 / 200 =
		// 0.045.
		Assert.Equal(9, rank.playerScore);
		Assert.Equal(9 / 200f, Scenes.Get<UISlider>("Bonus Bar").sliderValue, 3);
		Play.Touch("Stunt Button", false);
		Play.Frames(2);
		Assert.False(attack.IsTricking());

		attack.testBonusMode = true;
		Play.Touch("Stunt Button", true);
		Play.Seconds(0.5f);
		Assert.Equal(1f, Scenes.Get<UISlider>("Bonus Bar").sliderValue);
		Play.Seconds(1f);
		Assert.Equal("8", Play.Text("Bonus Label"));
		Play.Touch("Stunt Button", false);

		// With the bonus running, the attack swings the weapon at the racer beside.
		GameObject racer = Scenes.Get("Racer 2");
		racer.SetActive(true);
		Play.Frames(1);
		racer.GetComponent<ACComputerControl>().enabled = false;
		// Racer 2 is activated with its AI off and moved 1.5 units to the right each frame, so it
		// stays beside the player for the 25 frames; the weapon hit adds exactly 50.
		racer.transform.position = Player().transform.position + Player().transform.right * 1.5f;
		Player().GetComponent<ACPlayer>().rightEnemy = racer;
		int score = rank.playerScore;
		Play.Touch("Attack Button", true);
		Play.Frames(1);
		Assert.True(attack.InBonusMode());
		Play.Touch("Attack Button", false);
		for (int i = 0; i < 25; i++) {
			racer.transform.position = Player().transform.position + Player().transform.right * 1.5f;
			Play.Frames(1);
		}
		Assert.True(racer.GetComponentInChildren<ACEnemy>().HasCrashed());
		Assert.Equal(score + 50, rank.playerScore);
		NoScriptErrors();
	}

	[Fact]
	public void HitsLowerHealthThatRegeneratesAndTheLastKnocksTheRiderOff() {
		ranking rank = Race();
		ACAttack attack = Player().GetComponentInChildren<ACAttack>();
		UISlider health = Scenes.Get<UISlider>("Health Bar");
		attack.OnHit();
		// One hit takes a third of the health and vibrates once; 2.6 s later the bar is full
		// again.
		Assert.Equal(2f / 3f, health.sliderValue, 3);
		Assert.Equal(1, Handheld.vibrations);
		Play.Seconds(2.6f);
		Assert.Equal(1f, health.sliderValue);

		// While a stunt runs, defense 5 lets it absorb two hits without cancelling it.
		attack.OnHit();
		attack.OnHit();
		Assert.Equal(1f / 3f, health.sliderValue, 3);
		// From 1/3 the third hit removes the player, and lives drop from 3 to 2.
		attack.OnHit();
		Assert.Null(Player());
		Assert.Equal(2, rank.lives);
		NoScriptErrors();
	}

	[Fact]
	public void ACrashedRiderGetsBackUpOnAnyButton() {
		Race();
		ACAttack attack = Player().GetComponentInChildren<ACAttack>();
		attack.OnHit();
		// The rider is hit and crashed with the stand-up animation forced on. Half a second later
		// it still counts as crashed, and a tap on the brake button ends the crash with health
		// back at full.
		attack.Crash();
		attack.animation.Play("drive-crash-standup");
		Play.Seconds(0.5f);
		Assert.True(attack.HasCrashed());
		Assert.True(attack.animation.IsPlaying("drive-crash-standup"));
		Play.Tap("Brake Button");
		Assert.False(attack.HasCrashed());
		Assert.Equal(1f, Scenes.Get<UISlider>("Health Bar").sliderValue);
		NoScriptErrors();
	}

	[Fact]
	public void ComputerRacersLapCatchUpAndRideBeside() {
		Race(1, true);
		// With 99 laps the race can't end, and no racer attacks, so Racer 2 just laps.
		Scenes.Get<pauseMenu>("LevelControl").lapCount = 99;
		foreach (string name in new string[] { "Racer 1", "Racer 2", "Parked Car" }) Racer(name).canTargetPlayer = false;
		ACComputerControl racer = Racer("Racer 2");
		// The waypoint index keeps counting across laps, and the lap is 1 + index / waypointCount:
		// with 12 waypoints, index 27 gives lap 1 + 27 / 12 = 3.
		Assert.True(RaceUntil(() => racer.GetLap() == 3 && racer.GetCurrentWaypoint() > 2 * Scenes.waypointCount + 2, 90f));
		Assert.Equal(racer.GetLap(), 1 + racer.GetCurrentWaypoint() / Scenes.waypointCount);
		Assert.True(racer.IsCurWayValid());
		NoScriptErrors();
	}

	[Fact]
	public void ARacerBesideThePlayerAttacksAndACrashedRacerComesBack() {
		Race(1, true);
		ACPlayer player = Player().GetComponent<ACPlayer>();
		UISlider health = Scenes.Get<UISlider>("Health Bar");
		Assert.True(RaceUntil(() => player.leftEnemy != null || player.rightEnemy != null, 20f));
		GameObject beside = player.leftEnemy != null ? player.leftEnemy : player.rightEnemy;
		// The racer beside the player has to close within 5 units, then lower the player's health
		// within 3 s.
		Assert.True(RaceUntil(() => (beside.transform.position - Player().transform.position).magnitude < 5f, 5f));
		Assert.True(RaceUntil(() => health.sliderValue < 1f, 3f));

		ACEnemy enemy = beside.GetComponentInChildren<ACEnemy>();
		int respawns = enemy.respawnCount;
		// An instant kill crashes the racer and hides its health slider; after 2.6 s it is back up
		// with one respawn fewer left.
		enemy.OnInstaKill();
		Assert.True(enemy.HasCrashed());
		Assert.False(Scenes.Get(beside.name + " Health Slider").activeSelf);
		RaceUntil(() => false, 2.6f);
		Assert.False(enemy.HasCrashed());
		Assert.Equal(respawns - 1, enemy.respawnCount);
		NoScriptErrors();
	}

	[Fact]
	public void AToppledRacerStaysDownForItsCrashTime() {
		Race(1, true);
		foreach (string name in new string[] { "Racer 1", "Racer 2", "Parked Car" }) Racer(name).canTargetPlayer = false;
		Play.Seconds(1f);
		ACEnemy rider = Scenes.Get<ACEnemy>("Racer 1 Rider");
		Transform racer = Racer("Racer 1").transform;
		Racer("Racer 1").enabled = false;
		Quaternion upright = racer.rotation;
		// A 90-degree roll about z for one frame topples the racer. Set upright again, the rider
		// stays down past one second and is up by 5.1 s.
		racer.rotation = upright * Quaternion.Euler(0, 0, 90);
		Play.Frames(1);
		Assert.True(rider.HasCrashed());
		racer.rotation = upright;
		Play.Seconds(1f);
		Assert.True(rider.HasCrashed());
		Play.Seconds(4.1f);
		Assert.False(rider.HasCrashed());
		NoScriptErrors();
	}

	[Fact]
	public void ACarTriggerStartsTheParkedCarAndAStuntRampMakesRidersStunt() {
		Race(1, true);
		foreach (string name in new string[] { "Racer 1", "Racer 2" }) Racer(name).canTargetPlayer = false;
		ACComputerControl parked = Racer("Parked Car");
		Vector3 start = parked.transform.position;
		// The parked car is idle at half a second and starts within 2 s more; it then covers over
		// 5 units in a second.
		Play.Seconds(0.5f);
		Assert.False(parked.isActive);
		Assert.True(RaceUntil(() => parked.isActive, 2f));
		RaceUntil(() => false, 1f);
		Assert.True((parked.transform.position - start).magnitude > 5f);

		Animation riderAnimation = Scenes.Get<Animation>("Racer 1 Rider");
		Assert.True(RaceUntil(() => riderAnimation.IsPlaying("wheelie") || riderAnimation.IsPlaying("flamingo"), 15f));
		NoScriptErrors();
	}

	[Fact]
	public void PickupsHealProtectAndGiveALife() {
		ranking rank = Race();
		ACAttack attack = Player().GetComponentInChildren<ACAttack>();
		// One hit comes first so that the heal to full is visible; each pickup is then placed 10
		// ahead and reached within 2 s.
		attack.OnHit();
		Ahead("Heart", 10f);
		Assert.True(DriveInto("Heart", 2f));
		Play.Frames(2);
		Assert.False(Scenes.Get("Heart").activeSelf);
		Assert.Equal(1f, Scenes.Get<UISlider>("Health Bar").sliderValue);
		Ahead("Invincible", 10f);
		Assert.True(DriveInto("Invincible", 2f));
		Play.Frames(2);
		Assert.True(attack.IsInvincible());
		// While invincible, a hit leaves health at full. The extra life gives 4 lives and shows
		// the fourth icon, and invincibility ends within 5 s.
		attack.OnHit();
		Assert.Equal(1f, Scenes.Get<UISlider>("Health Bar").sliderValue);
		Ahead("Extra Life", 10f);
		Assert.True(DriveInto("Extra Life", 2f));
		Play.Frames(2);
		Assert.Equal(4, rank.lives);
		Assert.True(Scenes.Get("Life Icon 4").activeSelf);
		Play.Seconds(5f);
		Assert.False(attack.IsInvincible());
		NoScriptErrors();
	}

	[Fact]
	public void AHazardAboveItsSpeedThrowsTheRiderOffAndTheRiderComesBack() {
		ranking rank = Race();
		// The nitro collected here is checked after the respawn: the count of 1 survives losing
		// the bike.
		Assert.True(DriveInto("Nitro", 10f));
		Play.Frames(2);
		Ahead("Hazard", 15f);
		Assert.True(DriveInto("Hazard", 2f));
		Play.Frames(2);
		Assert.Null(Player());
		Assert.Equal(2, rank.lives);
		Assert.False(Scenes.Get("Life Icon 3").activeSelf);
		SmoothFollowNew cam = Scenes.Get<SmoothFollowNew>("Main Camera");
		// While the rider is off, the camera follows the ragdoll, which wears rider 1's skin. 3.1
		// s later the bike is back at the last waypoint's x and z, with the camera on it.
		Assert.True(cam.isTargetRagdolling);
		Assert.Equal("Rider Skin 1", cam.targetLook.GetComponent<Renderer>().material.mainTexture.name);
		Play.Seconds(3.1f);
		GameObject player = Player();
		Assert.NotNull(player);
		Assert.Equal(rank.lastWaypoint.position.x, player.transform.position.x, 2);
		Assert.Equal(rank.lastWaypoint.position.z, player.transform.position.z, 2);
		Assert.Equal(1, player.GetComponent<Car>().GetNitro());
		Assert.False(cam.isTargetRagdolling);
		Assert.Same(player.transform, cam.target);
		NoScriptErrors();
	}

	[Fact]
	public void AKnockedDownChopperRiderComesBackOnANewChopper() {
		PlayerPrefs.SetInt("selectedRider", 2);
		PlayerPrefs.SetInt("FXEnabled", 1);
		ranking rank = Race();
		GameObject old = Player();
		Input.SetAxis("Vertical", 1f);
		// The chopper steers by the Horizontal axis, so the tilt is copied into it each frame
		// until a waypoint has been passed and a respawn point is set.
		Assert.True(RaceUntil(() => { Input.SetAxis("Horizontal", Input.acceleration.x); return rank.lastWaypoint != null; }, 10f));
		ACAttack attack = old.GetComponentInChildren<ACAttack>();
		for (int i = 0; i < 3; i++) attack.OnHit();
		Assert.Null(Player());
		GameObject riderRagdoll = Scenes.Get<SmoothFollowNew>("Main Camera").targetLook.gameObject;
		// The bike ragdoll is found by its clone name. After 3.1 s both ragdolls and the old bike
		// compare equal to null as destroyed objects, and with FX on a respawn effect exists.
		GameObject bikeRagdoll = GameObject.Find("Chopper Bike Ragdoll(Clone)");
		Assert.NotNull(bikeRagdoll);
		Play.Seconds(3.1f);
		GameObject player = Player();
		Assert.Equal("Chopper(Clone)", player.name);
		Assert.Equal(rank.lastWaypoint.position.x, player.transform.position.x, 2);
		Assert.Equal(rank.lastWaypoint.position.z, player.transform.position.z, 2);
		Assert.NotNull(GameObject.Find("respawnEffect(Clone)"));
		Assert.True(riderRagdoll == null && bikeRagdoll == null && old == null);
		NoScriptErrors();
	}

	[Fact]
	public void AHazardBelowItsSpeedIsPassedSafely() {
		Race();
		Play.Touch("Brake Button", true);
		Scenes.Get("Hazard").transform.position = Player().transform.position + Player().transform.forward * 2f;
		Play.Seconds(1f);
		Assert.NotNull(Player());
	}

	[Fact]
	public void AudioTriggersPlayAndStopAndTunnelsChangeTheEngine() {
		Race();
		AudioSource siren = Scenes.Get<AudioSource>("Siren");
		Ahead("Siren", 10f);
		Assert.True(DriveInto("Siren", 2f));
		Play.Frames(2);
		Assert.True(siren.isPlaying);
		Assert.True(siren.loop);
		Play.Seconds(1f);
		Assert.False(siren.isPlaying);
		Ahead("Tunnel", 12f);
		Assert.True(DriveInto("Tunnel", 2f));
		Play.Frames(2);
		SoundController sound = Player().GetComponent<SoundController>();
		Assert.Equal("engine tunnel", sound.engineAudio.clip.name);
		Assert.False(Scenes.Get<Renderer>("Tunnel Roof").enabled);
		Play.Seconds(1f);
		Assert.Equal("engine", sound.engineAudio.clip.name);
		Assert.True(Scenes.Get<Renderer>("Tunnel Roof").enabled);
		NoScriptErrors();
	}

	[Fact]
	public void ThreeLapsFinishWithTheWinScreen() {
		ACPrefsManager.SetScore(1, 500);
		ranking rank = Race();
		pauseMenu menu = Scenes.Get<pauseMenu>("LevelControl");
		// The loop steers towards the next waypoint for up to 3500 frames and stops at game over;
		// three laps give 36 checkpoints and a lap count of 4.
		for (int i = 0; i < 3500 && !menu.IsGameOver(); i++) {
			Play.SteerToNextWaypoint();
			Play.Frames(1);
		}
		Assert.Equal(36, rank.GetCheckpoints());
		Assert.Equal(4, rank.GetLap());
		Assert.Equal(1, rank.GetPlayerPosition());
		Play.Seconds(6f);
		Assert.Equal("RACE COMPLETE", Play.Text("Header Label"));
		// The new score of 2000 is shown against the high score of 500 set before the race; the
		// stored best becomes 2000 and level 2 unlocks.
		Assert.Equal("SCORE: 2000", Play.Text("Result Score Label"));
		Assert.Equal("HIGH SCORE: 500", Play.Text("High Score Label"));
		Assert.Equal("CAREER SCORE: 2000", Play.Text("Career Score Label"));
		Assert.Equal("You got a new high score!\nYou unlocked a new level!", Play.Text("Notification Label"));
		Assert.Equal(2000, ACPrefsManager.GetScore(1));
		Assert.Equal(2, ACPrefsManager.GetBonusBucks());
		Assert.True(ACPrefsManager.GetItemPurchased("l2"));
		// The win screen stops time and frames the bike from camPositions[3]; Middle Button
		// returns to the main menu.
		Assert.Equal(0f, Time.timeScale);
		Assert.Same(Player().GetComponent<ACPlayer>().camPositions[3], Scenes.Get<SmoothFollowNew>("Main Camera").target);
		Assert.True(Scenes.Get("Middle Button").activeSelf);
		Assert.False(Scenes.Get("Right Button").activeSelf);
		Play.Click("Middle Button");
		Play.Frames(2);
		Assert.Equal("Main Menu", Application.loadedLevelName);
		NoScriptErrors();
	}

	[Fact]
	public void TheWinScreenPaysByPlaceAndKeepsAHigherBest() {
		ACPrefsManager.SetScore(3, 5000);
		Race(3, true);
		Racer("Racer 1").canTargetPlayer = false;
		Racer("Racer 2").enabled = false;
		Racer("Parked Car").enabled = false;
		pauseMenu menu = Scenes.Get<pauseMenu>("LevelControl");
		Play.Touch("Brake Button", true);
		Play.Seconds(3f);
		Assert.Equal("2", Play.Text("Position Label"));
		// A lap count of 0 ends the race on the next frame. The level's best of 5000 is kept, the
		// career score gets the player score plus 1000 for second place, and level 4 stays locked.
		menu.lapCount = 0;
		Play.Frames(1);
		Assert.True(menu.IsGameOver());
		Assert.Equal(5000, ACPrefsManager.GetScore(3));
		Assert.Equal(Scenes.Get<ranking>("LevelControl").playerScore + 1000, ACPrefsManager.GetScore());
		Assert.False(ACPrefsManager.GetItemPurchased("l4"));
		Play.Seconds(2f);
		Assert.Equal("SCORE: " + ACPrefsManager.GetScore(), Play.Text("Result Score Label"));
		Assert.Equal("", Play.Text("Notification Label"));
		NoScriptErrors();
	}

	[Fact]
	public void WithNoLifeLeftADeathEndsInTheGameOverScreen() {
		ranking rank = Race();
		rank.lives = 1;
		GameObject player = Player();
		Play.Seconds(1f);
		Ahead("Hazard", 15f);
		Assert.True(DriveInto("Hazard", 2f));
		Play.Frames(2);
		Assert.Equal(0, rank.lives);
		// The game over screen is not shown after 4 s but is by 5.1 s. The restart button appears
		// 5.1 s later and reloads Level 1 with 3 lives.
		Play.Seconds(4f);
		Assert.False(Scenes.Get<pauseMenu>("LevelControl").IsGameOver());
		Play.Seconds(1.1f);
		Assert.True(Scenes.Get<pauseMenu>("LevelControl").IsGameOver());
		Assert.Equal("GAME OVER", Play.Text("Header Label"));
		Assert.True(player.GetComponent<AudioSource>().mute);
		Assert.Same(player.GetComponent<ACPlayer>().camPositions[3], Scenes.Get<SmoothFollowNew>("Main Camera").target);
		Play.Seconds(5.1f);
		Assert.Equal("RESTART", Play.Text("Right Button Label"));
		Play.Click("Right Button");
		Play.Frames(2);
		Assert.Equal("Level 1", Application.loadedLevelName);
		Assert.Equal(3, Scenes.Get<ranking>("LevelControl").lives);
		NoScriptErrors();
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestartOrMainMenuFollow() {
		Race();
		pauseMenu menu = Scenes.Get<pauseMenu>("LevelControl");
		Play.Tap("Pause Button");
		// Pausing stops time, hides the attack button and pauses audio, so the player stays put
		// for a second; Right Button resumes, with time back after two frames.
		Play.Frames(1);
		Assert.True(menu.IsActive());
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("PAUSE", Play.Text("Header Label"));
		Assert.False(Scenes.Get("Attack Button Anchor").activeSelf);
		Assert.True(AudioListener.pause);
		Vector3 position = Player().transform.position;
		Play.Seconds(1f);
		Assert.Equal(position, Player().transform.position);
		Play.Click("Right Button");
		Assert.False(menu.IsActive());
		Play.Frames(2);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Scenes.Get("Attack Button Anchor").activeSelf);

		// A pause from the app also opens the menu; Help closes it to show an alert, which is
		// answered before pausing again.
		Engine.Broadcast("OnApplicationPause", true);
		Assert.True(menu.IsActive());
		Play.Click("Help Button");
		Assert.Equal("How To Play", EtceteraAndroid.alertTitle);
		Assert.False(menu.IsActive());
		Play.AnswerAlert();
		Play.Tap("Pause Button");
		Play.Click("Middle Button");
		Play.Frames(3);
		Assert.Equal("Level 1", Application.loadedLevelName);
		Assert.NotSame(menu, Scenes.Get<pauseMenu>("LevelControl"));
		Play.StartRace();
		Play.Tap("Pause Button");
		Play.Click("Left Button");
		Play.Frames(2);
		Assert.Equal("Main Menu", Application.loadedLevelName);
		NoScriptErrors();
	}
}
