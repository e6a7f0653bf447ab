/*
 * Switches between per-rider screens, storing the chosen rider in PlayerPrefs and wrapping around
 * at either end. In debug mode, Start first wipes saved progress: the score, the bonus bucks (set
 * to 500), the initial bucks flags, rider stats, bike stats, ad removal, the listed item unlocks
 * and level scores 1 to 8. The static methods use the instance captured in Start, so they work
 * only after it has run.
 */
using UnityEngine;

public class RiderManager : MonoBehaviour {
	
	private static RiderManager riderManager;
	
	public GameObject[] riderScreens;
	public int totalRiders;
	
	public void Start() {
		
		if (ACPrefsManager.IsDebugMode()) {
			ACPrefsManager.SetScore(0);
			ACPrefsManager.SetBonusBucks(500);
			ACPrefsManager.SetInitialRiderBucksAdded(false);
			ACPrefsManager.SetInitialBikeBucksAdded(false);
			// Riders are 1-based, and each one gets four rider stats and five stats on bike 1
			// cleared.
			for (int i = 1; i <= totalRiders; i ++) {
				ACPrefsManager.SetRiderStat(i,1,0);
				ACPrefsManager.SetRiderStat(i,2,0);
				ACPrefsManager.SetRiderStat(i,3,0);
				ACPrefsManager.SetRiderStat(i,4,0);
				ACPrefsManager.SetBikeStat(i,1,1,0);
				ACPrefsManager.SetBikeStat(i,1,2,0);
				ACPrefsManager.SetBikeStat(i,1,3,0);
				ACPrefsManager.SetBikeStat(i,1,4,0);
				ACPrefsManager.SetBikeStat(i,1,5,0);
			}
			ACPrefsManager.SetRemoveAds(false);
			ACPrefsManager.SetItemPurchased("r6", false);
			ACPrefsManager.SetItemPurchased("l2", false);
			ACPrefsManager.SetItemPurchased("l3", false);
			ACPrefsManager.SetItemPurchased("l4", false);
			ACPrefsManager.SetItemPurchased("l5", false);
			ACPrefsManager.SetItemPurchased("l6", false);
			ACPrefsManager.SetItemPurchased("l7", false);
			ACPrefsManager.SetItemPurchased("l8", false);
			ACPrefsManager.SetScore(1,0);
			ACPrefsManager.SetScore(2,0);
			ACPrefsManager.SetScore(3,0);
			ACPrefsManager.SetScore(4,0);
			ACPrefsManager.SetScore(5,0);
			ACPrefsManager.SetScore(6,0);
			ACPrefsManager.SetScore(7,0);
			ACPrefsManager.SetScore(8,0);
		}
		
		riderManager = this;
	}
	
	public static void SelectRider(int selectedRider, GameObject currentScreen) {
		PlayerPrefs.SetInt("selectedRider", selectedRider);
		
		// Rider 1 uses riderScreens[0], and the swap is skipped when the target screen is already
		// showing, so the current screen isn't hidden.
		GameObject nextScreen = riderManager.riderScreens[selectedRider-1];
		if (currentScreen != nextScreen) {
			nextScreen.SetActive(true);
			currentScreen.SetActive(false);
		}
	}
	
	public static void SelectNextRider(int selectedRider, GameObject currentScreen) {
		
		selectedRider ++;
		if (selectedRider > riderManager.totalRiders) {
			selectedRider = 1;
		}
		
		SelectRider(selectedRider, currentScreen);
	}
	
	public static void SelectPreviousRider(int selectedRider, GameObject currentScreen) {
		
		selectedRider --;
		// Wraps backward, so with totalRiders 6, stepping back from rider 1 selects rider 6.
		if (selectedRider < 1) {
			selectedRider = riderManager.totalRiders;
		}
		
		SelectRider(selectedRider, currentScreen);
	}
}
