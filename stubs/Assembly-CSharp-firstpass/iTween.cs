// Stand-in for iTween, a Unity plug-in that is not served: the two path helpers that FollowPath calls.
using UnityEngine;

public class iTween
{
    /// <summary>The point at the given fraction (0 to 1) along a smooth curve (Catmull-Rom) through
    /// the points, each span between two points taking an equal share.</summary>
    public static Vector3 PointOnPath(Transform[] path, float percent)
    {
        int n = path.Length;
        if (n == 1) return path[0].position;
        percent = Mathf.Clamp01(percent);
        int spans = n - 1;
        int i = System.Math.Min((int)Mathf.Floor(percent * spans), spans - 1);
        float u = percent * spans - i;
        Vector3 p1 = path[i].position, p2 = path[i + 1].position;
        Vector3 p0 = i > 0 ? path[i - 1].position : p1 * 2 - p2;
        Vector3 p3 = i + 2 < n ? path[i + 2].position : p2 * 2 - p1;
        return 0.5f * ((-p0 + 3f * p1 - 3f * p2 + p3) * (u * u * u)
                     + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u)
                     + (-p0 + p2) * u
                     + 2f * p1);
    }

    /// <summary>Draws the path as gizmo lines (gizmos draw nothing here).</summary>
    public static void DrawPath(Transform[] path)
    {
        Vector3 previous = PointOnPath(path, 0);
        for (int i = 1; i <= 20 * path.Length; i++)
        {
            Vector3 next = PointOnPath(path, i / (20f * path.Length));
            Gizmos.DrawLine(previous, next);
            previous = next;
        }
    }
}
