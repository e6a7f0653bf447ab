/*
 * Calls the method named by function on target through Unity's Invoke, with no delay.
 */
using UnityEngine;

public class RiderStatClick : MonoBehaviour {

	public RiderStatsManager target;
	public string function;
	
	public void OnClick() {
		target.Invoke(function, 0f);
	}
}
