using UnityEngine;

public class ACCheckpoint : MonoBehaviour
{
	// Update is called once per frame
	public void Update () {
	
	}
}
