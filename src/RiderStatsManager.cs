/*
 * Lets the player spend bonus bucks on four stats of the selected rider: stamina, stunts, offense
 * and defense, stored as stats 1 to 4. Each click spends one buck at once and records it in a
 * temporary buff and in tempPoints. Reset refunds tempPoints and clears the buffs, while Confirm
 * adds the buffs to the stored stats before resetting. Because OnEnable and OnDisable both reset,
 * leaving or reopening the screen refunds any uncommitted spending.
 */
using UnityEngine;

public class RiderStatsManager : MonoBehaviour {
  /// <summary>
  /// Base values set in the Inspector, added on top of the stored per-rider stats.
  /// </summary>
  public int stamina = 0;
  public int stunts = 0;
  public int offense = 0;
  public int defense = 0;

  private int staminaTempBuff = 0;
  private int stuntsTempBuff = 0;
  private int offenseTempBuff = 0;
  private int defenseTempBuff = 0;
  /// <summary>
  /// Bucks spent since the last reset or confirm, refunded by OnClickReset.
  /// </summary>
  private int tempPoints = 0;

  public UISlider staminaSlider;
  public UISlider stuntsSlider;
  public UISlider offenseSlider;
  public UISlider defenseSlider;

  public void OnEnable() {
    OnClickReset();
  }

  public void OnDisable() {
    OnClickReset();
  }

  /// <summary>
  /// Refunds the pending bucks before zeroing them, so the order of these two lines matters.
  /// </summary>
  public void OnClickReset() {
    ACPrefsManager.IncrementBonusBucks(tempPoints);
    staminaTempBuff = stuntsTempBuff = offenseTempBuff = defenseTempBuff = tempPoints = 0;
    UpdateSliders();
  }

  public void OnClickConfirm() {
    int rider = PlayerPrefs.GetInt("selectedRider");
    ACPrefsManager.SetRiderStat(rider, 1, ACPrefsManager.GetRiderStat(rider, 1) + staminaTempBuff);
    ACPrefsManager.SetRiderStat(rider, 2, ACPrefsManager.GetRiderStat(rider, 2) + stuntsTempBuff);
    ACPrefsManager.SetRiderStat(rider, 3, ACPrefsManager.GetRiderStat(rider, 3) + offenseTempBuff);
    ACPrefsManager.SetRiderStat(rider, 4, ACPrefsManager.GetRiderStat(rider, 4) + defenseTempBuff);
    // Zeroed before the reset so the now-committed bucks are not refunded.
    tempPoints = 0;
    OnClickReset();
  }

  public void OnClickStamina() {
    int rider = PlayerPrefs.GetInt("selectedRider");
    int riderstamina = ACPrefsManager.GetRiderStat(rider, 1);
    // Caps base plus stored plus pending at 10. Example: base 3, stored 5 and pending 1 gives 9,
    // so one more point is allowed and the total reaches 10.
    if (stamina+riderstamina+staminaTempBuff < 10) {
      int cost = 1;
      // Each point costs one buck; with no bucks left the click does nothing.
      if (cost <= ACPrefsManager.GetBonusBucks()) {
        tempPoints += cost;
        ACPrefsManager.DecrementBonusBucks(cost);
        staminaTempBuff += 1;
        UpdateSliders();
      }
    }
  }

  public void OnClickStunts() {
    int rider = PlayerPrefs.GetInt("selectedRider");
    int riderstunts = ACPrefsManager.GetRiderStat(rider, 2);
    if (stunts+riderstunts+stuntsTempBuff < 10) {
      int cost = 1;
      if (cost <= ACPrefsManager.GetBonusBucks()) {
        tempPoints += cost;
        ACPrefsManager.DecrementBonusBucks(cost);
        stuntsTempBuff += 1;
        UpdateSliders();
      }
    }
}

  public void OnClickOffense() {
    int rider = PlayerPrefs.GetInt("selectedRider");
    int rideroff = ACPrefsManager.GetRiderStat(rider, 3);
    if (offense+rideroff+offenseTempBuff < 10) {
      int cost = 1;
      if (cost <= ACPrefsManager.GetBonusBucks()) {
        tempPoints += cost;
        ACPrefsManager.DecrementBonusBucks(cost);
        offenseTempBuff += 1;
        UpdateSliders();
      }
    }
  }

  public void OnClickDefense() {
    int rider = PlayerPrefs.GetInt("selectedRider");
    int riderdef = ACPrefsManager.GetRiderStat(rider, 4);
    if (defense+riderdef+defenseTempBuff < 10) {
      int cost = 1;
      if (cost <= ACPrefsManager.GetBonusBucks()) {
        tempPoints += cost;
        ACPrefsManager.DecrementBonusBucks(cost);
        defenseTempBuff += 1;
        UpdateSliders();
      }
    }
  }

  /// <summary>
  /// Seeds each missing stored stat with 0 before reading it, then sets each slider to the total
  /// out of 10. Example: 3 + 1 + 5 = 9 gives 0.9.
  /// </summary>
  public void UpdateSliders() {
    int rider = PlayerPrefs.GetInt("selectedRider");
    if (!ACPrefsManager.HasRiderStat(rider, 1)) {
      ACPrefsManager.SetRiderStat(rider, 1, 0);
    }
    int riderstamina = ACPrefsManager.GetRiderStat(rider, 1);
    staminaSlider.sliderValue = (stamina+staminaTempBuff+riderstamina)/10f;
    if (!ACPrefsManager.HasRiderStat(rider, 2)) {
      ACPrefsManager.SetRiderStat(rider, 2, 0);
    }
    int riderstunts = ACPrefsManager.GetRiderStat(rider, 2);
    stuntsSlider.sliderValue = (stunts+stuntsTempBuff+riderstunts)/10f;
    if (!ACPrefsManager.HasRiderStat(rider, 3)) {
      ACPrefsManager.SetRiderStat(rider, 3, 0);
    }
    int rideroff = ACPrefsManager.GetRiderStat(rider, 3);
    offenseSlider.sliderValue = (offense+offenseTempBuff+rideroff)/10f;
    if (!ACPrefsManager.HasRiderStat(rider, 4)) {
      ACPrefsManager.SetRiderStat(rider, 4, 0);
    }
    int riderdef = ACPrefsManager.GetRiderStat(rider, 4);
    defenseSlider.sliderValue = (defense+defenseTempBuff+riderdef)/10f;
    // The values saved here include base and stored stats but leave out pending buffs.
    PlayerPrefs.SetInt("r_sta", stamina+riderstamina);
    PlayerPrefs.SetInt("r_stu", stunts+riderstunts);
    PlayerPrefs.SetInt("r_off", offense+rideroff);
    PlayerPrefs.SetInt("r_def", defense+riderdef);
  }

}
