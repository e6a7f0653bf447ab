/*
 * Asks LevelManager to step back from the stored level, 1 by default.
 */
using UnityEngine;

public class SelectPreviousLevel : MonoBehaviour {

  public GameObject currentScreen;

  public void OnClick() {
    int sel = PlayerPrefs.GetInt("selectedLevel", 1);
    LevelManager.SelectPreviousLevel(sel, currentScreen);
  }
}
