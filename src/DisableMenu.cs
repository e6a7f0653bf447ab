/*
 * Deactivates the assigned object when this one is clicked.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Disable Menu")]
public class DisableMenu : MonoBehaviour {
	
	public GameObject currentObject;
	
	public void OnClick() {
		currentObject.SetActive(false);
	}
}
