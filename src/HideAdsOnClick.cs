/*
 * Hides ads by calling Globals.hideAds when this object is clicked.
 */
using UnityEngine;

public class HideAdsOnClick : MonoBehaviour {
	public void OnClick(){
		Globals.hideAds();
	}
}
