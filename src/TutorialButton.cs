/*
 * Shows its tutorial, passing false when enabled and true when clicked, with the text asset's
 * contents.
 */
using UnityEngine;

public class TutorialButton : MonoBehaviour {

  public string Key;

  public string Header;

  public TextAsset Content;

  public void OnEnable() {
    Globals.ShowTutorial(Key, Header, Content.text, false);
  }

  public void OnClick() {
    Globals.ShowTutorial(Key, Header, Content.text, true);
  }

}
