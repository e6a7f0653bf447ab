/*
 * On press, not on release, hands every per-platform link to Globals.OpenURL.
 */
using UnityEngine;

public class OnClickURLBasic : MonoBehaviour
{
	public string AmazonURL, GooglePlayURL, iPhoneURL, osxURL, Win8URL, DefaultURL;
	
	public void OnPress(bool isPressed) {
		if (isPressed) {
			Globals.OpenURL(AmazonURL, GooglePlayURL, iPhoneURL, osxURL, Win8URL, DefaultURL);
		}
	}
}
