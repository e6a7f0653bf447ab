/*
 * Arcade car controller. Start scales the inspector tuning by the stored upgrade levels and builds
 * the wheel and gear data. Update reads input and runs the nitro charge. FixedUpdate, skipped
 * while crashed, checks which wheels touch a RoadSurface, pushes the rigidbody along its forward
 * axis and slerps it toward a tracked heading. Trigger and collision callbacks handle pickups,
 * ragdoll hazards, positional and tunnel audio, and wall deflection. Everything after Start
 * depends on the input, attack, rankScript and gameOverlayObject references found there.
 */
using UnityEngine;

using System.Collections.Generic;
using System;


public class Car : VehicleControl {
	
	// These are the objects that represent the wheels 
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider RearLeftWheel;
	public WheelCollider RearRightWheel;
	
	// This object represents the center of mass
	public Transform centerOfMass;
	
	// This object represents the rear contact patch
	public Transform rearContactPatch;
	
	// This class contains data regarding wheels
	public class Wheel {
		public WheelCollider collider;
		public Transform wheelGraphic;
		public Transform tireGraphic;
		
		// One of these will be true if it's a drive wheel
		public bool driveWheel;
		
		// One of these will be true if it's a steer wheel
		public bool steerWheel;
		
		// These store data about skid marks
		public int lastSkidmark = -1;
		public Vector3 lastEmitPosition = Vector3.zero;
		public float lastEmitTime = Time.time;
		
		// These store data about slip
		public Vector3 wheelVelo = Vector3.zero;
		public Vector3 groundSpeed = Vector3.zero;		
	}

	
	// Below are various physics parameters you may want to adjust to fit your game.
	
	// Suspension settings
	public float suspensionRange = 0.1f;
	public float suspensionSpringFront = 18500f;
	public float suspensionSpringRear = 9000f;
	public float suspensionDamper = 50f;
	
	// Drive parameters
	public float topSpeed = 250f;
	public int numberOfGears = 5;
	/// <summary>
	/// Per-axis scale for UpdateDrag's quadratic drag, on local x (sideways), y and z (forward).
	/// </summary>
	public Vector3 dragMultiplier= new Vector3(2f, 5f, 1f);
	
	// Steering parameters
	public int minimumTurn = 7;
	/// <summary>
	/// EvaluateSpeedToTurn blends from maximumTurn at standstill to minimumTurn at half topSpeed,
	/// and Start moves both values toward each other by the handling level.
	/// </summary>
	public int maximumTurn = 18;
	
	// Friction parameters
	public float extremumSlip = 1f;
	/// <summary>
	/// These values are copied into one WheelFrictionCurve, which SetupWheel gives to every wheel
	/// as sideways friction.
	/// </summary>
	public float extremumValue = 50f;
	public float asymptoteSlip = 2f;
	public float asymptoteValue = 25f;
	public float stiffness = 1f;

	/// <summary>
	/// Selects which of the two pivot modes ApplySteering uses.
	/// </summary>
	public bool originalSteering = true;
	
	private WheelFrictionCurve wfc;
	/// <summary>
	/// Seconds the car may stay rolled between 80 and 280 degrees before CheckIfCarIsFlipped calls
	/// FlipVehicle.
	/// </summary>
	public float resetTime;
	private Wheel[] wheels;
	private float[] engineForceValues;
	private float[] gearSpeeds;
	private float steer;
	private float throttle;
	private float resetTimer;
	
	private bool canSteer;
	private bool canDrive;

	private ACInput input;
	
	public float nitroBoost = 0.5f; // Nitro will make the car go faster
	public float nitroTime = 3.0f; // How many seconds of nitro a player gets at a time
	
	/// <summary>
	/// Current boost fraction. Using a charge sets it to nitroBoost, and it then drains to 0.
	/// ApplyThrottle multiplies both the speed cap and the push by (nitro + 1), so 0.5 gives 1.5
	/// times each.
	/// </summary>
	private float nitro = 0f;
	/// <summary>
	/// Stored charges; every change is followed by UpdateNitroIcons so the HUD matches.
	/// </summary>
	private int nitroCount = 0;
	private bool inNitro = false;
	
