/*
 * Advances its Enemy to the next waypoint index when that enemy's own collider enters, wrapping to
 * 0 after the last.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour {

	public GameObject[] waypoints;
	public Enemy e; 

	void OnTriggerEnter (Collider c) {
		if (c == e.collider) {
			if ((e.waypoints.Length)-1 == e.currentWaypoint) {
				e.currentWaypoint = 0;
			} else {
				e.currentWaypoint++;
			}
		}
	}
}
