// Stand-in for the vehicle-physics package that BikeControl drives: CarControl reads the Vertical
// and Horizontal axes while readUserInput, and each fixed step speeds the body up along its forward
// with the motor, slows it with the brake and turns it with the steer. CarWheel hands out its
// WheelCollider; CarDamage's mesh deformation is a plain stand-in that counts bounces.
using UnityEngine;

public class CarControl : MonoBehaviour {
	public bool readUserInput = true;
	public float motorInput, steerInput, brakeInput;
	public CarWheel WheelFL, WheelFR, WheelRL, WheelRR;
	public float motorAcceleration = 12f, brakeDeceleration = 25f, turnSpeed = 45f, topSpeed = 60f;

	public void FixedUpdate() {
		if (readUserInput) {
			float vertical = Input.GetAxis("Vertical");
			motorInput = Mathf.Max(vertical, 0f);
			brakeInput = Mathf.Max(-vertical, 0f);
			steerInput = Input.GetAxis("Horizontal");
		}
		Rigidbody body = WheelFL.getWheelCollider().attachedRigidbody;
		Vector3 forward = body.transform.forward;
		float speed = Vector3.Dot(body.velocity, forward);
		speed = Mathf.Min(speed + motorInput * motorAcceleration * Time.deltaTime, Mathf.Max(speed, topSpeed));
		speed = speed > 0f ? Mathf.Max(speed - brakeInput * brakeDeceleration * Time.deltaTime, 0f) : speed;
		body.velocity = body.velocity + forward * (speed - Vector3.Dot(body.velocity, forward));
		if (speed > 0.1f) body.transform.Rotate(0f, steerInput * turnSpeed * Time.deltaTime, 0f);
	}
}

public class CarWheel : MonoBehaviour {
	public WheelCollider getWheelCollider() {
		return GetComponent<WheelCollider>();
	}
}

public class CarDamage : MonoBehaviour {
	public int bounces;

	public void DoBounce() {
		bounces++;
	}
}