	//Rotation
	private float yaw;
	
	// Rotation speed
	public float rotateSpeed = 45.0f;
	
	public float acceleration = 10.0f;
	public float deceleration = 5.0f;
	
	public float steerSpeed = 3.0f;
	public float throttleSpeed = 5.0f;
	
	private ACAttack attack;

	private NitroSetter nitroSetter;

	/// <summary>
	/// Does nothing when Start found no NitroSetter.
	/// </summary>
	public void UpdateNitroIcons() {
		if (nitroSetter) {
			nitroSetter.SetNitros(nitroCount);
		}
	}
	
	private bool attackTurnedOn = false;
	private ranking rankScript;

	/// <summary>
	/// Audio triggers started by driving into them, kept so ClearAudioTriggers can stop them
	/// together.
	/// </summary>
	private List<ACAudioTrigger> audioTriggers = new List<ACAudioTrigger>();

	public void OnTriggerEnter(Collider other)
	{
		
		ACItemHeartTrigger acItemHeartTrigger = other.GetComponentInChildren<ACItemHeartTrigger>();
		if (acItemHeartTrigger) {
			gameOverlayObject.ShowHeartEffect();
			acItemHeartTrigger.Use();
			attack.MaxHeal();
		}

		ACItemInvincibleTrigger acItemInvincibleTrigger = other.GetComponentInChildren<ACItemInvincibleTrigger>();
		// While already invincible, a further invincibility pickup is ignored and Use is not
		// called on it.
		if (acItemInvincibleTrigger && !attack.IsInvincible()) {
			gameOverlayObject.ShowInvincibilityEffect();
			gameOverlayObject.ShowInvincibilityVision();
			
			acItemInvincibleTrigger.Use();
			attack.SetInvincible(acItemInvincibleTrigger.invincibleTimer);
		}
		
		ACItemLifeTrigger acItemLifeTrigger = other.GetComponentInChildren<ACItemLifeTrigger>();
		if (acItemLifeTrigger) {
			gameOverlayObject.ShowExtraLifeEffect();
			acItemLifeTrigger.Use();
			
			// Looks ranking up again through the "level control" tag; this local shadows the
			// rankScript field.
			GameObject rankGO = GameObject.FindWithTag("level control");
			ranking rankScript = rankGO.GetComponentInChildren<ranking>();
			rankScript.incLives();
		}

		ACItemNitroTrigger acItemNitroTrigger = other.GetComponentInChildren<ACItemNitroTrigger>();
		if (acItemNitroTrigger) {
			gameOverlayObject.ShowNitroEffect();
			acItemNitroTrigger.Use();

			nitroCount++;
			UpdateNitroIcons();
			input.EnableNitroTex(true);
		}
		
		ACCarTrigger carTrigger = other.GetComponentInChildren<ACCarTrigger>();
		if (carTrigger)
		{
			carTrigger.activate();
		}

		ACRagdollTrigger ragdollTrigger = other.GetComponentInChildren<ACRagdollTrigger>();
		if (ragdollTrigger) {
			// The speed a hazard needs to knock the player down rises with defense. With MinSpeed
			// 40 and defense 2, GetSpeed must exceed 40 × (1 + 2 × 0.5) = 80 km/h. Reversing never
			// triggers it, because GetSpeed is negative then.
			if (ragdollTrigger.IsTrigger && GetSpeed() > ragdollTrigger.MinSpeed * (1f + AllStatsManager.GetDefense()*0.5f))
			{
				// decLives is called first, and its result goes straight to Ragdoll.
				gameObject.GetComponent<ACPlayer>().Ragdoll(GameObject.FindWithTag("level control").GetComponentInChildren<ranking>().decLives());
			}
		}

		ACAudioTrigger acAudioTrigger = other.GetComponentInChildren<ACAudioTrigger>();
		if (acAudioTrigger) {
			if (acAudioTrigger.IsTrigger) {
				acAudioTrigger.PlayAudio();
				// Entering the same trigger again adds it to the list again.
				audioTriggers.Add(acAudioTrigger);
			}
		}

		ACTunnelAudioTrigger acTunnelAudioTrigger = other.GetComponentInChildren<ACTunnelAudioTrigger>();
		if (acTunnelAudioTrigger) {
			if (acTunnelAudioTrigger.IsTrigger) {
				gameObject.GetComponent<SoundController>().SetTunnelAudio(true);
			}
		}
	}
	
