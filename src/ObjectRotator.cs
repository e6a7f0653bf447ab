/*
 * Spins the object about its local Y axis at speed degrees per second, only while visible to a
 * camera.
 */
using UnityEngine;

public class ObjectRotator : MonoBehaviour
{
	public float speed = 35.0f;

	// Update is called once per frame
	public void Update ()
	{
		transform.Rotate(0, speed*Time.deltaTime, 0);
	}

	public void OnBecameVisible() {
		this.enabled = true;
	}
	
	public void OnBecameInvisible() {
		this.enabled = false;
	}
}
