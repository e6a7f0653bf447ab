/*
 * Starts a purchase of the configured productString when clicked.
 */
using UnityEngine;

public class OnClickBuySimple : MonoBehaviour
{	
	public string productString;
	
	public void OnClick() {
		Globals.PurchaseProduct(productString);
	}
}