	public void OnTriggerExit(Collider other)
	{
		ACAudioTrigger acAudioTrigger = other.GetComponentInChildren<ACAudioTrigger>();
		if (acAudioTrigger) {
			// On exit, only looping triggers are stopped and removed. One-shot ones stay listed
			// until ClearAudioTriggers.
			if (acAudioTrigger.IsTrigger && acAudioTrigger.LoopUntilExit) {
				acAudioTrigger.StopAudio();
				if (audioTriggers.Contains(acAudioTrigger)) {
					audioTriggers.Remove(acAudioTrigger);
				}
			}
		}

		ACTunnelAudioTrigger acTunnelAudioTrigger = other.GetComponentInChildren<ACTunnelAudioTrigger>();
		if (acTunnelAudioTrigger) {
			if (acTunnelAudioTrigger.IsTrigger) {
				gameObject.GetComponent<SoundController>().SetTunnelAudio(false);
			}
		}
	}
	
	// Use this for initialization
	public void Start()
	{
		// Upgrade levels scale the inspector values in place. For example, engine 5 gives topSpeed
		// 250 × 1.15 = 287.5 and acceleration 10 × 1.25 = 12.5. Handling 5 adds floor(2.0) = 2 to
		// minimumTurn and takes 2 from maximumTurn.
		topSpeed = topSpeed * (1f + AllStatsManager.GetEngine() * 0.03f);
		acceleration = acceleration * (1f + AllStatsManager.GetEngine() * 0.05f);
		nitroTime = nitroTime * (1f + AllStatsManager.GetNitro() * 0.1f);
		minimumTurn = minimumTurn + Mathf.FloorToInt(AllStatsManager.GetHandling() * 0.4f);
		maximumTurn = maximumTurn - Mathf.FloorToInt(AllStatsManager.GetHandling() * 0.4f);
		deceleration = deceleration * (1f + AllStatsManager.GetTires() * 0.1f);

		// Drops the center of mass to local y -1.5, though SetupCenterOfMass replaces the whole
		// point when a centerOfMass transform is assigned.
		rigidbody.centerOfMass = new Vector3(rigidbody.centerOfMass.x, -1.5f, rigidbody.centerOfMass.z);
		wheels = new Wheel[4];
		// Must run after the wheels array exists, and SetupGears must follow the topSpeed scaling
		// above because it builds gear speeds from topSpeed.
		SetupWheelColliders();
		SetupCenterOfMass();
		SetupGears();
		startForward = transform.forward;
		turnAngle = transform.rotation.eulerAngles.y;
		input = FindObjectOfType(typeof(ACInput)) as ACInput;
		attack = transform.GetComponentInChildren<ACAttack>();
		nitroSetter = FindObjectOfType(typeof(NitroSetter)) as NitroSetter;
		UpdateNitroIcons();
		yaw = rigidbody.rotation.eulerAngles.y;
		attackTurnedOn = false;
		rankScript = (ranking)FindObjectOfType(typeof(ranking));
		gameOverlayObject = (GameOverlayObject)FindObjectOfType(typeof(GameOverlayObject));
	}
	
	private GameOverlayObject gameOverlayObject;
	
	//Counter Steer
	private float counterSteer;
	private float counterSteerTime;
	public Vector3 startForward;	
	public float turnAngle;
	
	
	private bool needTouchGround = false;
    /// <summary>
    /// Makes FixedUpdate hold the car falling at 15 units/s until a wheel is on road, then stop it
    /// dead.
    /// </summary>
    public void SetRespawned() {
        needTouchGround = true;
    }
	
