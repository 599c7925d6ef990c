/*
 * Publishes this object's transforms as the static waypoints array that FlyCam follows, and draws
 * each waypoint as a gizmo.
 */
using UnityEngine;

public class WaypointCam : MonoBehaviour
{
    public static Transform[] waypoints;
    public Color WaypointsColor = new Color(1, 0, 0, 1);
    public bool draw = true;

    void Awake()
    {
        // GetComponentsInChildren includes this object's own transform, so index 0 is this object.
        waypoints = this.gameObject.GetComponentsInChildren<Transform>();
    }
    void OnDrawGizmos()
    {
        if (draw)
        {
            waypoints = this.gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform obj in waypoints)
            {
                Gizmos.color = WaypointsColor;
                Gizmos.DrawSphere(obj.position, 1);
                Gizmos.color = WaypointsColor;
                Gizmos.DrawWireSphere(obj.position, 6);
            }
        }
    } 
}
