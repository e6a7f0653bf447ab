using UnityEngine;

/// <summary>
/// A hazard: as a trigger it throws off a rider above MinSpeed (km/h); as a solid it always does.
/// </summary>
public class ACRagdollTrigger : MonoBehaviour {
	public bool IsTrigger = true;
	public float MinSpeed = 40.0f;
}