	// Update is called once per frame
	public void Update()
	{
		if (rankScript.IsDoingCountdown())
		{
			return;
		}

		// Attack is switched on once, on the first frame after the countdown.
		if (!attackTurnedOn) {
			attack.SetActive(true);
			attackTurnedOn = true;
		}

		GetInput();
		
		// Update the NO2 meter
		if (nitro > 0f)
		{
			// Same linear drain as nitroTime lengthens. At nitro level 2, nitroTime is 3 × 1.2 =
			// 3.6 s, so 0.5 drains in 3.6 s.
			nitro = Mathf.Max(nitro - (nitroBoost * (Time.deltaTime / nitroTime)), 0);
			if (nitro == 0f)
			{
				attack.SetInNitro(false);
				inNitro = false;
			}
		}

		if (input.GetNitro() && nitroCount != 0 && !inNitro)
		{
			nitro = nitroBoost;
			attack.SetInNitro(true);
			nitroCount--;
			UpdateNitroIcons();
			inNitro = true;
			
			if (nitroCount == 0)
			{
				input.EnableNitroTex(false);
			}
		}

	}
	
	// FixedUpdate is called at a fixed interval and is the right place to do physics
	public void FixedUpdate()
	{
		// While crashed, no physics step runs here, so canSteer, canDrive and the flags last sent
		// to attack keep their old values.
		if (attack.HasCrashed()) {
			return;
		}

		// Calculate force to be added to the rigidbody
		CalculateState();
		// Velocity in the car's own axes, where z is forward speed; its sign makes steering turn
		// the other way when reversing.
		Vector3 localVelocity = transform.InverseTransformDirection(rigidbody.velocity);
		CalculateEnginePower(localVelocity);
		
		// Apply throttle force
		ApplyThrottle(canDrive, localVelocity);
		
		Vector3 euler;
		euler = rigidbody.rotation.eulerAngles;
		// Apply steering
		if (canSteer)
		{	
			// Steering input plus the temporary wall counter-steer is clamped to [-1, 1] and
			// scaled by rotateSpeed degrees per second. For example, steer 1 at 45°/s over a 0.02
			// s step adds 0.9 degrees.
			yaw += (Mathf.Clamp(steer + counterSteer, -1f, 1f)) * rotateSpeed * Time.deltaTime * Mathf.Sign(localVelocity.z);
			
			Quaternion rotation = Quaternion.Euler(euler.x, yaw, euler.z);
			
			// Keeps the current pitch and roll and moves 75% of the way to the new heading each
			// step.
			rigidbody.rotation = Quaternion.Slerp(rigidbody.rotation, rotation, 0.75f);
		}
		
		// counterSteer set by a wall hit lasts until this timer runs out.
		if (counterSteerTime > 0) {
			counterSteerTime = Mathf.Max(0f, counterSteerTime - Time.deltaTime);
			if (counterSteerTime == 0f) {
				counterSteer = 0f;
			}
		}

		// After SetRespawned, the car is forced straight down until grounded on road, then all
		// velocity is cleared once.
		if (needTouchGround) {
			if (!canSteer && !canDrive) {
				rigidbody.velocity =  new Vector3(0, -15, 0);
			}
			else {
				rigidbody.velocity = Vector3.zero;
				needTouchGround = false;
			}

		}
	}	
	
	/// <summary>
	/// Array order is front left, front right, rear left, rear right. The friction curve is built
	/// first because SetupWheel assigns it.
	/// </summary>
	public void SetupWheelColliders()
	{
		SetupWheelFrictionCurve();
		
		// Front left wheel
		wheels[0] = SetupWheel(FrontLeftWheel, true);
		// Front right wheel
		wheels[1] = SetupWheel(FrontRightWheel, true);
		// Rear left wheel
		wheels[2] = SetupWheel(RearLeftWheel, false);
		// Rear right wheel
		wheels[3] = SetupWheel(RearRightWheel, false);
	}
	
