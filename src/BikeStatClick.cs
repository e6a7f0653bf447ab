/*
 * Forwards a click by invoking the method named in function on target, with zero delay.
 */
using UnityEngine;

public class BikeStatClick : MonoBehaviour {
	public BikeStatsManager target;
	public string function;
	
	public void OnClick() {
		target.Invoke(function, 0);
	}
}
