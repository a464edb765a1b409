// Stand-in for Unity's navmesh (UnityEngine.AI.NavMesh): one baked road, a polyline with an area
// index and a half-width, that the example or a test lays out.
using System;
using System.Collections.Generic;

namespace UnityEngine.AI;

public static class NavMesh {
    static Vector3[] road = new Vector3[0];
    static int roadArea;
    static float roadHalfWidth;

    public static void BakeRoad(int area, float halfWidth, params Vector3[] points) {
        roadArea = area;
        roadHalfWidth = halfWidth;
        road = points;
    }

    /// <summary>
    /// The corners are from, the road's points that lie between the two ends, in order, and to. No
    /// route when the mask lacks the road's area or either end lies off the road.
    /// </summary>
    public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path) {
        path.corners = new Vector3[0];
        float from = Along(sourcePosition);
        float to = Along(targetPosition);

        if ((areaMask & 1 << roadArea) == 0 || from < 0 || to < 0) {
            return false;
        }
        List<Vector3> between = new List<Vector3>();
        float along = 0;

        for (int i = 0; i < road.Length; i++) {
            if (i > 0) {
                along += (road[i] - road[i - 1]).magnitude;
            }
            if (along > Math.Min(from, to) && along < Math.Max(from, to)) {
                between.Add(road[i]);
            }
        }
        if (from > to) {
            between.Reverse();
        }
        between.Insert(0, sourcePosition);
        between.Add(targetPosition);
        path.corners = between.ToArray();
        return true;
    }

    /// <summary>
    /// How far along the road the point nearest to position lies, or -1 when position is off the road.
    /// </summary>
    static float Along(Vector3 position) {
        float nearest = roadHalfWidth;
        float found = -1;
        float along = 0;

        for (int i = 1; i < road.Length; i++) {
            Vector3 segment = road[i] - road[i - 1];
            float t = Math.Clamp(Vector3.Dot(position - road[i - 1], segment) / Vector3.Dot(segment, segment), 0, 1);
            float distance = (position - (road[i - 1] + segment * t)).magnitude;

            if (distance <= nearest) {
                nearest = distance;
                found = along + t * segment.magnitude;
            }
            along += segment.magnitude;
        }
        return found;
    }
}
