using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a player does, for the host: frames of time, clicks on menu buttons (NGUI's OnClick),
/// touches on the race buttons at their screen positions, the phone's tilt and the alert's answer.
/// </summary>
public static class Play {
	public static void Frames(int count) {
		for (int i = 0; i < count; i++) {
			Engine.Frame();
		}
	}

	public static void Seconds(float seconds) {
		Engine.Run(seconds);
	}

	/// <summary>Clicks a menu button the way NGUI does, then lets two frames pass.</summary>
	public static void Click(string name) {
		Scenes.Get(name).SendMessage("OnClick");
		Frames(2);
	}

	static List<string> fingers = new List<string>();

	/// <summary>Puts a finger on a race button, or lifts it, at the button's place on the screen;
	/// each button has a finger of its own.</summary>
	public static void Touch(string name, bool down) {
		Camera ui = Scenes.Get<Camera>("UI Camera");
		Vector3 point = ui.WorldToScreenPoint(Scenes.Get(name).transform.position);
		if (!fingers.Contains(name)) {
			fingers.Add(name);
		}
		Input.SetTouch(fingers.IndexOf(name), point, down);
	}

	public static void Tap(string name) {
		Touch(name, true);
		Frames(1);
		Touch(name, false);
		Frames(1);
	}

	public static void AnswerAlert() {
		EtceteraAndroidManager.alertButtonClicked(EtceteraAndroid.alertButton);
	}

	public static string Text(string name) {
		return Scenes.Get<UILabel>(name).text;
	}

	public static GameObject Player() {
		return GameObject.FindWithTag("player");
	}

	/// <summary>Tilts the phone towards the next waypoint, as a player steers.</summary>
	public static void SteerToNextWaypoint() {
		GameObject player = Player();
		if (player == null) {
			return;
		}
		ranking rank = Scenes.Get<ranking>("LevelControl");
		Transform next = Scenes.Get("Waypoint " + rank.GetCheckpoints() % Scenes.waypointCount).transform;
		Vector3 local = player.transform.InverseTransformPoint(next.position);
		float angle = Mathf.Rad2Deg * (float)Math.Atan2(local.x, local.z);
		Input.acceleration = new Vector3(Mathf.Clamp(angle / 20f, -1f, 1f), 0, 0);
	}

	/// <summary>Resumes a race that opened with its tutorial: answer the alert, press RESUME.</summary>
	public static void StartRace() {
		Frames(2);
		if (EtceteraAndroid.alertTitle != null) {
			AnswerAlert();
		}
		if (Scenes.Get<pauseMenu>("LevelControl").IsActive()) {
			Click("Right Button");
		}
	}
}
