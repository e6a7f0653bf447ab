/*
 * Shows the stored career score on this object's UILabel once, at Start.
 */
using UnityEngine;

[RequireComponent (typeof(UILabel))]
public class ScoreLabel : MonoBehaviour {
	private UILabel uiLabel;
	
	public void Start () {
    uiLabel = this.gameObject.GetComponent<UILabel>();
    uiLabel.text="CAREER SCORE:\\n" + ACPrefsManager.GetScore();
	}
}
