/*
 * Spawns the player's bike prefab at the object tagged "Respawn" and makes this transform follow
 * it. Start picks the prefab and spawns at once if the spawn point exists. Otherwise Update keeps
 * searching each frame and spawns when one appears. Update also eases distance between 10 and 15.
 * LateUpdate then places this transform on the target with damped pitch and yaw, adds a forward
 * push during the countdown, and adds an offset toward targetLook while ragdolling. RespawnPlayer
 * reuses the same prefab at a given transform.
 */
using UnityEngine;

[AddComponentMenu ("Camera-Control/Smooth Follow")]
public class SmoothFollowNew : MonoBehaviour
{
	public Transform target;
	public Transform targetLook;
	public bool isTargetRagdolling;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public float smooth;
	public GameObject[] playerBikes;
	public bool invertTiltCompensation;
	public bool debugMode = false;
	public int bikeIndex = 0;
	
	private static bool goCam=false;
	private GameObject carspawnPrefab;
	private GameObject instantiatedCar;
	private GameObject spawn;
	private ranking rankingScript;
	/// <summary>
	/// World-unit offset along target.forward. It grows by 0.4 per second while the ranking reports
	/// a countdown, then shrinks back, never below 0.
	/// </summary>
	private float countdownOffset;
	
	public void Start() {
		rankingScript = (ranking) FindObjectOfType(typeof(ranking));
		spawn = GameObject.FindWithTag("Respawn");
		if (debugMode == true) {
			// Debug mode takes playerBikes[bikeIndex] directly and skips the selection check, so
			// an out-of-range index throws here.
			carspawnPrefab = playerBikes[bikeIndex];
		} else {
			foreach (GameObject playerBike in playerBikes) {
				RiderBikeSelector script = playerBike.GetComponent<RiderBikeSelector>();
				if (script != null && script.IsSelectedModel()) {
					carspawnPrefab = playerBike;
					break;
				}
			}
		}

		// If no bike reports itself as selected, the first entry is used, so playerBikes must not
		// be empty.
		if (carspawnPrefab == null) {
			carspawnPrefab = playerBikes[0];
		}

		if (spawn != null) {
			instantiatedCar = Instantiate(carspawnPrefab, spawn.transform.position, spawn.transform.rotation) as GameObject;
			instantiatedCar.GetComponent<RiderBikeSelector>().SetTextures(instantiatedCar.GetComponent<ACPlayer>());
			target = instantiatedCar.transform;
			isTargetRagdolling = false;
		}
	}

	/// <summary>
	/// Reuses the prefab chosen in Start.
	/// </summary>
	public GameObject RespawnPlayer(Transform destination) {
		instantiatedCar = Instantiate(carspawnPrefab, destination.position, destination.rotation) as GameObject;
		instantiatedCar.GetComponent<RiderBikeSelector>().SetTextures(instantiatedCar.GetComponent<ACPlayer>());
		Debug.Log("We recreated the player");
		target = instantiatedCar.transform;
		isTargetRagdolling = false;

		// Car is checked before use, but ACAttack is not, so a prefab without one in its children
		// throws a NullReferenceException here.
		Car car = instantiatedCar.GetComponentInChildren<Car>();
		if (car) {
			car.SetRespawned();
		}
		instantiatedCar.GetComponentInChildren<ACAttack>().SetRespawned();

		return instantiatedCar;
	}
	
	public void Update() {
		if (spawn == null) {
			spawn = GameObject.FindWithTag("Respawn");
			if (spawn != null) {
				instantiatedCar = Instantiate(carspawnPrefab, spawn.transform.position, spawn.transform.rotation) as GameObject;
				instantiatedCar.GetComponent<RiderBikeSelector>().SetTextures(instantiatedCar.GetComponent<ACPlayer>());
				Debug.Log("We created the player");
				target = instantiatedCar.transform;
				isTargetRagdolling = false;
			}
		}

		// Steps are per frame, not per second. At 60 fps, distance climbs from 10 to 15 in 125
		// frames, about 2 seconds.
		if (goCam) {
			if (distance < 15.0f) {
				distance += 0.04f;
			}
		}
		else {
			if (distance > 10.0f) {
				distance += -0.02f;
			}
		}
	}
	
	public void LateUpdate() {
		if (!target) {
			return;
		}

		if (!isTargetRagdolling) {
			// Dampen the rotation towards the target
			var rotation = target.rotation;
			// With rotationDamping 3 at 60 fps, t is 0.05, so each frame covers 5% of the
			// remaining angle.
			var currentRotation = Quaternion.Slerp(transform.rotation, rotation, rotationDamping * Time.deltaTime);
			var targetEuler = currentRotation.eulerAngles;
			// Roll is dropped, so the view stays level when the bike leans.
			transform.rotation = Quaternion.Euler(targetEuler.x, targetEuler.y, 0f);
		}

		// Position is reset to the target every frame before the offsets are added, so the offsets
		// never build up across frames.
		transform.position = target.position;
		if (rankingScript.IsDoingCountdown()) {
			countdownOffset += Time.deltaTime*0.4f;
		}
		else {
			countdownOffset -= Time.deltaTime*0.4f;
			if (countdownOffset < 0) {
				countdownOffset = 0f;
			}
		}

		transform.position += countdownOffset*target.forward;

		if (isTargetRagdolling) {
			// Moves 80% of the way from target toward targetLook, then lifts 3 units. targetLook
			// must be set whenever isTargetRagdolling is true.
			transform.position += 0.8f*(targetLook.position - target.position);
			transform.position += new Vector3(0, 3f, 0);
		}
	}
}
