using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Race progress for one scene: the start countdown, the waypoints the player passes in order, its
/// lap and place among the computer racers, its score and its lives, shown on the overlay.
/// </summary>
public class ranking : MonoBehaviour
{
	public GameObject waypointContainer;
	public float countdownTime = 3.0f;
	public int lives = 3;
	public int playerScore = 0;
	public Transform lastWaypoint;

	private List<Transform> waypoints = new List<Transform>();
	private int checkpoints = 0;
	private float countdown;
	private GameOverlayObject gameOverlayObject;
	private LifeSetter lifeSetter;

	public void Start() {
		countdown = countdownTime;

		// The container's own transform comes first and is not a waypoint, as for the computer racers.
		foreach (Transform waypoint in waypointContainer.GetComponentsInChildren<Transform>()) {
			if (waypoint != waypointContainer.transform) {
				waypoints.Add(waypoint);
			}
		}

		gameOverlayObject = (GameOverlayObject) FindObjectOfType(typeof(GameOverlayObject));
		lifeSetter = (LifeSetter) FindObjectOfType(typeof(LifeSetter));
		lifeSetter.SetLives(lives);
	}

	public void Update() {
		if (countdown > 0) {
			countdown = Mathf.Max(countdown - Time.deltaTime, 0);
			gameOverlayObject.timerLabel.text = countdown > 0 ? "" + Mathf.CeilToInt(countdown) : string.Empty;
		}

		// The player passes its next waypoint when it is inside that waypoint's box.
		GameObject player = GameObject.FindWithTag("player");
		if (player != null && waypoints.Count > 0) {
			Transform next = waypoints[checkpoints % waypoints.Count];
			if (next.collider.bounds.Contains(player.transform.position)) {
				checkpoints++;
				lastWaypoint = next;
				gameOverlayObject.ShowCheckpointEffect();
			}
		}

		gameOverlayObject.scoreLabel.text = "" + playerScore;
		gameOverlayObject.positionLabel.text = "" + GetPlayerPosition();
	}

	public bool IsDoingCountdown() {
		return countdown > 0;
	}

	/// <summary>
	/// Waypoints passed since the start, on the scale of ACComputerControl.GetCurrentWaypoint.
	/// </summary>
	public int GetCheckpoints() {
		return checkpoints;
	}

	public int GetLap() {
		return 1 + checkpoints / Mathf.Max(waypoints.Count, 1);
	}

	/// <summary>
	/// 1 plus the racers ahead: those past more waypoints, or as many and further past the last one.
	/// </summary>
	public int GetPlayerPosition() {
		GameObject player = GameObject.FindWithTag("player");
		float playerDist = 0;
		if (player != null && waypoints.Count > 0) {
			Transform passed = waypoints[Mathf.Max(checkpoints - 1, 0) % waypoints.Count];
			playerDist = Mathf.Abs(passed.InverseTransformPoint(player.transform.position).z);
		}

		int position = 1;
		foreach (ACComputerControl racer in FindObjectsOfType(typeof(ACComputerControl))) {
			if (racer.GetCurrentWaypoint() > checkpoints || (racer.GetCurrentWaypoint() == checkpoints && racer.GetWayDist() > playerDist)) {
				position++;
			}
		}
		return position;
	}

	public int GetPlayerScore() {
		return playerScore;
	}

	/// <summary>
	/// Takes a life and returns whether one is left to respawn with.
	/// </summary>
	public bool decLives() {
		lives--;
		lifeSetter.SetLives(lives);
		return lives > 0;
	}

	public void incLives() {
		lives++;
		lifeSetter.SetLives(lives);
	}
}
