/*
 * Empty component that adds no behavior to its GameObject.
 */
using UnityEngine;

public class playerCheckpoints : MonoBehaviour {
    
    
}
