/*
 * On click, finds the object tagged level control and has its pauseMenu show the tutorial.
 */
using UnityEngine;

public class HelpButton : MonoBehaviour {
	public void OnClick() {
		GameObject levelControl = GameObject.FindWithTag("level control");
		
		if (levelControl) {
			pauseMenu pauseScript = levelControl.GetComponent<pauseMenu>();
			pauseScript.ShowTutorial(true);
		}
	}
}
