/*
 * Launches a bullet from another object's position and facing using physics velocity, then counts
 * its flight time each frame and destroys it once lifeInSeconds has passed. ShootBullet must be
 * called before the countdown starts.
 */
using UnityEngine;

public class ACBullet : MonoBehaviour {

    public float speed;
    public float lifeInSeconds;
    private bool isShot;
    private float shotTime;

    // Use this for initialization
    void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (isShot)
        {
            shotTime = shotTime + Time.deltaTime;

            if (shotTime >= lifeInSeconds)
            {
                isShot = false;
                Destroy(this.gameObject);
            }
        }
	}

    public void ShootBullet(GameObject origin)
    {
        this.gameObject.transform.position = origin.transform.position;
        this.gameObject.transform.forward = origin.transform.forward;
        // Turning off kinematic mode lets the rigidbody move with the velocity set on the next
        // line.
        this.gameObject.rigidbody.isKinematic = false;
        this.gameObject.rigidbody.velocity = origin.transform.forward * speed;
        shotTime = 0.0f;
        isShot = true;
    }

}
