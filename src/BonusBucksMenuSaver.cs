using UnityEngine;

public class BonusBucksMenuSaver : MonoBehaviour {
	
	public GameObject cameraObject;
	public GameObject bikesFighting = null;
	private GameObject lastScreen;
	private bool areBikesFighting;
	
	/// <summary>
	/// Remembers the last active camera child whose name lacks "Global", hides it, and brings it
	/// back on disable.
	/// </summary>
	public void OnEnable () {
		// Loop through cameraObject's children
		foreach (Transform child in cameraObject.transform){
			if (child.gameObject.activeInHierarchy && !child.name.Contains("Global")){
				lastScreen = child.gameObject;
			}
		}
		
		// Disable the last screen
		if (lastScreen != null) {
			lastScreen.SetActive(false);
		}
		
		// Disable the bikes fighting
		if (bikesFighting != null) {	
			// Keeps the earlier active state so OnDisable restores it and does not force it on.
			areBikesFighting = bikesFighting.activeInHierarchy;
			bikesFighting.SetActive(false);	
		}
	}
	
	public void OnDisable () {
		// Enable the last screen
		if (lastScreen != null)
			lastScreen.SetActive(true);
		
		// Enable the bikes fighting
		if (bikesFighting != null) {
			bikesFighting.SetActive(areBikesFighting);
		}
	}
}
