// Replacement for the outside AutoWayPoint script, written from the game's calls: a waypoint and the waypoints
// reachable from it, as set on the object in the scene.
using System;
using UnityEngine;

[Serializable]
public class AutoWayPoint : MonoBehaviour
{
	public AutoWayPoint[] connected;

	/// <summary>The nearest active waypoint, or null when there is none.</summary>
	public static AutoWayPoint FindClosest(Vector3 position)
	{
		AutoWayPoint closest = null;
		foreach (AutoWayPoint waypoint in FindObjectsOfType(typeof(AutoWayPoint)))
			if (closest == null || Vector3.Distance(waypoint.transform.position, position) < Vector3.Distance(closest.transform.position, position))
				closest = waypoint;
		return closest;
	}
}
