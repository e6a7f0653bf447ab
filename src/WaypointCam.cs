/*
 * Collects this object's child transforms, plus its own transform, into a static array that FlyCam
 * follows, and draws spheres at each of them in the editor, refreshing the array every time it
 * draws.
 */
using UnityEngine;

public class WaypointCam : MonoBehaviour {
	
	public static Transform[] waypoints;
	public Color WaypointsColor = new Color(1.0f, 0.0f,0.0f,1.0f);
	public bool draw = true;
	void Awake()
	{
		waypoints = gameObject.GetComponentsInChildren<Transform>();
	}
	void OnDrawGizmos()
	{
		if(draw)
		{
			waypoints = gameObject.GetComponentsInChildren<Transform>();
			foreach(Transform t in waypoints)
			{
				Gizmos.color = WaypointsColor;
				Gizmos.DrawSphere(t.position, 1.0f);
				Gizmos.color = WaypointsColor;
				Gizmos.DrawWireSphere(t.position, 6.0f);
			}
		}
	}
}
