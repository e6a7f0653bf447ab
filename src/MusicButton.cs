/*
 * A component whose OnClick handler is empty, so clicks do nothing.
 */
using UnityEngine;

public class MusicButton : MonoBehaviour {
	public void OnClick() {
	}
}
