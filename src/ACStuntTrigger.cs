using UnityEngine;

/// <summary>
/// Marker component with no members; a computer rider entering it does a stunt.
/// </summary>
public class ACStuntTrigger : MonoBehaviour {
}
