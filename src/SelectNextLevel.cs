/*
 * Asks LevelManager to move forward from the stored level, 1 by default.
 */
using UnityEngine;

public class SelectNextLevel : MonoBehaviour {

  public GameObject currentScreen;

  public void OnClick() {
    int sel = PlayerPrefs.GetInt("selectedLevel", 1);
    LevelManager.SelectNextLevel(sel, currentScreen);
  }
}
