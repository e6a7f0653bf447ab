/*
 * Switches from the current screen to the bike screen for the selected rider. Start must have run
 * first to set the static instance.
 */
using UnityEngine;

public class BikeManager : MonoBehaviour {
	private static BikeManager bikeManager;
	public GameObject[] bikeScreens;
	
	public void Start() {
		bikeManager = this;
	}
	
	public static void SelectBike(GameObject currentScreen) {
		int selectedRider = PlayerPrefs.GetInt("selectedRider");
		
		GameObject nextScreen = currentScreen;
		
		foreach (GameObject bikeScreen in bikeManager.bikeScreens) {
			// The surrounding spaces stop rider 2 from matching a name that contains 12.
			if (bikeScreen.name.Contains(" " + selectedRider + " ")) {
				nextScreen = bikeScreen;
				break;
			}
		}
		
		if (currentScreen != nextScreen) {
			nextScreen.SetActive(true);
			currentScreen.SetActive(false);
		}
	}
}
