using UnityEngine;

public class MainMenuInit : MonoBehaviour {
	
	bool initialized = false;
	public bool enableGameCenter = true;
	
	void OnApplicationPause ( bool paused ){
		
		// Writing each mesh array back to itself on pause keeps skinned meshes from being lost on
		// Android.
		Object[] sarray =  FindObjectsOfType(typeof(SkinnedMeshRenderer));  
	    foreach(SkinnedMeshRenderer skinObject in sarray)  
	    {  
	        // otherwise Android will wipe out the meshes  
	        skinObject.sharedMesh.vertices = skinObject.sharedMesh.vertices;  
	        skinObject.sharedMesh.colors = skinObject.sharedMesh.colors;  
	        skinObject.sharedMesh.colors32 = skinObject.sharedMesh.colors32;  
	        skinObject.sharedMesh.uv = skinObject.sharedMesh.uv;  
	    }  
	       
	}
	
	public void Start() {
		// Resume, sometimes it's paused from a level start
		Time.timeScale = 1f;
		
		// Send out warnings about debug modes
		if (Globals.debug) {
			Debug.LogWarning("Debug mode is on! Turn this off before submitting: Globals.cs");
		}
		if (ACPrefsManager.IsDebugMode()) {
			Debug.LogWarning("Debug mode is on! Turn this off before submitting: ACPrefsManager.cs");
		}
		
		// Set the quality level
		if (PlayerPrefs.GetInt("Quality") == 1) {
			QualitySettings.SetQualityLevel(0);
		} else if (PlayerPrefs.GetInt("Quality") == 2) {
			QualitySettings.SetQualityLevel(3);
		} else if (PlayerPrefs.GetInt("Quality") == 3) {
			QualitySettings.SetQualityLevel(4);
		}
		
		// All rotations but the cameras are handled via code
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		
		AllStatsManager.Reset();
	}
	
	/// <summary>
	/// Starts the store, review prompt, analytics and ads; Update calls it just once, on the first
	/// frame after Start.
	/// </summary>
	void Init() {
		// Game Center
		PlayerPrefs.SetInt("enableGameCenter", 0);
		
		// In App Billing
		if (Globals.isAmazonVersion) {
			AmazonIAP.initiateItemDataRequest(Globals.GetSkus());
		} else {
			GoogleIAB.init(Globals.androidDeveloperPortalPublicKey);
		}
		
		// Review Pop Up
		EtceteraAndroid.askForReview(3, 1, 1, "Please Review Our Game!", "Please let us know what you think of our game!", Globals.isAmazonVersion);
		
		// Flurry
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, false);
			
		// Admob, precache some ads
		if (!ACPrefsManager.GetRemoveAds()) {
			AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
			AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
		}
	}
	
	public void Update() {
		if (Input.GetKeyUp("escape")) {
			Application.Quit();
		}
		
		if (!initialized) {
			initialized = true;
			Init();
		}
	}
}
