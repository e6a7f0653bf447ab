/*
 * Flies the camera along WaypointCam's shared waypoint list, turning gradually toward the current
 * point while moving along its own forward axis. Once it is close enough, it moves on to the next
 * point, wrapping back to the first after the last.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour {
	
	int currentWaypoint = 0;
	public float rotateSpeed = 1.0f;
	public float moveSpeed = 10.0f;
	public float magnitudeMax = 10.0f;
	
	void Update () 
	{
		if(WaypointCam.waypoints.Length > 0)
		{
			Vector3 wayPointInView = transform.InverseTransformPoint(WaypointCam.waypoints[currentWaypoint].position);
			Vector3 target = WaypointCam.waypoints[currentWaypoint].position;
			Quaternion q = Quaternion.LookRotation(target-transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * rotateSpeed );
			Vector3 fwd = transform.TransformDirection(Vector3.forward);
			
			transform.position += (fwd * moveSpeed * Time.deltaTime );
			
			// Distance is measured in the camera's local space; within magnitudeMax, the next
			// waypoint becomes current.
			if(wayPointInView.magnitude < magnitudeMax)
			{
				currentWaypoint ++;
				if(currentWaypoint >= WaypointCam.waypoints.Length)
				{
					currentWaypoint = 0;
				}
			}
		}
	}
}
