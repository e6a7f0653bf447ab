using UnityEngine;

public class brakes : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// White while the Fire1 axis is positive, gray otherwise.
		if (Input.GetAxis("Fire1") * -1 < 0)
			renderer.material.color = Color.white;
		else
			renderer.material.color = Color.gray;
	}
}