	public void SetupWheelFrictionCurve()
	{
		wfc = new WheelFrictionCurve();
		wfc.extremumSlip = extremumSlip;
		wfc.extremumValue = extremumValue;
		wfc.asymptoteSlip = asymptoteSlip;
		wfc.asymptoteValue = asymptoteValue;
		wfc.stiffness = stiffness;
	}
	
	public Wheel SetupWheel(WheelCollider wc, bool isFrontWheel)
	{		
		// Front wheels get the front spring and steer; rear wheels get the rear spring and drive.
		wc.suspensionDistance = suspensionRange;
		JointSpring spring = wc.suspensionSpring;
		if (isFrontWheel)
		{
			spring.spring = suspensionSpringFront;
		}
		else
		{
			spring.spring = suspensionSpringRear;
		}
		spring.damper = suspensionDamper;
		wc.suspensionSpring = spring;
		
		Wheel wheel = new Wheel();
		wheel.collider = wc;
		
		wc.sidewaysFriction = wfc;
		
		if (isFrontWheel)
		{
			wheel.steerWheel = true;
		}
		else
		{
			wheel.driveWheel = true;
		}
		
		return wheel;
	}
	
	public void SetupCenterOfMass()
	{
		if(null != centerOfMass)
		{
			rigidbody.centerOfMass = centerOfMass.localPosition;
		}
	}
	
	public void SetupGears()
	{
		// numberOfGears must be at least 1, or the lookup of the last gear speed throws.
		engineForceValues = new float[numberOfGears];
		gearSpeeds = new float[numberOfGears];
		
		float maxVelocity = topSpeed;
		for (int x = 0; x < numberOfGears; x++)
		{
			if (x > 0)
			{
				// Each gear adds a quarter of the remaining speed. With topSpeed 250 and 5 gears
				// this gives 62.5, 109.4, 144.5, 170.9 and 190.7.
				gearSpeeds[x] = maxVelocity / 4f + gearSpeeds[x-1];
			}
			else
			{
				gearSpeeds[x] = maxVelocity / 4f;
			}
			maxVelocity -= maxVelocity / 4f;
		}
		
		// Scale that maps the top gear onto topSpeed, about 250 / 190.7 ≈ 1.31 in that example.
		float normalizeConstant = topSpeed / gearSpeeds[gearSpeeds.Length - 1];
		for (int x = 0; x < numberOfGears; x++)
		{
			// The value is the squared gear speed, so force values grow quadratically; the first
			// gear gives 62.5² × 1.31 ≈ 5121.
			float normalizedGearSpeed = gearSpeeds[x] * gearSpeeds[x];
			engineForceValues[x] = normalizedGearSpeed * normalizeConstant;
		}
	}
	
	public void GetInput()
	{
        // Vertical axis becomes throttle and horizontal axis becomes steer, both read fresh every
        // frame.
        throttle = input.GetVertical();
        steer = input.GetHorizontal();
        
	}
	
	public float GetThrottle()
	{
		return throttle;
	}
	
	public float GetSteer()
	{
		return steer;
	}
	
	public void CheckIfCarIsFlipped()
	{
		// Euler roll runs 0–360, so a roll between 80 and 280 means on its side or upside down,
		// while 300 (–60) still counts as upright.
		if (transform.localEulerAngles.z > 80 && transform.localEulerAngles.z < 280)
		{
			// Car is flipped or flipping, so add time to be when we flip it
			resetTimer += Time.deltaTime;
		}
		else
		{
			// Car isn't flipping, so reset reset time
			resetTimer = 0;
		}
		
		if (resetTimer > resetTime)
		{
			// Car hasn't been upright for a while, resetting
			FlipVehicle(false);
		}
	}
	
