/*
 * Shrinks the object's x and y scale by clickedSizePercent while it is pressed, and restores the
 * scale captured at enable when it is released.
 */
using UnityEngine;

public class ButtonResizer : MonoBehaviour
{
	private Vector3 normalSize;
	private Vector3 changedSize;
	public float clickedSizePercent = 0.98f;
	
	/// <summary>
	/// Sizes are captured again on every enable, so a scale set while disabled becomes the new
	/// normal size.
	/// </summary>
	public void OnEnable() {
		normalSize = gameObject.transform.localScale;
		changedSize = new Vector3(normalSize.x * clickedSizePercent, normalSize.y * clickedSizePercent, normalSize.z);
	}
	
	public void OnPress(bool pressed) {
		if (pressed) {
			gameObject.transform.localScale = changedSize;
		} else {
			gameObject.transform.localScale = normalSize;
		}
	}
	
}
