/*
 * Commits pending bike stats when a BikeStatsManager is assigned, then hands this screen to
 * WeaponManager.
 */
using UnityEngine;

public class SelectWeapon : MonoBehaviour {

  public GameObject currentScreen;
  public BikeStatsManager bikeStatsManager;

  public void OnClick() {
    if (bikeStatsManager) {
      bikeStatsManager.OnClickConfirm();
    }
    WeaponManager.SelectWeapon(currentScreen);
  }
}
