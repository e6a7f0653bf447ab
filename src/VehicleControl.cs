/*
 * Common base letting other code flip a vehicle or query nitro.
 */
using UnityEngine;

public abstract class VehicleControl : MonoBehaviour {

	public abstract void FlipVehicle(bool resetVelocity);
	public abstract bool IsInNitro();
}
