/*
 * On click, a child purchase component that is not yet bought is purchased and nothing else
 * happens. Otherwise the player gets a one-time grant of 5 bucks, pending rider stats are
 * confirmed, and bike selection opens.
 */
using UnityEngine;

public class SelectBike : MonoBehaviour {

  public GameObject currentScreen;
  public RiderStatsManager riderStatsManager;

  public void OnClick() {
    OnClickBuyWithBucks buy = this.gameObject.GetComponentInChildren<OnClickBuyWithBucks>();
    if (buy != null && !(buy.IsPurchased())) {
      buy.Purchase();
      return;
    }

    // A stored flag makes this grant happen only once.
    if (!ACPrefsManager.GetInitialBikeBucksAdded()) {
      // give 5 bb to begin with
      ACPrefsManager.IncrementBonusBucks(5);
      ACPrefsManager.SetInitialBikeBucksAdded(true);
    }

    if (riderStatsManager) {
      riderStatsManager.OnClickConfirm();
    }
    
    BikeManager.SelectBike(currentScreen);
  }
}
