/*
 * Drives a computer-controlled racer in one of two modes each frame. Normally it follows a chain
 * of waypoints taken from the children of a container. When it is near and just behind the player,
 * it instead turns and moves straight toward an attack point beside the player and claims the
 * player's left or right enemy slot. Lap progress is kept in currentWaypoint, a count that keeps
 * growing across laps, together with lap and a per-lap list of passed lap-local indices; trigger
 * entries advance all of these. Movement mostly sets the transform directly, keeps the car on the
 * ground with a downward sweep, and on a rider crash hands the last speed back to the rigidbody
 * with rising drag. Start must run before Update, because it fills the waypoint list and finds the
 * pause menu and ranking objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ACComputerControl : MonoBehaviour {
	
	/// <summary>
	/// Seconds the car must stay rolled past 80 degrees before FlipVehicle rights it.
	/// </summary>
	public float resetTime = 5f;
	/// <summary>
	/// When set, waypoint speed depends on whether this car is ahead of or behind the player's
	/// checkpoint count.
	/// </summary>
	public bool catchUp = true;
	public bool canTargetPlayer = true;
	/// <summary>
	/// Sideways distance from the player's centre to the attack point.
	/// </summary>
	public float attackOffset = 1.5f;
	/// <summary>
	/// Player speed, on the km/h scale of GetSpeed, below which a non-cop drops its attack.
	/// </summary>
	public float minimumTargetSpeed = 150f;
	
	/* Wheel Collider */
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider RearLeftWheel;
	public WheelCollider RearRightWheel;
	
	/* Engine power */
	public Transform centerOfMass;
	public Transform rearContactPatch;
	private WheelFrictionCurve wfc;
	private float[] engineForceValues;
	private float[] gearSpeeds;
	/* pilot control */
	private float resetTimer;
	
	/* Automatic way finding */
	private int currentWaypoint;
	public GameObject waypointContainer;
	public int startingWaypoint;
	private List<Transform> waypoints = new List<Transform>();	
	private int lap = 1;
	/// <summary>
	/// One list per lap of the lap-local indices already passed, added when a lap begins; index lap
	/// - 1 is the current lap.
	/// </summary>
	private List<List<int> > passedWaypoints = new List<List<int> >();
	private System.Array checkpointID;
	public bool isCop = false;
	public bool isCar = false;
	
	private GameObject playerObject;
	private pauseMenu pauseMenuObject;
	
	private ACEnemy enemyScript;
	private ranking rankScript;
	/// <summary>
	/// Read only when isCar is set; such a car stays still until Activate is called.
	/// </summary>
	public bool isActive = false;
	
	/// <summary>
	/// Lap-local index of the waypoint most recently passed, used by GetWayDist.
	/// </summary>
	private int trackCheckpoint;
	public bool doLaps = false;
	private bool stopMoving = false;
	
	/* Physics */
	public GameObject physics;
	public Transform targetVis;
	private bool isTargetingPlayer = false;
	/// <summary>
	/// Set once the attacker comes within clipDist of the player; after that, drifting back out of
	/// that radius ends the attack.
	/// </summary>
	private bool isWithinClipDist = false;
	/// <summary>
	/// Speed applied by moving the transform directly, kept apart from the rigidbody's velocity.
	/// </summary>
	private float vel = 0f;
	private float maxSpeed = 0f;
	
	/* Attacks */
	private Quaternion curRot;
	private float yaw;

	
	public void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Enemy")
		{
			ACEnemy collidee = collision.gameObject.GetComponentInChildren<ACEnemy>();
			if(collidee)
			{
				collidee.Crash();
			}
		}
	}
	
	
	public void OnTriggerEnter(Collider other)
	{
		ACStuntTrigger stunt = other.gameObject.GetComponent<ACStuntTrigger>();
		if(stunt && enemyScript)
		{
			enemyScript.OnStuntTrigger();
		}
	
		if(null == waypoints)
		{
			return;
		}
		
		// Lap-local waypoint index: with 10 waypoints, lap 2 and currentWaypoint 13, this is 3.
		int checkpoint = currentWaypoint - (waypoints.Count * (lap - 1));
		// Creates the passed list for the current lap on the first trigger of that lap.
		if(passedWaypoints.Count == lap - 1)
		{
			passedWaypoints.Add(new List<int>());
		}
		
		// A waypoint counts only if the entered collider belongs to the current waypoint and that
		// waypoint has not been passed this lap; index 0 is also accepted once every waypoint of
		// the lap is recorded.
		if(((0 == checkpoint && waypoints.Count == passedWaypoints[lap - 1].Count)
		|| !passedWaypoints[lap - 1].Contains(checkpoint)) 
		&& waypoints[checkpoint].collider == other)
		{
			// Without doLaps, reaching the last waypoint sets stopMoving instead of advancing, so
			// the index does not run past the list.
			if(currentWaypoint + 1 < waypoints.Count || doLaps)
			{
				currentWaypoint++;
				trackCheckpoint = checkpoint;
				passedWaypoints[lap - 1].Add(checkpoint);
				// The counter has gone past the end of this lap, so once the checkpoint is recorded
				// in the lap it belongs to, the lap and its passed list move on.
				if(currentWaypoint >= waypoints.Count * lap)
				{
					// With 10 waypoints on lap 1, passing index 9 makes currentWaypoint 10 and lap
					// 2, and the lap-local index is 0 again.
					lap++;
					if(passedWaypoints.Count == lap - 1)
					{
						passedWaypoints.Add(new List<int>());
					}
				}
			}
			else if(!doLaps && currentWaypoint + 1 >= waypoints.Count)
			{
				stopMoving = true;
			}
		}
	}
	
	public void Start () {
		// Each engine level adds 3% to the top speeds and 5% to the accelerations: at level 2,
		// waypointMaxSpeed 65 becomes 68.9 and waypointAcceleration 10 becomes 11.
		float engineScale = 1f + AllStatsManager.GetEngine() * .03f;
		float engineAccScale = 1f + AllStatsManager.GetEngine() * .05f;
		
		velAccel *= engineAccScale;
		waypointMaxSpeedAhead *= engineScale;
		waypointMaxSpeedBehind *= engineScale;
		waypointAcceleration *= engineAccScale;
		waypointMaxSpeed *= engineScale;
		
		// Lowers the centre of mass first; SetupCenterOfMass replaces it entirely when a
		// centerOfMass transform is assigned.
		rigidbody.centerOfMass = new Vector3(rigidbody.centerOfMass.x, -1.5f, rigidbody.centerOfMass.z);
		rigidbody.isKinematic = false;
		// adjust center of mass if centerOfMass is not null
		SetupCenterOfMass();
		// The list must be filled before Update, which indexes it with currentWaypoint.
		GetWaypoints();
		currentWaypoint = startingWaypoint;
		
		pauseMenuObject = GameObject.FindWithTag("level control").GetComponent<pauseMenu>();
		
		enemyScript = GetComponentInChildren<ACEnemy>();
		rankScript = FindObjectOfType(typeof(ranking)) as ranking;
	}
	
	
	public void GetWaypoints()
	{
		// Clearing passedWaypoints as well means a rebuilt list starts with no checkpoints passed.
		waypoints.Clear();
		passedWaypoints.Clear();
		if(waypointContainer == null)
		{
			return;
		}
		
		// GetComponentsInChildren also returns the container's own transform, skipped below, and
		// all nested descendants in hierarchy order, which becomes the driving order.
		Transform[] potentialWaypoints = waypointContainer.GetComponentsInChildren<Transform>();
		foreach(Transform waypoint in potentialWaypoints)
		{
			if(waypoint != waypointContainer.transform)
			{
				waypoints.Add(waypoint);
			}
		}
	}
	
	public float GetSteer()
	{
		// The yaw rate, with its sign flipped and scaled by 10, serves as a steering value.
		return -rigidbody.angularVelocity.y * 10f;
	}
	
	public void SetCrashVel()
	{
		// Hands the kinematic speed to the physics body with a 20% boost; zeroing vel means Update
		// does this only once per crash.
		rigidbody.velocity = transform.forward * vel * 1.2f;
		vel = 0f;
	}

	public float crashDragTime = .5f;
	
	public void SetCrashDrag()
	{
		float curDrag = rigidbody.drag;
		// Drag grows each frame by the fraction deltaTime / crashDragTime of itself, capped at 1:
		// with drag 0.1, deltaTime 0.02 and crashDragTime 0.5, it becomes 0.104.
		float dragAlpha = Time.deltaTime / crashDragTime;
		float dragDif = curDrag * dragAlpha;
		rigidbody.drag = Mathf.Min(curDrag + dragDif, 1f);
	}

	public float velAccel = 10f;
	public float waypointMaxSpeedAhead = 50f;
	public float waypointMaxSpeedBehind = 150f;
	public float waypointAcceleration = 10f;
	public float waypointMaxSpeed = 65f;
	
	public void Update () {	
		if(pauseMenuObject.IsActive())
		{
			return;
		}
		if(Time.timeScale == 0 || Time.deltaTime == 0)
		{
			return;
		}
		
		if(isCar && !isActive)
		{
			return;
		}
		
		// During the countdown the car is only kept on the ground.
		if(rankScript.IsDoingCountdown())
		{
			TouchGround();
			return;
		}
		
		if(IsCurWayValid() == false)
		{
			return;
		}

		// The player is looked up once and then cached.
		if(null == playerObject)
		{
			playerObject = GameObject.FindWithTag("player");
		}
		
		if(null == playerObject)
		{
			return;
		}
		
		ACPlayer playerController = playerObject.GetComponent<ACPlayer>();
		
		if(playerController == null)
		{
			return;
		}
		
		VehicleControl playerControl = playerObject.GetComponent<VehicleControl>();
		
		// While the rider is crashed, the car coasts under physics and gives up any attack slot it
		// holds.
		if(enemyScript && enemyScript.HasCrashed())
		{
			if(vel > 0){
				SetCrashVel();
			}
			
			if(rigidbody.drag < 1)
			{
				SetCrashDrag();
			}
			
			isWithinClipDist = false;
			isTargetingPlayer = false;
			if(playerController.leftEnemy == gameObject)
			{
				playerController.leftEnemy = null;
			}
			else if(playerController.rightEnemy == gameObject)
			{
				playerController.rightEnemy = null;
			}
			return;
		}
		
		CheckIfVehicleIsFlipped();
		
		// How many waypoints this car is ahead of the player's checkpoint count; an attack starts
		// only when this is within one either way.
		int waypointDifference = GetCurrentWaypoint() - rankScript.GetCheckpoints();
		float playerSpeed = GetSpeed(playerObject.rigidbody);
		// Squared distance; the thresholds below are squared to match, so 50 becomes 2500.
		float distToPlayer = (playerObject.transform.position - transform.position).sqrMagnitude;
		
		
		
		float maxTargetDist = 50f;
		float clipDist = 20f;
		
		/* Find the attack point on the side of the player */				
		Vector3 targetPos;
		// Own position in the player's frame: positive x means this car is on the player's right,
		// which picks the side of the attack point.
		Vector3 localPos = playerObject.transform.InverseTransformPoint(transform.position);
				
		int checkpoint = currentWaypoint - (waypoints.Count * (lap - 1));
		Vector3 selfInWayCoord = waypoints[checkpoint].InverseTransformPoint(transform.position);
		Vector3 playerInWayCoord = waypoints[checkpoint].InverseTransformPoint(playerObject.transform.position);

		// Ahead or behind is judged along the current waypoint's forward axis, not the player's.
		bool isBehind = selfInWayCoord.z < playerInWayCoord.z;

		// Cops skip these release checks, so they keep an attack once it has started.
		if(isTargetingPlayer && !isCop)
		{
			if(playerSpeed < minimumTargetSpeed 
			|| (isWithinClipDist && distToPlayer > clipDist * clipDist)
			|| distToPlayer > 500f*500f
			|| playerControl.IsInNitro()
			|| !playerController.gameObject.activeInHierarchy){
				isTargetingPlayer= false;
				isWithinClipDist = false;
				if(playerController.leftEnemy == gameObject)
				{
					playerController.leftEnemy = null;
				}
				else if(playerController.rightEnemy == gameObject)
				{
					playerController.rightEnemy = null;
				}
			}
		}
		
		
		// Players slower than this are not attacked; cops attack at any speed above zero.
		float enemyMinSpeed = 100f;
		if(isCop)
		{
			enemyMinSpeed = 0f;
		}
		
		if(localPos.x > 0){
			targetPos = playerObject.transform.position + playerObject.transform.right * attackOffset;
			
			// An attack starts only if that side's slot on the player is empty.
			if(null == playerController.rightEnemy && Mathf.Abs(waypointDifference) < 2 
			&& playerSpeed > enemyMinSpeed 
			&& distToPlayer < maxTargetDist * maxTargetDist
			&& isBehind
			&& !playerControl.IsInNitro()){
				isTargetingPlayer = true;
			}
		}
		else{
			targetPos = playerObject.transform.position + -playerObject.transform.right * attackOffset;
			
			if(null == playerController.leftEnemy && Mathf.Abs(waypointDifference) < 2
			&& playerSpeed > enemyMinSpeed
			&& distToPlayer < maxTargetDist * maxTargetDist
			&& isBehind
			&& !playerControl.IsInNitro())
			{
				isTargetingPlayer = true;
			}
		}
		
		if(!playerController.gameObject.activeInHierarchy)
		{
			isTargetingPlayer = false;
		}
		
		if(pauseMenuObject.IsGameOver())
		{
			// Once the game is over, targeting stays off; nothing here sets it back.
			canTargetPlayer = false;
		}
		
		if(canTargetPlayer && isTargetingPlayer)
		{
			if(localPos.x > 0)
			{
				// ACEnemy.CheckAttack watches these slots to start a reaction and strike.
				playerController.rightEnemy = gameObject;
			}
			else
			{
				playerController.leftEnemy = gameObject;
			}
			
			if(distToPlayer < clipDist * clipDist)
			{
				isWithinClipDist = true;
			}
			else
			{
				isWithinClipDist = false;
			}
			
			rigidbody.isKinematic = false;
			Vector3 localTarPos = transform.InverseTransformPoint(targetPos);
			float targetMag = localTarPos.magnitude;
			if(targetMag == 0)
			{
				// Keeps the division below finite when the car sits exactly on the target.
				targetMag = .0000000000000000001f;
			}
		
			// The normalised sideways offset times 5 lies in [-5, 5]; squaring it with its sign
			// gives a yaw offset of up to 25 degrees from the player's heading, so x/mag 0.5 gives
			// 2.5 and then 6.25 degrees.
			float newSteer = localTarPos.x / targetMag * 5f;
			Vector3 playerAngle = playerObject.transform.rotation.eulerAngles;
			Vector3 myAngle = transform.rotation.eulerAngles;
			
			float newYaw = playerAngle.y + newSteer * newSteer * Mathf.Sign(newSteer);
			
			Quaternion myRot = Quaternion.Euler(myAngle);
			Quaternion destRot = Quaternion.Euler(0, newYaw, 0);
			
			// Turns at most 90 degrees per second toward that heading.
			transform.rotation = Quaternion.RotateTowards(myRot, destRot, 90 * Time.deltaTime);
			
			float forwardOffset = localTarPos.z;
			
			Vector3 localPlayerVel = playerObject.transform.InverseTransformDirection(playerObject.rigidbody.velocity);
			float playerVel = Mathf.Max(localPlayerVel.z, 0f);
			
			// Target speed is the player's forward speed plus how far the target lies ahead, so
			// the car closes a gap in front and eases off once past it, within 0 to 200.
			maxSpeed = Mathf.Clamp(playerVel + forwardOffset, 0f, 200f);
			
			// Acceleration is fixed at 50 per second while attacking.
			velAccel = 50;
			if(vel > maxSpeed)
			{
				vel -= velAccel * Time.deltaTime;
				vel = Mathf.Max(vel, 0f);
			}
			else
			{
				vel += velAccel * Time.deltaTime;
				vel = Mathf.Min(vel, 200f);
			}
			
			Vector3 newVel = (targetPos - transform.position).normalized * vel;
			// If this frame's step would pass the target, the car is placed on the target instead.
			if((newVel * Time.deltaTime).sqrMagnitude > (targetPos - transform.position).sqrMagnitude)
			{
				transform.position = targetPos;
			}
			else
			{
				transform.position += newVel * Time.deltaTime;
			}
		}
		else if(!isCop)
		{
			NavigateTowardsWaypoint(playerController);
		}
		// Tints the current waypoint translucent red and the one before it translucent white; at
		// index 0 no earlier waypoint is touched.
		int checkpointDiff = currentWaypoint - (waypoints.Count * (lap - 1));
		Transform selectedWaypoint = waypoints[checkpointDiff];
		// change the alpha value of the waypoint
		selectedWaypoint.renderer.material.color = new Color(1f, 0f, 0f, .25f);
		
		if(checkpointDiff > 0){
			// now change the alpha value on the previsous waypoint
			waypoints[checkpointDiff - 1].renderer.material.color = new Color(1f, 1f, 1f, .25f);
		}
		
		if(targetVis)
		{
			targetVis.position = targetPos;
		}
	}
	
	public float GetSpeed(Rigidbody body)
	{
		// Forward component of the body's velocity in this car's own frame, times 3.6: 10 units
		// per second reads as 36.
		return transform.InverseTransformDirection(body.velocity).z * 60 * 60 / 1000;
	}
	
	public float GetWayDist()
	{
		if(IsCurWayValid() == false)
		{
			return 0f;
		}
		// Distance along the last passed waypoint's forward axis, with the sign dropped.
		return Mathf.Abs(waypoints[GetTrackWaypoint()].InverseTransformPoint(transform.position).z);
	}
	
	public int GetLap()
	{
		return lap;
	}
	
	public int GetCurrentWaypoint()
	{
		return currentWaypoint;
	}
	
	public int GetTrackWaypoint()
	{
		return trackCheckpoint;
	}
	
	////////////////////////////////////////////////////////
	///////*** Navigating using Waypoints ***/////////////////////
	// Takes care of vehicle steering and speed
	////////////////////////////////////////////////////////
	public void NavigateTowardsWaypoint(ACPlayer playerScript)
	{
		// A car that has finished without doLaps stays grounded and releases any attack slot it
		// held.
		if(stopMoving)
		{
			TouchGround();
			if(playerScript.leftEnemy == gameObject)
			{
				playerScript.leftEnemy = null;
			}
			else if(playerScript.rightEnemy == gameObject)
			{
				playerScript.rightEnemy = null;
			}
			return;
		}
		
		int waypointDifference = GetCurrentWaypoint() - rankScript.GetCheckpoints();
		
		// Waypoint driving moves the transform directly, so physics is switched off.
		rigidbody.isKinematic = true;
		
		int checkpoint = currentWaypoint - (waypoints.Count * (lap - 1));
		Transform chosenWaypoint = waypoints[checkpoint];
		
		// The waypoint is flattened to the car's height, so the turn below follows only the
		// horizontal direction.
		Vector3 pointAhead = new Vector3(chosenWaypoint.position.x, transform.position.y, chosenWaypoint.position.z);
		Vector3 destDir = (pointAhead - transform.position).normalized;
		
		if(catchUp){
			// At or ahead of the player's checkpoint count the car uses the ahead limit, and
			// behind it the behind limit, so a trailing car can catch up.
			if(waypointDifference > -1)
			{
				maxSpeed = waypointMaxSpeedAhead;
			}
			else
			{
				maxSpeed = waypointMaxSpeedBehind;
			}
		}else{
			maxSpeed = waypointMaxSpeed;
		}
		
		velAccel = waypointAcceleration;
		// Speed moves toward maxSpeed by velAccel per second and stops there, from either side.
		if(vel > maxSpeed)
		{
			vel -= velAccel * Time.deltaTime;
			vel = Mathf.Max(vel, maxSpeed);
		}
		else
		{
			vel += velAccel * Time.deltaTime;
			vel = Mathf.Min(vel, maxSpeed);
		}
		
		
		Vector3 finalVel = transform.forward * vel;
		
		transform.position += finalVel * Time.deltaTime;
	
		TouchGround();
		
		float goYaw = chosenWaypoint.localEulerAngles.y;
		const float yawSpeed = 50f;
		if(yaw > goYaw)
		{
			yaw -= yawSpeed * Time.deltaTime;
			yaw = Mathf.Max(yaw, goYaw);
		}
		else
		{
			yaw += yawSpeed * Time.deltaTime;
			yaw = Mathf.Min(yaw, goYaw);
		}
		
		Quaternion myRot = new Quaternion(0, 0, 0, 0);
		Quaternion targetRot = new Quaternion(0, 0, 0, 0);
		myRot.SetLookRotation(transform.forward);
		targetRot.SetLookRotation(destDir);

		// Turn rate grows with the square of speed: at 50 it is 125 degrees per second, at 10 only
		// 5, and a stopped car cannot turn.
		float turnSpeed = Mathf.Pow(vel, 2) * .05f;
		float turnStep = turnSpeed * Time.deltaTime;
		transform.rotation = Quaternion.RotateTowards(myRot, targetRot, turnStep);
		
		// A car following waypoints is not attacking, so any slot it held is freed.
		if(playerScript.leftEnemy == gameObject)
		{
			playerScript.leftEnemy = null;
		}
		else if(playerScript.rightEnemy == gameObject)
		{
			playerScript.rightEnemy = null;
		}
	}
	
	public void TouchGround()
	{
		// Rising 10 units first lets the sweep start above a surface the car has sunk into.
		transform.position = new Vector3(transform.position.x, transform.position.y + 10, transform.position.z);

		RaycastHit hit;
		const float groundDist = 1000f;
		// Sweeping the rigidbody down up to 1000 units rests the car on the surface, and a forward
		// built from the right axis and the hit normal tilts it to the slope.
		if(rigidbody.SweepTest(-transform.up, out hit, groundDist))
		{
			transform.position = new Vector3(transform.position.x, transform.position.y - hit.distance, transform.position.z);
			
			transform.forward = Vector3.Cross(transform.right, hit.normal);
		}
		else{
			// With nothing below, the lift is undone.
			transform.position = new Vector3(transform.position.x, transform.position.y - 10, transform.position.z);
		}
	}
	
	public void SetupCenterOfMass()
	{
		if(null != centerOfMass)
		{
			rigidbody.centerOfMass = centerOfMass.localPosition;
		}
	}
	
	public void CheckIfVehicleIsFlipped()
	{
		// Roll between 80 and 280 degrees counts as flipped; a single upright frame restarts the
		// count.
		if(transform.localEulerAngles.z > 80 && transform.localEulerAngles.z < 280)
		{
			resetTimer += Time.deltaTime;
		}
		else
		{
			resetTimer = 0.0f;
		}
		
		if(resetTimer > resetTime)
		{
			FlipVehicle();
		}
	}
	
	public void FlipVehicle()
	{
		// reset the rotation
		transform.rotation = Quaternion.LookRotation(transform.forward);
		// The new rotation keeps only the heading; the car is then lifted half a unit and all its
		// motion is stopped.
		transform.position += Vector3.up * 0.5f;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		resetTimer = 0.0f;
		Debug.LogError(this.gameObject.name+" Flipping!");
	}

	/// <summary>
	/// Checks the lap's own waypoint index, as the lines that index waypoints use it, against one
	/// lap's length.
	/// </summary>
	public bool IsCurWayValid()
	{
		bool isValid = false;
		if(waypoints.Count > 0)
		{
			int waypointCount = waypoints.Count;
			int checkpoint = currentWaypoint - (waypointCount * (lap - 1));
			// With 10 waypoints on lap 2, currentWaypoint 10 to 19 is valid and 20 is not.
			isValid = (checkpoint > -1) && (checkpoint < waypointCount);
		}

		return isValid;
	}
	
	public void Activate()
	{
		// Lets a car with isCar set start driving in Update.
		isActive = true;
	}
}
