/*
 * Unlocks an item for bonus bucks with a two-click confirm. While the item is locked, it hides
 * related objects, turns off a light and marks another label as locked. Ownership is read once in
 * Start and set directly by Purchase on success, and FixedUpdate applies that state on every step.
 */
using UnityEngine;

public class OnClickBuyWithBucks : MonoBehaviour {
	
	public string purchaseKey;
	public int bonusBucksPrice;
	
	public GameObject gameObjectToHide;
	public UILabel otherLabel;
	public Light lightToDisable;
	public GameObject[] moreObjectsToHide;
	
	public bool unlockedInPaidVersion = false;
	
	private UILabel label;
	private string originalText;
	private bool confirm;
	private bool purchased;
	
	/// <summary>
	/// isHiding makes the hide and show passes run only when the state changes, not on every step.
	/// </summary>
	private bool canHide, isHiding;
	private string otherLabelText;
	
	public void Start() {
		label = gameObject.GetComponentInChildren<UILabel>();
		originalText = label.text;
		// In the paid version, the item counts as owned only when unlockedInPaidVersion is set.
		purchased = (Globals.isPaidVersion && unlockedInPaidVersion) || ACPrefsManager.GetItemPurchased(purchaseKey);
		
		if (gameObjectToHide != null) {
			canHide = true;
		}
		
		if (otherLabel != null) {
			otherLabelText = otherLabel.text;
		}
	}
	
	public void OnDisable() {
		confirm = false;
		if (lightToDisable != null) {
			// The light is switched back on when this is disabled, and FixedUpdate turns it off
			// again while the item is locked.
			lightToDisable.enabled = true;
		}
	}
	
	public bool IsPurchased() {
		return purchased;
	}
	
	public void Purchase() {
		if (!confirm) {
			confirm = true;
		} else {
			// With too few bucks nothing is spent and confirm stays armed, and the bucks menu's
			// OnClick is called instead.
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
		
		if (lightToDisable != null) {
			lightToDisable.enabled = IsPurchased();
		}
		
		if (!IsPurchased()) {
			if (confirm) {
				label.text = bonusBucksPrice + " BONUS $";
			} else {
				label.text = "UNLOCK";
			}
			
			if (canHide && !isHiding) {
				gameObjectToHide.SetActive(false);
				foreach (GameObject go in moreObjectsToHide) {
					go.SetActive(false);
				}
				isHiding = true;
			}
			
			if (otherLabel != null) {
				otherLabel.text = otherLabelText+"\nLOCKED";
			}
			
		} else {
			label.text = originalText;
			if (canHide && isHiding) {
				gameObjectToHide.SetActive(true);
				foreach (GameObject go in moreObjectsToHide) {
					go.SetActive(true);
				}
				isHiding = false;
			}
			
			if (otherLabel != null) {
				otherLabel.text = otherLabelText;
			}
		}
	}
}
