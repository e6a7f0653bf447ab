/*
 * Counts a computer racer's checkpoint passes on trigger entry. A collider whose name matches the
 * one expected for the current lap is renamed to the next name in the chain and counted. Every
 * waypointLength counts, the lap advances.
 */
using UnityEngine;

public class ACComputerCheckpoints : MonoBehaviour {

	private int checkpoints;
	private int lap = 1;
	private int waypointLength = 20;
	 
	public void OnTriggerEnter(Collider other){
		if("Cube" == other.gameObject.name && lap == 0){
			other.gameObject.name = "Cube1";
			checkpoints++;
		}
		else if("Cube1" == other.gameObject.name && lap == 1){
			other.gameObject.name = "Cube2";
			checkpoints++;
		}
		else if("Cube2" == other.gameObject.name && lap == 2){
			other.gameObject.name = "Cube3";
			checkpoints++;
		}
		else if("Cube3" == other.gameObject.name && lap == 3){
			other.gameObject.name = "Cube4";
			checkpoints++;
		}
		
		
		// A lap ends on its waypointLength-th counted checkpoint.
		if(checkpoints >= waypointLength)
		{
			checkpoints = 0;
			lap++;
		}
		
			
	}
}
