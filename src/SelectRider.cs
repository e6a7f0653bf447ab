/*
 * Selects the stored rider, 1 by default, through RiderManager.
 */
using UnityEngine;

public class SelectRider : MonoBehaviour {

  public GameObject currentScreen;

  public void OnClick() {
    int sel = PlayerPrefs.GetInt("selectedRider", 1);
    // Grants 5 bonus bucks only the first time, guarded by a stored flag.
    if (!ACPrefsManager.GetInitialRiderBucksAdded()) {
      // give 5 bb to begin with
      ACPrefsManager.IncrementBonusBucks(5);
      ACPrefsManager.SetInitialRiderBucksAdded(true);
    }
    RiderManager.SelectRider(sel, currentScreen);
  }
}
