using UnityEngine;
using System.Collections;

public class LoadSelectedLevel : MonoBehaviour {
	
	private bool isRunning;
	private AssetBundle levelBundle;
	private int selectedLevel;
	private string levelName;
	private string levelURLName;
	private UILabel label;
	private int totalBundledLevels = 9;
	
	public void OnEnable() {
		isRunning = true;
		label = gameObject.GetComponentInChildren<UILabel>();
		selectedLevel = PlayerPrefs.GetInt("selectedLevel",1);
		levelName = "Level "+selectedLevel;
		levelURLName = "Level"+selectedLevel;
		
		// Show a full screen ad while loading, unless ads were removed
		if (!ACPrefsManager.GetRemoveFullAds()) {
			Globals.showFullScreenAd();
		}
		
		if (selectedLevel > totalBundledLevels) {
			label.text = "DOWNLOADING...";
			StartCoroutine("LoadLevel");
		} else {
			label.text = "LOADING...";
		}
	}
	
	public void OnDisable() {
		isRunning = false;
		
		// The loaded level keeps its objects; the bundle is released so that it can load again.
		if (levelBundle != null) {
			levelBundle.Unload(false);
			levelBundle = null;
		}
		
		if (!ACPrefsManager.GetRemoveFullAds()) {
			Globals.hideAds();
		}
	}
	
	public void Update() {
		if (isRunning) {
			if ((selectedLevel <= totalBundledLevels && Application.GetStreamProgressForLevel(selectedLevel) == 1.0f) || levelBundle != null) {
				isRunning = false;
				Debug.Log("Attempting to trigger the load!");
				
				// Stop showing ads
				Globals.hideAds();
				
				// Resume time
				Time.timeScale = 1.0f;
					
				Application.LoadLevel(levelName);
			}
		}
	}
	
	public IEnumerator LoadLevel() {
		string baseURL = "https://www.levels.example/levels/";
		#if UNITY_ANDROID
			baseURL += "Android/";
		#elif UNITY_IPHONE
			baseURL += "iPhone/";
		#elif UNITY_BLACKBERRY
			baseURL += "Blackberry/";
		#endif
		
		// First, check if there is a higher version number
		string versionURL = baseURL + levelURLName+".txt";
		WWW versionWWW = new WWW(versionURL);
		yield return versionWWW;
		
		// Check for errors
		if (versionWWW.error != null) {
			Debug.LogError(versionWWW.error);
			label.text = "CAN'T DOWNLOAD. EXIT GAME AND RETRY.";
			yield break;
		}
		int version = int.Parse(versionWWW.text);
		
		// Start a download of the given URL
		string url = baseURL + levelURLName+".unity3d";
		Debug.Log ("Downloading level from "+url);
		WWW www = WWW.LoadFromCacheOrDownload (url, version);

		// Wait for download to complete
		yield return www;

		// Check for errors
		if (www.error != null) {
			Debug.LogError(www.error);
			label.text = "CAN'T DOWNLOAD. EXIT GAME AND RETRY.";
			yield break;
		}

		// Load and retrieve the AssetBundle
		levelBundle = www.assetBundle;
		www.Dispose();
		label.text = "LOADING...";
	}
}
