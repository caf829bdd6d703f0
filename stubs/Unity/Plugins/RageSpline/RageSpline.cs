// Stand-in for RageSpline (RageSpline plug-in): a path through its points in local space; a position
// along it is interpolated linearly between neighbouring points (t from 0 at the first point to 1 at
// the last, each segment an equal share).
using System.Collections.Generic;
using UnityEngine;

public class RageSpline : MonoBehaviour
{
    [SerializeField] private List<Vector3> points = new List<Vector3>();

    public Vector3 GetPosition(float t)
    {
        if (points.Count == 0)
            return Vector3.zero;
        var scaled = Mathf.Clamp01(t) * (points.Count - 1);
        var index = Mathf.Min(Mathf.FloorToInt(scaled), points.Count - 1);
        var next = Mathf.Min(index + 1, points.Count - 1);
        return Vector3.Lerp(points[index], points[next], scaled - index);
    }

    public Vector3 GetPositionWorldSpace(float t)
    {
        return transform.TransformPoint(GetPosition(t));
    }
}
