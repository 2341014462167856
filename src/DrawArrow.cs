/*
 * Draws a gizmo line with an optional arrowhead at either end, for use inside gizmo drawing.
 */
using UnityEngine;

public static class DrawArrow {

    const float Epsilon = 0.001f;

    public static void DrawArrowGizmo(Vector3 pointA, Vector3 pointB, float headScaleA, float headScaleB, Color color) {
        Gizmos.color = color;
        Gizmos.DrawLine(pointA, pointB);

        // A head scale at or below Epsilon leaves that end bare.
        if (headScaleA > Epsilon) {
            AppendArrowHead(pointA, pointB, headScaleA);
        }

        if (headScaleB > Epsilon) {
            AppendArrowHead(pointB, pointA, headScaleB);
        }
    }


    /// <summary>
    /// start is the tip, and the two wings run from it back along the shaft toward end.
    /// </summary>
    static void AppendArrowHead(Vector3 start, Vector3 end, float headScale) {
        if (Vector3.SqrMagnitude(end - start) < Epsilon * Epsilon) {
            return;
        }

        // Direction wingtips will point.
        var towardsStart = (end - start).normalized;

        // Determine locations for the wingtips.
        Vector3 headOrigin = start + towardsStart * headScale;
        // Crossing with world up gives a horizontal sideways vector: from (0,0,0) to (10,0,0) with
        // scale 1 the wings end at (1, 0, ±0.333). A vertical shaft makes this zero, so both wings
        // lie on the shaft.
        Vector3 wingOffset = Vector3.Cross(Vector3.up, towardsStart) * headScale * 0.333f;

        // Line end locations.
        Vector3 end0 = headOrigin + wingOffset;
        Vector3 end1 = headOrigin - wingOffset;

        // Draw wingtips from the start point to new locations.
        Gizmos.DrawLine(start, end0);
        Gizmos.DrawLine(start, end1);
    }
}
