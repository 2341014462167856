// Replacement of Simple Waypoint System (SWS): a path given by its waypoint transforms.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;

        // World positions of the waypoints, or their local positions when local.
        public virtual Vector3[] GetPathPoints(bool local = false)
        {
            if (waypoints == null)
            {
                return new Vector3[0];
            }
            Vector3[] points = new Vector3[waypoints.Length];
            for (int i = 0; i < waypoints.Length; i++)
            {
                points[i] = local ? waypoints[i].localPosition : waypoints[i].position;
            }
            return points;
        }
    }
}
