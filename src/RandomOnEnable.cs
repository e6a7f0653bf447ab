/*
 * Each enable activates exactly one random entry of gameObjs and deactivates the rest; integer
 * Range excludes Length.
 */
using UnityEngine;

public class RandomOnEnable : MonoBehaviour {

	public GameObject[] gameObjs;
	
	public void OnEnable() {
		int random = Random.Range(0, gameObjs.Length);
		for (int i = 0; i < gameObjs.Length; i ++) {
			gameObjs[i].SetActive(i == random);
		}
	}
}
