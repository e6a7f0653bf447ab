/*
 * Deactivates itself once enableGameCenter is stored as 0; the key defaults to 1.
 */
using UnityEngine;

public class OnClickGameCenter : MonoBehaviour
{	
	public void OnClick() {
		
	}
	
	public void FixedUpdate() {
		if (PlayerPrefs.GetInt("enableGameCenter",1) == 0) {
			gameObject.SetActive(false);
		}
	}
}
