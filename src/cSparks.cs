/*
 * Spawns explosionPrefab at the first contact point, facing along the contact normal, when this
 * object hits the object tagged "collision". Update keeps searching for that tag while none is
 * found.
 */
using UnityEngine;

public class cSparks : MonoBehaviour {

	// Use this for initialization
    public GameObject explosionPrefab;
    public GameObject other;
	void Start () {

        other = GameObject.FindWithTag("collision"); 

	}
	
	// Update is called once per frame
	void Update () {

        if (other == null)
        {
            
            other = GameObject.FindWithTag("collision");
            
        }
	}

    void OnCollisionEnter(Collision collision)
    {
        if(other != null)
        {
            if(collision.collider == other.collider) 
            {
                ContactPoint contact = collision.contacts[0];
                // Turns the prefab's up axis to point along the surface normal.
                Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
                Vector3 position = contact.point;

                Instantiate(explosionPrefab, position, rotation);
            }
        }
    }
}