	/// <summary>
	/// Clears motion only when asked and restarts the flip timer; it does not rotate the car.
	/// </summary>
	public override void FlipVehicle(bool resetVelocity) {
		if (resetVelocity)
		{
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
		resetTimer = 0f; // make sure the flip over thing doesn't trigger
	}
	
	public void CalculateState()
	{
		// Both flags start false each step. A wheel counts only when grounded on a collider that
		// has a RoadSurface, so other ground gives no grip.
		canSteer = false;
		canDrive = false;
		foreach (Wheel w in wheels)
		{
			if (w.collider.isGrounded)
			{
				WheelHit hit;
				w.collider.GetGroundHit(out hit);
				
				if (hit.collider == null || hit.collider.GetComponent<RoadSurface>() == null)
				{
					continue;
				}
					
				if (w.steerWheel)
				{
					canSteer = true;
				}
				
				if (w.driveWheel)
				{
					canDrive = true;
				}
			}
		}

		// Attack receives the same flags every physics step.
		attack.SetCanSteer(canSteer);
		attack.SetCanDrive(canDrive);
	}
	
	public void UpdateFriction(Vector3 relativeVelocity)
	{		
		foreach (Wheel wheel in wheels)
		{
			WheelCollider wc = wheel.collider;
			// Every wheel shares the same curve for both friction directions.
			wc.sidewaysFriction = wfc;
			wc.forwardFriction = wfc;
		}
	}
	
	public void UpdateDrag(Vector3 relativeVelocity)
	{		
		// Quadratic drag per local axis: each component is -v × |v|, so 10 units/s sideways gives
		// -100 before dragMultiplier.
		Vector3 absoluteacceleration = new Vector3(-relativeVelocity.x * Mathf.Abs(relativeVelocity.x), -relativeVelocity.y * Mathf.Abs(relativeVelocity.y), -relativeVelocity.z * Mathf.Abs(relativeVelocity.z));
		Vector3 scaledAcceleration = Vector3.Scale(dragMultiplier, absoluteacceleration);
		// Sideways drag is further scaled by topSpeed over the current speed, making it stronger
		// when slow.
		scaledAcceleration.x *= topSpeed / relativeVelocity.magnitude;
		
		//Kill drift
		if (Mathf.Abs(relativeVelocity.x) < 5)
		{
			// Below 5 units/s of slip, the linear term -v.x × dragMultiplier.x replaces the
			// quadratic one to remove small drift directly.
			scaledAcceleration.x = ((-relativeVelocity.x) * dragMultiplier.x);
		}		
		
		rigidbody.AddForce(transform.TransformDirection(scaledAcceleration) * rigidbody.mass * Time.deltaTime);
	}
	
	public void CalculateEnginePower(Vector3 relativeVelocity)
	{
	}
	
	
	public void OnCollisionEnter(Collision other)
	{
		// Set when the hit was a hazard or audio object; only otherwise is the collision handled
		// as a wall scrape.
		bool touchedSomething = false;

		ACRagdollTrigger ragdollTrigger = other.gameObject.GetComponentInChildren<ACRagdollTrigger>();
		if (ragdollTrigger) {
			if (!ragdollTrigger.IsTrigger)
			{
				gameObject.GetComponent<ACPlayer>().Ragdoll(GameObject.FindWithTag("level control").GetComponentInChildren<ranking>().decLives());
				touchedSomething = true;
			}
		}

		ACAudioTrigger acAudioTrigger = other.gameObject.GetComponentInChildren<ACAudioTrigger>();
		if (acAudioTrigger) {
			if (!acAudioTrigger.IsTrigger) {
				acAudioTrigger.PlayAudio();
				touchedSomething = true;
			}
		}

		ACTunnelAudioTrigger acTunnelAudioTrigger = other.gameObject.GetComponentInChildren<ACTunnelAudioTrigger>();
		if (acTunnelAudioTrigger) {
			if (!acTunnelAudioTrigger.IsTrigger) {
				gameObject.GetComponent<SoundController>().SetTunnelAudio(true);
				touchedSomething = true;
			}
		}
		
		if (!touchedSomething) {
			RoadSurface road = other.gameObject.GetComponent<RoadSurface>();
			ACComputerControl computer = other.gameObject.GetComponent<ACComputerControl>();
			// A wall is anything that is neither road nor a computer-driven car.
			if (road == null && computer == null) {
				attack.ScrapeMetal();
				
				
				Vector3 contactPoint = other.contacts[0].point;
				// The first contact point in car space, where the sign of x tells which side was
				// hit.
				Vector3 localContact = transform.InverseTransformPoint(contactPoint);
				
				// Steps the car back along its travel direction. At 30 units/s and a 0.02 s frame,
				// it moves 30 × 10 × 0.02 = 6 units, with speed clamped to 10–50 first.
				transform.position -= rigidbody.velocity.normalized * Mathf.Clamp(rigidbody.velocity.magnitude, 10f, 50f) * 10f * Time.deltaTime;
				// A hit on the left (x ≤ 0) pushes the car 5 units/s to its right and adds right
				// steer; a hit on the right does the opposite.
				if (localContact.x <= 0) {
					rigidbody.velocity += transform.right * 5f;
					counterSteer = 0.2f;
				}
				else {
					rigidbody.velocity -= transform.right * 5f;
					counterSteer = -0.2f;
				}
				
				// Keeps direction but forces speed into 10–50; a zero velocity stays zero because
				// its normalized vector is zero.
				rigidbody.velocity = rigidbody.velocity.normalized * Mathf.Clamp(rigidbody.velocity.magnitude, 10f, 50f);
				rigidbody.angularVelocity = Vector3.zero;
				
				transform.position += rigidbody.velocity * 10f * Time.deltaTime;
				// FixedUpdate clears counterSteer once these 0.2 s run out.
				counterSteerTime = 0.2f;
			}
		}
	}

	public void TouchGround() {
		
		
		// Lifts the car 10 units, sweeps it down up to 1000 units and lowers it by the hit
		// distance. With no hit, it returns to its starting height.
		transform.position = new Vector3(transform.position.x, transform.position.y + 10f, transform.position.z);
		
		RaycastHit hit;
		float rayDist = 1000f;
		if (rigidbody.SweepTest(-transform.up, out hit, rayDist)) {
			transform.position = new Vector3(transform.position.x, transform.position.y - hit.distance, transform.position.z);
			// Rebuilding forward from the right axis and the surface normal tilts the car to sit
			// on slopes.
			transform.forward = Vector3.Cross(transform.right, hit.normal);
		}
		else {
			transform.position = new Vector3(transform.position.x, transform.position.y - 10f, transform.position.z);
		}
	}
	
	public void OnCollisionExit(Collision other) {

		ACAudioTrigger acAudioTrigger = other.gameObject.GetComponentInChildren<ACAudioTrigger>();
		if (acAudioTrigger) {
			if (!acAudioTrigger.IsTrigger) {
				// Non-trigger audio stops on leaving contact only when it loops.
				if (acAudioTrigger.LoopUntilExit) {
					acAudioTrigger.StopAudio();
				}
			}
		}

		ACTunnelAudioTrigger acTunnelAudioTrigger = other.gameObject.GetComponentInChildren<ACTunnelAudioTrigger>();
		if (acTunnelAudioTrigger) {
			if (!acTunnelAudioTrigger.IsTrigger) {
				gameObject.GetComponent<SoundController>().SetTunnelAudio(false);
			}
		}
	}
	
	public void ApplyThrottle(bool canDrive, Vector3 relativeVelocity)
	{
		if (canDrive)
		{			
			float topVelo = 0;
			
			// Forward travel is capped at topSpeed × (nitro + 1); reversing is capped at 10.
			if (relativeVelocity.z > 0)
			{
				topVelo = topSpeed*(nitro+1);
			}
			else
			{
				topVelo = 10f;
			}
			
			float vForce = 0;
			
			// With no throttle (within 0.001), deceleration pushes against forward motion. When
			// not moving forward, it pushes along forward instead.
			if (Mathf.Abs(throttle) > 0.001f)
			{
				vForce = throttle*acceleration*(nitro+1);	
			}                                                                            
			else if (relativeVelocity.z > 0)
			{
				vForce = -deceleration;
			}
			else
			{
				vForce = deceleration;
			}			
			
			Vector3 accel = ((transform.forward) * (vForce));
			
			// Pushes only below the cap, comparing squared total velocity, so topSpeed 250 with
			// nitro 0.5 stops pushing at 375.
			if (rigidbody.velocity.sqrMagnitude < Mathf.Pow(topVelo, 2))
			{
				rigidbody.velocity += accel * Time.deltaTime;
			}
			// Extra downward pull of 10 units/s² whenever a drive wheel is on road.
			rigidbody.velocity += -transform.up * 10 * Time.deltaTime;
		}
	}
	
	public void ApplySteering(bool canSteer, Vector3 relativeVelocity)
	{
		// Apply steering
		if (canSteer)
		{						
			float turnRadius = EvaluateSpeedToTurn(rigidbody.velocity.magnitude);
			float yRot = 0f;

			if (originalSteering) {
				// The pivot sits beside the rear contact patch: steer 1 gives a1 = 60 and l = 3 /
				// sin 60° ≈ 3.46.
				float a1 = 90f - (steer*30f);
				float l = 3f / Mathf.Sin(a1 * Mathf.Deg2Rad);
				yRot = Mathf.Clamp(relativeVelocity.z/l, -turnRadius/10f, turnRadius/10f);
				Debug.Log("Steer: " + steer);
				
				transform.RotateAround(rearContactPatch.position + transform.right*l*steer, transform.up, yRot*Mathf.Rad2Deg*steer*Time.deltaTime);
			}
			else {
				yRot = Mathf.Clamp(relativeVelocity.z, -turnRadius/10f, turnRadius/10f);
				transform.RotateAround(rearContactPatch.position, transform.up, yRot*Mathf.Rad2Deg*steer*Time.deltaTime);
			}
		}
	}

	/// <summary>
	/// Mathf.Sign returns 1 for 0, so zero counts as positive here.
	/// </summary>
	public bool HaveTheSameSign(float first, float second) {
		if (Mathf.Sign(first) == Mathf.Sign(second)) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Piecewise line that meets at 1: 0 gives 20, 1 gives 1.0, and 2 gives 0.1.
	/// </summary>
	public float EvaluateNormPower(float normPower) {
		if (normPower < 1) {
			return 20 - normPower*19f;
		}
		else {
			return 1.9f - normPower*0.9f;
		}
	}
	
	/// <summary>
	/// With turn limits 7 and 18 and topSpeed 250, speed 62.5 gives flattener 0.5 and 7 + 0.5 × 11
	/// = 12.5.
	/// </summary>
	public float EvaluateSpeedToTurn(float speed) {
		if (speed > topSpeed/2) {
			return minimumTurn;
		}
		else {
			float flattener = 1 - (speed/(topSpeed/2));
			
			return minimumTurn + (flattener * (maximumTurn - minimumTurn));
		}
	}
	
	/// <summary>
	/// Forward component only, in units per second times 3.6, so it is negative when reversing.
	/// </summary>
	public float GetSpeed() {
		// Units -> m/s -> km/h
		return transform.InverseTransformDirection(rigidbody.velocity).z * 3600/1000;
	}

	public override bool IsInNitro() {
		return inNitro;
	}

	public int GetNitro() {
		return nitroCount;
	}

	/// <summary>
	/// Overwrites the count and refreshes the HUD icons.
	/// </summary>
	public void SetNitro(int nitroCount) {
		this.nitroCount = nitroCount;
		UpdateNitroIcons();
	}

	public void ClearAudioTriggers() {
		foreach (ACAudioTrigger audioTrigger in audioTriggers) {
			// Skips triggers whose objects were destroyed since being added.
			if (audioTrigger != null) {
				audioTrigger.StopAudio();
			}
		}
		audioTriggers.Clear();
	}
}
