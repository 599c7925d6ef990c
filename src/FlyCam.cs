/*
 * Each frame, flies this object along the shared WaypointCam.waypoints loop, turning gradually
 * toward the current waypoint and moving forward along its own facing.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour {

    private int currentWaypoint;

    public float rotateSpeed = 1f;
    public float moveSpeed = 10f;
    public float magnitudeMax = 10f;

    void Update() {
        if (WaypointCam.waypoints.Length > 0) {

            Vector3 relativePos = transform.InverseTransformPoint(WaypointCam.waypoints[currentWaypoint].position);
            Vector3 targetPos = WaypointCam.waypoints[currentWaypoint].position;
            Quaternion rotation = Quaternion.LookRotation(targetPos - transform.position);
            // Slerp by deltaTime*rotateSpeed turns only part way per frame, so the path curves
            // toward the target rather than snapping onto it.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotateSpeed);
            Vector3 selfDir = transform.TransformDirection(Vector3.forward);
            transform.position = transform.position + selfDir*moveSpeed*Time.deltaTime;

            // Within magnitudeMax (measured in local space), the next waypoint becomes the target,
            // wrapping to index 0 after the last.
            if (relativePos.magnitude < magnitudeMax)
            {
                currentWaypoint++;

                if (currentWaypoint >= WaypointCam.waypoints.Length)
                    currentWaypoint = 0;
            }
        }
    }
}
