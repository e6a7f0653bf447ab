/*
 * On enable, calls ShowAds 0.1 seconds later, which shows ads only if no banner is already
 * showing.
 */
using UnityEngine;

public class ShowAdsOnEnable : MonoBehaviour {

  public void OnEnable() {
    Invoke("ShowAds", 0.1f);
  }

  public void ShowAds() {
    if (!Globals.isShowingBannerAd) {
      Globals.showAds();
    }
  }
}
