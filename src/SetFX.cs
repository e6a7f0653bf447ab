/*
 * Toggles the stored FXEnabled flag between 0 and 1.
 */
using UnityEngine;

public class SetFX : MonoBehaviour {

  public UILabel label;

  private string fxTag = "FXEnabled";

  public void OnEnable() {
    // A missing key counts as off. The label names the action a click would take, so it reads ON
    // while effects are off.
    if (PlayerPrefs.GetInt(fxTag, 0) == 0) {
        label.text = "TURN FX ON";
    } else {
        label.text = "TURN FX OFF";
    }
  }

  public void OnClick() {
    if (PlayerPrefs.GetInt(fxTag, 0) == 0) {
      PlayerPrefs.SetInt(fxTag, 1);
      label.text = "TURN FX OFF";
    } else {
      PlayerPrefs.SetInt(fxTag, 0);
      label.text = "TURN FX ON";
    }
  }
}
