using UnityEngine;

/// <summary>
/// Root of a player bike: the computer racers fighting from either side, the ragdoll thrown on a
/// knock-down with the respawn or game over after it, and the camera mounts.
/// </summary>
public class ACPlayer : MonoBehaviour
{
	public GameObject leftEnemy;
	public GameObject rightEnemy;
	public Texture ragdollTexture;
	public Texture bikeTexture;
	public GameObject riderRagdoll;
	public GameObject bikeRagdoll;
	public Transform[] camPositions;
	public float respawnTime = 3.0f;

	private GameObject riderRagdollCopy;
	private GameObject bikeRagdollCopy;

	/// <summary>
	/// Rider and bike fly off as ragdolls and the player object goes inactive; with a life left the
	/// player comes back after respawnTime, otherwise the game-over countdown starts.
	/// </summary>
	public void Ragdoll(bool respawn) {
		Vector3 flyVelocity = rigidbody.velocity + Vector3.up * 5f;

		riderRagdollCopy = Instantiate(riderRagdoll, transform.position + Vector3.up, transform.rotation) as GameObject;
		riderRagdollCopy.renderer.material.mainTexture = ragdollTexture;
		riderRagdollCopy.rigidbody.velocity = flyVelocity;
		bikeRagdollCopy = Instantiate(bikeRagdoll, transform.position, transform.rotation) as GameObject;
		bikeRagdollCopy.renderer.material.mainTexture = bikeTexture;
		bikeRagdollCopy.rigidbody.velocity = flyVelocity * 0.5f;

		SmoothFollowNew cam = (SmoothFollowNew) FindObjectOfType(typeof(SmoothFollowNew));
		cam.targetLook = riderRagdollCopy.transform;
		cam.isTargetRagdolling = true;

		GameOverlayObject gameOverlayObject = (GameOverlayObject) FindObjectOfType(typeof(GameOverlayObject));
		gameOverlayObject.ShowSoulEscape(riderRagdollCopy);
		gameOverlayObject.ShowBloodPool(riderRagdollCopy);

		Car car = GetComponent<Car>();
		if (car) {
			car.ClearAudioTriggers();
		}

		leftEnemy = null;
		rightEnemy = null;
		gameObject.SetActive(false);

		if (respawn) {
			Invoke("Respawn", respawnTime);
		}
		else {
			(FindObjectOfType(typeof(pauseMenu)) as pauseMenu).OnPlayerDeath();
		}
	}

	/// <summary>
	/// Brings the player back at the waypoint passed last, or at the start before any, with its nitro.
	/// </summary>
	public void Respawn() {
		ranking rankScript = (ranking) FindObjectOfType(typeof(ranking));
		Transform destination = rankScript.lastWaypoint;
		if (destination == null) {
			destination = GameObject.FindWithTag("Respawn").transform;
		}

		SmoothFollowNew cam = (SmoothFollowNew) FindObjectOfType(typeof(SmoothFollowNew));
		GameObject newPlayer = cam.RespawnPlayer(destination);
		Car car = GetComponent<Car>();
		if (car) {
			newPlayer.GetComponent<Car>().SetNitro(car.GetNitro());
		}

		GameOverlayObject gameOverlayObject = (GameOverlayObject) FindObjectOfType(typeof(GameOverlayObject));
		gameOverlayObject.ShowRespawnEffect();

		Destroy(riderRagdollCopy);
		Destroy(bikeRagdollCopy);
		Destroy(gameObject);
	}

	/// <summary>
	/// Points the following camera at camera mount number pos.
	/// </summary>
	public void setFullCamPos(int pos) {
		SmoothFollowNew cam = (SmoothFollowNew) FindObjectOfType(typeof(SmoothFollowNew));
		cam.target = camPositions[pos];
	}
}
