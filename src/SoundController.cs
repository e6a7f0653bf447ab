using UnityEngine;

/// <summary>
/// The player's sounds: muted on game over, and the engine switched to its tunnel variant inside
/// tunnels.
/// </summary>
public class SoundController : MonoBehaviour {
	public AudioSource engineAudio;
	public AudioClip engineClip;
	public AudioClip tunnelClip;

	public void Mute(bool mute) {
		foreach (AudioSource source in GetComponentsInChildren<AudioSource>()) {
			source.mute = mute;
		}
	}

	public void SetTunnelAudio(bool inTunnel) {
		engineAudio.clip = inTunnel ? tunnelClip : engineClip;
		engineAudio.Play();
	}
}
