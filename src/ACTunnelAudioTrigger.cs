using UnityEngine;

/// <summary>
/// Inside it the player's engine sounds like a tunnel.
/// </summary>
public class ACTunnelAudioTrigger : MonoBehaviour {
	public bool IsTrigger = true;
}
