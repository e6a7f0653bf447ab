/*
 * Runs the in-game overlay: it spawns one-shot and persistent particle effects from prefabs,
 * switches between the pause buttons and the input controls, and holds the score and timer labels.
 * All effect spawning depends on the FXEnabled PlayerPrefs flag, which defaults to off. When the
 * flag is off, Start also turns off shadows on every light. Persistent visions and the nitro flame
 * are remembered so that their Hide methods can stop them later.
 */
using UnityEngine;

public class GameOverlayObject : MonoBehaviour {
	public GameObject overlayBG;
	public PauseButtonsObject pauseButtons;
	public GameObject inputs;
	public GameObject checkpointEffect;
	public GameObject finalCheckpointEffect;
	public GameObject heartEffect;
	public GameObject nitroEffect;
	public GameObject invincibilityEffect;
	public GameObject extraLifeEffect;
	public GameObject respawnEffect;
	public GameObject invincibilityVision;
	public GameObject nitroVision;
	public GameObject bonusVision;
	public GameObject bloodSpatterEffect;
	public GameObject smokeEffect;
	public GameObject soulEscapeEffect;
	public GameObject bloodPoolEffect;
	public GameObject nitroFlameEffect;
	public UILabel scoreLabel;
	public UILabel timerLabel;
	public UILabel positionLabel;
	public UILabel bonusLabel;

	private GameObject invincibilityVisionCopy;
	private GameObject nitroVisionCopy;
	private GameObject nitroFlameCopy;
	private GameObject bonusVisionCopy;
	private UIAnchor[] anchors;
	private bool isPaused;

	public void Start() {
		// Anchors are gathered only here. SetPauseMode toggles them, so it needs Start to have run
		// first.
		anchors = inputs.GetComponentsInChildren<UIAnchor>();

		if (PlayerPrefs.GetInt(fxTag, 0) == 0) {
			Object[] lights = GameObject.FindObjectsOfType(typeof(Light));

			foreach (Object light in lights) {
				(light as Light).shadows = LightShadows.None;
			}
		}
	}

	public void SetPauseMode(bool isPaused) {
		pauseButtons.gameObject.SetActive(isPaused);

		foreach (UIAnchor anchor in anchors) {
			anchor.gameObject.SetActive(!isPaused);
		}

		this.isPaused = isPaused;
	}

	public bool IsPaused() {
		return isPaused;
	}

	/// <summary>
	/// Returns the spawned copy, or null when effects are off or the prefab is null. The copy is
	/// parented to this overlay, and the prefab's own position is used as an offset from the
	/// overlay.
	/// </summary>
	public GameObject ShowEffect(GameObject effect) {
		if (PlayerPrefs.GetInt(fxTag, 0) == 0) return null;

		if (effect != null) {
			GameObject tempEffect = Instantiate(effect) as GameObject;

			tempEffect.transform.parent = gameObject.transform;
			tempEffect.transform.position = gameObject.transform.position + effect.transform.position;
			// The prefab's world rotation becomes the copy's rotation relative to its new parent.
			tempEffect.transform.localRotation = effect.transform.rotation;

			return tempEffect;
		}

		return null;
	}

	/// <summary>
	/// Works like the overload above, but parents the copy to target and adds offset to its
	/// position.
	/// </summary>
	public GameObject ShowEffect(GameObject effect, GameObject target, Vector3 offset) {
		if (PlayerPrefs.GetInt(fxTag, 0) == 0) return null;

		if (effect != null) {
			GameObject tempEffect = Instantiate(effect) as GameObject;

			tempEffect.transform.parent = target.transform;
			tempEffect.transform.position = target.transform.position + effect.transform.position + offset;
			tempEffect.transform.localRotation = effect.transform.rotation;

			return tempEffect;
		}

		return null;
	}

	/// <summary>
	/// Stops the effect without destroying it. Looping is switched off and each system is stopped,
	/// so live particles can fade out. fullHalt also hides the renderers at once.
	/// </summary>
	private void HideEffect(GameObject effect, bool fullHalt = false) {
		if (PlayerPrefs.GetInt(fxTag, 0) == 0) return;

		if (effect != null) {
			ParticleSystem[] particleObjects = effect.GetComponentsInChildren<ParticleSystem>();

			foreach(ParticleSystem particleObject in particleObjects) {
				particleObject.loop = false;
				particleObject.Stop();

				if (fullHalt) {
					particleObject.renderer.enabled = false;
				}
			}

			effect = null;
		}
	}

	public void ShowCheckpointEffect() {
		ShowEffect(checkpointEffect);
	}

	public void ShowFinalCheckpointEffect() {
		ShowEffect(finalCheckpointEffect);
	}

	public void ShowHeartEffect() {
		ShowEffect(heartEffect);
	}

	public void ShowNitroEffect() {
		ShowEffect(nitroEffect);
	}

	public void ShowInvincibilityEffect() {
		ShowEffect(invincibilityEffect);
	}

	public void ShowExtraLifeEffect() {
		ShowEffect(extraLifeEffect);
	}

	public void ShowRespawnEffect() {
		ShowEffect(respawnEffect);
	}

	public void ShowInvincibilityVision() {
		// Keeping the copy lets HideInvincibilityVision stop it later. A second Show replaces the
		// stored reference.
		invincibilityVisionCopy = ShowEffect(invincibilityVision);
	}

	public void ShowNitroVision() {
		nitroVisionCopy = ShowEffect(nitroVision);
	}

	public void HideInvincibilityVision() {
		HideEffect(invincibilityVisionCopy, true);
	}

	public void HideNitroVision() {
		HideEffect(nitroVisionCopy);
	}

	public void ShowBonusVision() {
		bonusVisionCopy = ShowEffect(bonusVision);
	}

	public void HideBonusVision() {
		HideEffect(bonusVisionCopy);
	}

	public void ShowBloodSpatter(GameObject target) {
		ShowEffect(bloodSpatterEffect, target, Vector3.zero);
	}

	public void ShowSoulEscape(GameObject target) {
		ShowEffect(soulEscapeEffect, target, Vector3.zero);
	}

	public void ShowBloodPool(GameObject target) {
		ShowEffect(bloodPoolEffect, target, Vector3.zero);
	}

	public void ShowNitroFlame(GameObject target, Vector3 offset) {
		nitroFlameCopy = ShowEffect(nitroFlameEffect, target, offset);
	}

	public void HideNitroFlame() {
		HideEffect(nitroFlameCopy, true);
	}

	/// <summary>
	/// This is the PlayerPrefs key. A stored 0, or no value at all, means effects are off.
	/// </summary>
	private string fxTag = "FXEnabled";
}
