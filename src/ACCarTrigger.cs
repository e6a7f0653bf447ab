using UnityEngine;

public class ACCarTrigger : MonoBehaviour {
	public ACComputerControl[] cars;

	/// <summary>
	/// Sets the parked computer cars going.
	/// </summary>
	public void activate() {
		foreach (ACComputerControl car in cars) {
			car.Activate();
		}
	}
}
