/*
 * Drives a bike through a child CarControl. After the ranking countdown ends, it turns on user
 * input and the attack component once. Whenever attack reports a crash or the bike is flagged
 * sideways or midair, it replaces input with full braking. FixedUpdate sets the midair flag from
 * wheel grounding, and Update acts on it the following frame. Nitro pickups are counted on trigger
 * entry and spent one at a time through the input's nitro button.
 */
using UnityEngine;

public class BikeControl : VehicleControl {
	
	public float nitroBoost = 0.5f; // Nitro will make the car go faster
	public float nitroTime = 3.0f; // How many seconds of nitro a player gets at a time

	
	// Rotation speed
	public float rotateSpeed = 45.0f;
	
	public float acceleration = 10.0f;
	public float deceleration = 5.0f;
	
	private ACInput input;

	private float nitro = 0f;
	private int nitroCount = 0;
	private bool inNitro = false;
	
	private ACAttack attack;
	private CarControl carControl;
	private CarWheel[] steerWheels;
	private CarWheel[] driveWheels;
	
	private bool isSideways = false;
	private bool isMidair = false;

	private bool attackTurnedOn = false;
	private ranking rankScript;

	public void OnTriggerEnter(Collider other)
	{
        if (other.gameObject.name == "Nitro")
		{
			nitroCount++;
			input.EnableNitroTex(true);
		}

		ACCarTrigger carTrigger = other.GetComponent<ACCarTrigger>();
		if (carTrigger)
		{
			carTrigger.activate();
		}
    }
	
	public void OnCollisionEnter(Collision other)
	{
	}
	
	// Use this for initialization
	public void Start()
	{
		input = FindObjectOfType(typeof(ACInput)) as ACInput;
		attack = transform.GetComponentInChildren<ACAttack>();
		carControl = transform.GetComponentInChildren<CarControl>();
		carControl.readUserInput = false;
		// Front wheels are the steering pair and rear wheels are the drive pair, and FixedUpdate
		// checks grounding for each pair separately.
		steerWheels = new CarWheel[2];
		steerWheels[0] = carControl.WheelFL;
		steerWheels[1] = carControl.WheelFR;
		driveWheels = new CarWheel[2];
		driveWheels[0] = carControl.WheelRL;
		driveWheels[1] = carControl.WheelRR;
		attackTurnedOn = false;

		rankScript = (ranking)FindObjectOfType(typeof(ranking));
	}
	
	// Update is called once per frame
	public void Update()
	{
		if (rankScript.IsDoingCountdown()) {
			return;
		}

		if (!attackTurnedOn) {
			carControl.readUserInput = true;
			attack.SetActive(true);
			attackTurnedOn = true;
		}

		if (attack.HasCrashed() || isSideways || isMidair) {
			carControl.readUserInput = false;
			carControl.motorInput = 0f;
			carControl.steerInput = 0f;
			carControl.brakeInput = 1f;
		}
		else {
			carControl.readUserInput = true;
		}

        if (nitro > 0)
        {
            // Nitro drains linearly from nitroBoost to 0 over nitroTime seconds; with 0.5 and 3,
            // each second removes 0.5 / 3 ≈ 0.167.
            nitro = Mathf.Max(nitro - (nitroBoost * (Time.deltaTime / nitroTime)), 0);
			if (nitro == 0f)
			{
				GetComponentInChildren<ACAttack>().SetInNitro(false);
				inNitro = false;
			}
        }

		// A new charge starts only after the current one has fully drained, because inNitro stays
		// true until nitro reaches 0.
		if (input.GetNitro() && nitroCount != 0 && !inNitro)
		{
			nitro = nitroBoost;
			GetComponentInChildren<ACAttack>().SetInNitro(true);
			nitroCount--;
			inNitro = true;
			
			if (nitroCount == 0)
			{
				input.EnableNitroTex(false);
			}
		}

	}
	public void FixedUpdate()
	{
		bool canSteer = false;
		bool canDrive = false;

		isSideways = false;
		isMidair = false;

		// While crashed, both flags stay false, so attack is told the bike can neither steer nor
		// drive, and isMidair stays false.
		if (!attack.HasCrashed()) {
			isMidair = true;
			
			foreach (CarWheel wheel in steerWheels) {	
				if (wheel.getWheelCollider() != null) {
					if (wheel.getWheelCollider().isGrounded) {
						canSteer = true;
						isMidair = false;
					}
				}
				
			}
			
			foreach (CarWheel wheel in driveWheels) {	
				if (wheel.getWheelCollider() != null) {
					if (wheel.getWheelCollider().isGrounded) {
						canDrive = true;
						isMidair = false;
					}
				}
				
			}
		}

		attack.SetCanSteer(canSteer);
		attack.SetCanDrive(canDrive);
	}

	public override void FlipVehicle(bool resetVelocity) {
	}

	public override bool IsInNitro() {
		return inNitro;
	}
}
