/*
 * Gates entry to the selected level behind a one-time bonus bucks unlock for the selected weapon.
 * Purchase takes two clicks: the first arms confirm, and the second spends the price or opens the
 * bucks menu if the balance is short. Once the weapon is owned, a click selects the stored level
 * through LevelManager, and FixedUpdate keeps the button text in step with the state.
 */
using UnityEngine;

public class OnClickBuyWeapon : MonoBehaviour
{
	
	UILabel label;
	string purchaseKey = "21654437";
	string originalText;
	bool confirm, purchased;
	int bonusBucksPrice = 20;
	public GameObject currentScreen;
	public GameObject hideObjectOnPurchased;
	
	public void Start(){
		label = gameObject.GetComponentInChildren<UILabel>();
		originalText = label.text;
	}
	
	public void OnClick(){
		if (!IsPurchased()){
			Purchase();
		} else {
			int selectedLevel = PlayerPrefs.GetInt("selectedLevel",1);
			LevelManager.SelectLevel(selectedLevel,currentScreen);
		}
	}
	
	public void OnEnable(){
		confirm = false;
		// The weapon counts as owned in the paid version, when weapon 0 is selected, or after an
		// earlier unlock, and this is checked again on each enable.
		purchased = Globals.isPaidVersion || PlayerPrefs.GetInt("selectedWeapon",0) == 0 || ACPrefsManager.GetItemPurchased(purchaseKey);
		if (hideObjectOnPurchased != null) {
			hideObjectOnPurchased.SetActive(!purchased);
		}
	}
	
	public void OnDisable(){
		confirm = false;
	}
	
	public bool IsPurchased() {
		return purchased;
	}
	
	public void Purchase() {
		if (!confirm) {
			confirm = true;
		} else {
			if (ACPrefsManager.GetBonusBucks() >= bonusBucksPrice) {
				ACPrefsManager.SetItemPurchased(purchaseKey,true);
				ACPrefsManager.DecrementBonusBucks(bonusBucksPrice);
				purchased = true;
			} else {
				(FindObjectOfType(typeof(SwitchBuckMenus)) as SwitchBuckMenus).OnClick();
			}
		}
	}

	public void FixedUpdate(){
		if (!IsPurchased()) {
			if (confirm) {
				label.text = bonusBucksPrice + " BONUS $";
			} else {
				label.text = "UNLOCK";
			}
		} else {
			label.text = originalText;
		}
	}

}
