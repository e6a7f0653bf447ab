/*
 * On each enable, shows the stored best score for the selected level, which defaults to level 1.
 */
using UnityEngine;

[RequireComponent (typeof (UILabel))]
public class LevelScoreLabel : MonoBehaviour
{
	public void OnEnable(){
		int selectedLevel = PlayerPrefs.GetInt("selectedLevel",1);
		UILabel uiLabel = gameObject.GetComponent<UILabel>();
		uiLabel.text = "BEST SCORE:\\n" + ACPrefsManager.GetScore(selectedLevel);
	}
}
