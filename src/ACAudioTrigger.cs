using UnityEngine;

/// <summary>
/// Plays the AudioSource on its object when the player reaches it; with LoopUntilExit the sound
/// loops until the player leaves.
/// </summary>
public class ACAudioTrigger : MonoBehaviour {
	public bool IsTrigger = true;
	public bool LoopUntilExit = false;

	public void PlayAudio() {
		audio.loop = LoopUntilExit;
		audio.Play();
	}

	public void StopAudio() {
		audio.Stop();
	}
}
