/*
 * Raycasts from the UICamera to find what the held mouse and each touch are over, and lets every
 * button ask whether it is pressed or was clicked. UpdateRaycast fills static state shared by all
 * instances, so it must run each frame before buttons query it. A touch counts as a click only
 * when it ends over the same object it was last held over, while a mouse release counts as a click
 * on whatever it is over.
 */
using UnityEngine;
using System.Collections.Generic;

public class ACInputButton : MonoBehaviour {
	public void OnEnable() {
		isEnabled = true;
	}

	public void OnDisable() {
		isEnabled = false;
	}

	/// <summary>
	/// Drops all cached hits and the camera, so the next UpdateRaycast looks up the UICamera again.
	/// </summary>
	public static void Clear() {
		lastFoundTransform = null;
		lastFoundTransforms.Clear();
		clickedTransforms.Clear();
		uiCamera = null;
	}
	
	/// <summary>
	/// Maps each touch fingerId to the transform it was last held over. An entry lasts across
	/// frames until the finger lifts or moves off every collider.
	/// </summary>
	private static Dictionary<int, Transform> lastFoundTransforms = new Dictionary<int, Transform>();
	private static List<Transform> clickedTransforms = new List<Transform>();
	public static void UpdateRaycast() {
		if (uiCamera == null) {
			uiCamera = (GameObject.FindObjectOfType(typeof(UICamera)) as UICamera).GetComponent<Camera>();
		}

		clickedTransforms.Clear();
		lastFoundTransform = null;

		if (Input.GetMouseButton(0)) {
			Vector3 mousePos = Input.mousePosition;

			RaycastHit hit;
			Physics.Raycast(uiCamera.ScreenPointToRay(mousePos), out hit, uiCamera.farClipPlane, uiCamera.cullingMask);

			lastFoundTransform = hit.transform;
		}

		if (Input.GetMouseButtonUp(0)) {
			Vector3 mousePos = Input.mousePosition;

			RaycastHit hit;
			Physics.Raycast(uiCamera.ScreenPointToRay(mousePos), out hit, uiCamera.farClipPlane, uiCamera.cullingMask);

			if (hit.transform != null) {
				clickedTransforms.Add(hit.transform);
			}
		}

		// The keys are copied first because removing from a Dictionary while enumerating its Keys
		// throws. Entries whose objects have gone inactive are dropped.
		foreach (int key in new List<int>(lastFoundTransforms.Keys)) {
			if (!lastFoundTransforms[key].gameObject.activeInHierarchy) {
				lastFoundTransforms.Remove(key);
			}
		}


		foreach (Touch t in Input.touches) {
			RaycastHit hit;
			Physics.Raycast(uiCamera.ScreenPointToRay(t.position), out hit, uiCamera.farClipPlane, uiCamera.cullingMask);

			if (hit.transform != null) {
				if (lastFoundTransforms.ContainsKey(t.fingerId)) {
					if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Moved) {
						lastFoundTransforms.Remove(t.fingerId);
						lastFoundTransforms.Add(t.fingerId, hit.transform);
					} else {
						if (lastFoundTransforms[t.fingerId] == hit.transform) {
							clickedTransforms.Add(hit.transform);
						}

						lastFoundTransforms.Remove(t.fingerId);
					}
				} else {
					if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Moved) {
						lastFoundTransforms.Add(t.fingerId, hit.transform);
					}
				}
			} else {
				if (lastFoundTransforms.ContainsKey(t.fingerId)) {
					lastFoundTransforms.Remove(t.fingerId);
				}
			}
		}
	}
	private static Transform lastFoundTransform;
	private static Camera uiCamera;

	public bool IsEnabled() {
		return isEnabled;
	}

	public bool BeingPressed() {
		if (!isEnabled) return false;

		if (((lastFoundTransform != null) && (lastFoundTransform == this.transform)) || lastFoundTransforms.ContainsValue(this.transform)) {
			return true;
		} else {
			return false;
		}
	}

	public bool WasClicked() {
		return clickedTransforms.Contains(this.transform);
	}

	public void OnClick() {
		isClicked = true;
	}

	public bool IsClicked() {
		// Reading the flag clears it, so each OnClick is reported once.
		bool temp = isClicked;
		isClicked = false;

		return temp;
	}

	private bool isClicked;
	private bool isEnabled;
}
