/*
 * Shows the first totalNitros objects in nitros and hides the rest.
 */
using UnityEngine;

public class NitroSetter : MonoBehaviour {
	public GameObject[] nitros;

	public void SetNitros(int totalNitros) {
		for (int i = 0; i < nitros.Length; i++) {
			nitros[i].SetActive(i < totalNitros);
		}
	}
}
