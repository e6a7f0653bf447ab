/*
 * Starts a purchase of productString, then swaps screens by showing nextObject and hiding
 * currentObject, skipping whichever one is unset.
 */
using UnityEngine;

public class OnClickBuy : MonoBehaviour {
	
	public GameObject currentObject;
	public GameObject nextObject;
	
	public string productString;
	
	public void OnClick() {
		Globals.PurchaseProduct(productString);
		
		if (nextObject != null)
			nextObject.SetActive(true);
		if (currentObject != null)
			currentObject.SetActive(false);
	}
}
