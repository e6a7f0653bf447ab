/*
 * Shows health as a slider fraction. The float cast makes 30 of 120 give 0.25 instead of 0.
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class HealthBarSlider : MonoBehaviour {
	private UISlider healthUISlider;

	public void Start() {
		healthUISlider = gameObject.GetComponent<UISlider>();
	}

	public void SetHealth(int health, int maxHealth) {
		healthUISlider.sliderValue = ((float)health) / maxHealth;
	}
}
