/*
 * Passes the stored selected level, 1 by default, and this screen to LevelManager.
 */
using UnityEngine;

public class SelectLevel : MonoBehaviour {

  public GameObject currentScreen;

  public void OnClick() {
    int sel = PlayerPrefs.GetInt ("selectedLevel", 1);
    LevelManager.SelectLevel(sel, currentScreen);
  }
}
