/*
 * Switches between per-level screens and stores the chosen level in PlayerPrefs, wrapping around
 * at either end. The static methods reach the scene instance through levelManager, so they work
 * only after Start has run.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	
	private static LevelManager levelManager;
	
	public GameObject[] levelScreens;
	public int totalLevels;
	
	public void Start() {
		levelManager = this;
	}
	
	public static void SelectLevel(int selectedLevel, GameObject currentScreen) {
		PlayerPrefs.SetInt("selectedLevel", selectedLevel);
				
		// Levels are 1-based, so level 1 maps to levelScreens[0].
		GameObject nextScreen = levelManager.levelScreens[selectedLevel-1];
		if (currentScreen != nextScreen) {
			nextScreen.SetActive(true);
			currentScreen.SetActive(false);
		}
	}
	
	public static void SelectNextLevel(int selectedLevel, GameObject currentScreen) {
		
		selectedLevel ++;
		// Wraps forward, so with totalLevels 8, stepping on from level 8 selects level 1.
		if (selectedLevel > levelManager.totalLevels) {
			selectedLevel = 1;
		}
		
		SelectLevel(selectedLevel, currentScreen);
	}
	
	public static void SelectPreviousLevel(int selectedLevel, GameObject currentScreen) {
		
		selectedLevel --;
		if (selectedLevel < 1) {
			selectedLevel = levelManager.totalLevels;
		}
		
		SelectLevel(selectedLevel, currentScreen);
	}
	
}
