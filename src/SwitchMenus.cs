/*
 * A click either buys an unpurchased child item and stops there, or activates nextObject,
 * deactivates currentObject, and shows ads unless ads were removed.
 */
using UnityEngine;

public class SwitchMenus : MonoBehaviour {

  public GameObject currentObject;
  public GameObject nextObject;

  public void OnClick() {
    OnClickBuyWithBucks buy = this.gameObject.GetComponentInChildren<OnClickBuyWithBucks>();
    if (buy != null && !(buy.IsPurchased())) {
      buy.Purchase();
      return;
    }
    nextObject.SetActive(true);
    currentObject.SetActive(false);

    if (!ACPrefsManager.GetRemoveAds()) {
      Globals.showAds();
    }
  }

}
