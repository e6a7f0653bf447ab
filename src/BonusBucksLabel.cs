/*
 * Keeps the attached UILabel showing the current bonus bucks balance, rewritten every physics
 * step.
 */
using UnityEngine;

[RequireComponent (typeof (UILabel))]
public class BonusBucksLabel : MonoBehaviour
{
	private UILabel uiLabel;
	
	public void Start(){
		uiLabel = gameObject.GetComponent<UILabel>();
	}
	
	public void FixedUpdate(){
		uiLabel.text = "" + ACPrefsManager.GetBonusBucks();
	}
}
