/*
 * Fills a bonus bar from points and shows an overlay effect once at each quarter, turning on bonus
 * vision when the bar is full. While full, the bar pulses blue. ResetPoints empties the bar and
 * re-arms all four effects.
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class BonusBarSlider : MonoBehaviour {
	public GameObject bonus1Effect;
	public GameObject bonus2Effect;
	public GameObject bonus3Effect;
	public GameObject bonus4Effect;

	private GameOverlayObject gameOverlayObject;
	private UISlider bonusUISlider;
	private UISlicedSprite foreground;

	public void Start() {
		gameOverlayObject = GameObject.FindObjectOfType(typeof(GameOverlayObject)) as GameOverlayObject;

		bonusUISlider = gameObject.GetComponent<UISlider>();
		foreground = bonusUISlider.foreground.GetComponent<UISlicedSprite>();
	}

	// returns true if max bonus has been given
	public bool AddPoints(int points) {
		// Once the bar is full, further points are ignored until ResetPoints.
		if (bonusUISlider.sliderValue == 1f) return false;

		// 200 points fill the bar. For example, 50 points add 0.25, and the value is clamped at 1.
		bonusUISlider.sliderValue = Mathf.Clamp01(bonusUISlider.sliderValue + points / 200f);

		if (bonusUISlider.sliderValue >= 0.25f && !bonus1EffectShown) {
			gameOverlayObject.ShowEffect(bonus1Effect);
			bonus1EffectShown = true;
		}

		if (bonusUISlider.sliderValue >= 0.5f && !bonus2EffectShown) {
			gameOverlayObject.ShowEffect(bonus2Effect);
			bonus2EffectShown = true;
		}

		if (bonusUISlider.sliderValue >= 0.75f && !bonus3EffectShown) {
			gameOverlayObject.ShowEffect(bonus3Effect);
			bonus3EffectShown = true;
		}

		// An exact 1 can be reached because the clamp returns 1 for any overflow.
		if (bonusUISlider.sliderValue == 1f && !bonus4EffectShown) {
			gameOverlayObject.ShowEffect(bonus4Effect);
			gameOverlayObject.ShowBonusVision();
			bonus4EffectShown = true;
		}

		return bonusUISlider.sliderValue == 1f;
	}

	/// <summary>
	/// Hides bonus vision before clearing the flags, so the next fill can show every effect again.
	/// </summary>
	public void ResetPoints() {
		gameOverlayObject.HideBonusVision();

		bonusUISlider.sliderValue = 0f;

		bonus1EffectShown = false;
		bonus2EffectShown = false;
		bonus3EffectShown = false;
		bonus4EffectShown = false;
	}

	private bool bonus1EffectShown;
	private bool bonus2EffectShown;
	private bool bonus3EffectShown;
	private bool bonus4EffectShown;
	private float colorLevel = 1f;
	/// <summary>
	/// Brightness swings between 0.5 and 1 at 0.4 per second, so one sweep takes 1.25 seconds.
	/// </summary>
	private float colorDirection = -0.4f;

	public void FixedUpdate() {
		if (bonusUISlider.sliderValue == 1f) {
			colorLevel += colorDirection * Time.deltaTime;

			if (colorLevel < 0.5f) {
				colorLevel = 0.5f;
				colorDirection = -colorDirection;
			} else if (colorLevel > 1f) {
				colorLevel = 1f;
				colorDirection = -colorDirection;
			}

			foreground.color = new Color(0f, 0f, colorLevel);
		} else {
			foreground.color = Color.blue;
		}
	}
}
