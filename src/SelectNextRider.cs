/*
 * Asks RiderManager to move forward from the stored rider, 1 by default.
 */
using UnityEngine;

public class SelectNextRider : MonoBehaviour {

  public GameObject currentScreen;

  public void OnClick() {
    int sel = PlayerPrefs.GetInt("selectedRider", 1);
    RiderManager.SelectNextRider(sel, currentScreen);
  }
}
