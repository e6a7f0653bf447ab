/*
 * Keeps this object at offset from the object tagged "player", searching again each frame until
 * one exists, so a player spawned later is still followed.
 */
using UnityEngine;

public class ACPlayerFollower : MonoBehaviour {

	public Vector3 offset;

	private GameObject playerObject;
	
	public void Start() {
		playerObject = GameObject.FindGameObjectWithTag("player");
	}
	
	public void Update() {
		if (playerObject == null) {
			playerObject = GameObject.FindGameObjectWithTag("player");
		}

		if (playerObject != null) {
			gameObject.transform.position = playerObject.transform.position + offset;
		}
	}
}
