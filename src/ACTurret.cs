using UnityEngine;

public class ACTurret : MonoBehaviour {

    public ACBullet bulletPrefab;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // GetKeyUp is true only on the release frame, so each press fires one bullet. Its
        // placement comes from ShootBullet.
        if (Input.GetKeyUp(KeyCode.G))
        {
            ACBullet newBullet = Instantiate(bulletPrefab) as ACBullet;
            newBullet.ShootBullet(this.gameObject);
        }
	}
}
