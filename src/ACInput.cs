using UnityEngine;

/// <summary>
/// The race controls: steering from the device tilt and the overlay's buttons, read through one
/// ACInputButton raycast a frame.
/// </summary>
public class ACInput : MonoBehaviour
{
	public ACInputButton attackButton;
	public ACInputButton stuntButton;
	public ACInputButton brakeButton;
	public ACInputButton nitroButton;
	public ACInputButton pauseButton;

	private int lastFrame = -1;
	private bool stuntHeld, stuntDown, stuntUp;
	private bool attackHeld, attackDown;
	private bool anyHeld, anyDown;

	public void Update() {
		Poll();
	}

	/// <summary>
	/// Runs the shared raycast once a frame, whichever script asks first, and keeps the edges.
	/// </summary>
	private void Poll() {
		if (lastFrame == Time.frameCount) {
			return;
		}
		lastFrame = Time.frameCount;
		ACInputButton.UpdateRaycast();

		bool stunt = stuntButton.BeingPressed();
		stuntDown = stunt && !stuntHeld;
		stuntUp = !stunt && stuntHeld;
		stuntHeld = stunt;

		bool attack = attackButton.BeingPressed();
		attackDown = attack && !attackHeld;
		attackHeld = attack;

		bool any = stunt || attack || brakeButton.BeingPressed() || nitroButton.BeingPressed();
		anyDown = any && !anyHeld;
		anyHeld = any;
	}

	public float GetHorizontal() {
		return Mathf.Clamp(Input.acceleration.x, -1f, 1f);
	}

	/// <summary>
	/// Full gas unless brake is held.
	/// </summary>
	public float GetVertical() {
		Poll();
		return brakeButton.BeingPressed() ? -1f : 1f;
	}

	public bool GetTrickDown() {
		Poll();
		return stuntDown;
	}

	public bool GetTrickUp() {
		Poll();
		return stuntUp;
	}

	public bool GetAttack() {
		Poll();
		return attackDown;
	}

	public bool GetNitro() {
		Poll();
		return nitroButton.BeingPressed();
	}

	public bool GetPause() {
		Poll();
		return pauseButton.WasClicked() || pauseButton.IsClicked();
	}

	public bool GetRecover() {
		Poll();
		return anyDown;
	}

	public void EnableNitroTex(bool enable) {
		nitroButton.gameObject.SetActive(enable);
	}
}
