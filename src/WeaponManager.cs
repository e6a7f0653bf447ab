/*
 * Shows one weapon for the selected rider from one of three sets. The rider number lists in the
 * Inspector decide which set applies, and the first list containing the rider wins. Start stores
 * this instance statically, and the static SelectWeapon relies on it, so Start must have run
 * first. The selected index is kept in PlayerPrefs so repeated clicks can cycle through the set.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponManager : MonoBehaviour {
  public GameObject weaponScreen;
  public GameObject pickWeaponButton;
  public GameObject[] streetbikeWeapons;
  public GameObject[] harleyWeapons;
  public GameObject[] copWeapons;
  
  public List<int> streetbikeNumbers;
  public List<int> harleyNumbers;
  public List<int> copNumbers;

  /// <summary>
  /// Set by Start, and read by the static SelectWeapon.
  /// </summary>
  static WeaponManager weaponManager;

  public void Start() {
    weaponManager = this;
  }

  public static void SelectWeapon(GameObject currentScreen) {
    int sel = PlayerPrefs.GetInt("selectedRider");
    bool cycleWeapons = true;

    // Arriving from another screen opens the weapon screen and resets the choice to 0 without
    // cycling; a click on the weapon screen itself advances the choice instead.
    if (currentScreen != weaponManager.weaponScreen) {
      weaponManager.weaponScreen.SetActive(true);
      currentScreen.SetActive(false);
      cycleWeapons = false;

      PlayerPrefs.SetInt("selectedWeapon", 0);
    }

    int selWeapon = PlayerPrefs.GetInt("selectedWeapon", 0);
    // Every weapon is hidden first, so a rider found in no list ends up showing none.
    weaponManager.DisableWeapons();
    GameObject weapon = null;

    if (weaponManager.streetbikeNumbers.Contains(sel)) {
      if (cycleWeapons) {
        // Wraps around the set. Example: with 3 weapons and index 2, (2 + 1) % 3 gives 0.
        selWeapon = (selWeapon + 1) % weaponManager.streetbikeWeapons.Length;
        PlayerPrefs.SetInt("selectedWeapon", selWeapon);
      }
      weapon = weaponManager.streetbikeWeapons[selWeapon];
    }
    else if (weaponManager.harleyNumbers.Contains(sel)) {
      if (cycleWeapons) {
        selWeapon = (selWeapon + 1) % weaponManager.harleyWeapons.Length;
        PlayerPrefs.SetInt("selectedWeapon", selWeapon);
      }
      weapon = weaponManager.harleyWeapons[selWeapon];
    }
    else if (weaponManager.copNumbers.Contains(sel)) {
      if (cycleWeapons) {
        selWeapon = (selWeapon + 1) % weaponManager.copWeapons.Length;
        PlayerPrefs.SetInt("selectedWeapon", selWeapon);
      }
      weapon = weaponManager.copWeapons[selWeapon];
    }

    if (weapon != null) {
      weapon.SetActive(true);
      Animation anim = weapon.GetComponent<Animation>();
      if (anim != null) {
        anim.Play ();
      }
    }
    // Turning the button off and on again re-runs the OnDisable and OnEnable handlers on its
    // components.
    weaponManager.pickWeaponButton.SetActive(false);
    weaponManager.pickWeaponButton.SetActive(true);

  }

  private void DisableWeapons() {
    foreach (GameObject weapon in streetbikeWeapons) {
      weapon.SetActive(false);
    }
    foreach (GameObject weapon in harleyWeapons) {
      weapon.SetActive(false);
    }
    foreach (GameObject weapon in copWeapons) {
      weapon.SetActive(false);
    }
  }



}
