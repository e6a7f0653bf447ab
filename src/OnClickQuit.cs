/*
 * Quits the application on click, and the button removes itself in iPhone builds.
 */
using UnityEngine;

public class OnClickQuit : MonoBehaviour
{

	public void OnClick(){
		Application.Quit();
	}
	
	public void FixedUpdate(){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			gameObject.SetActive(false);
		}
	}
}
