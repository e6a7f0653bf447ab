using UnityEngine;

public class FuelCellGlowLookAt : MonoBehaviour
{
	// Update is called once per frame
	public void Update ()
	{
		transform.LookAt (Camera.main.transform);
	}

	/// <summary>
	/// Turns toward the camera only while some camera sees this renderer.
	/// </summary>
	public void OnBecameVisible() {
		this.enabled = true;
	}
	
	public void OnBecameInvisible() {
		this.enabled = false;
	}
}
