// Replacement of Simple Waypoint System (SWS): a path sampled in pathDetail * 10 points per segment.
using System;
using UnityEngine;

namespace SWS
{
    public class BezierPathManager : PathManager
    {
        public float pathDetail = 1;

        // For each segment between consecutive waypoints, pathDetail * 10 points evenly spaced
        // from the segment's first waypoint, then the last waypoint.
        public override Vector3[] GetPathPoints(bool local = false)
        {
            Vector3[] corners = base.GetPathPoints(local);
            if (corners.Length < 2)
            {
                return corners;
            }
            int steps = Math.Max(1, (int)Math.Round(pathDetail * 10));
            Vector3[] points = new Vector3[(corners.Length - 1) * steps + 1];
            int n = 0;
            for (int i = 0; i + 1 < corners.Length; i++)
            {
                Vector3 a = corners[i];
                Vector3 b = corners[i + 1];
                for (int j = 0; j < steps; j++)
                {
                    float t = (float)j / steps;
                    points[n++] = new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
                }
            }
            points[n] = corners[corners.Length - 1];
            return points;
        }
    }
}
