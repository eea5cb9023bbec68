// Stand-in for the spline package: a path through its nodes, walked by arc length for t from 0 to 1
// (straight between nodes).
using UnityEngine;

public class Spline : MonoBehaviour
{
    public Vector3[] nodes = new Vector3[0];

    public Vector3 GetPositionOnSpline(float t)
    {
        float fraction;
        int segment = Locate(t, out fraction);
        return Vector3.Lerp(nodes[segment], nodes[segment + 1], fraction);
    }

    public Quaternion GetOrientationOnSpline(float t)
    {
        float fraction;
        int segment = Locate(t, out fraction);
        return Quaternion.LookRotation(nodes[segment + 1] - nodes[segment]);
    }

    private int Locate(float t, out float fraction)
    {
        float length = 0f;
        for (int i = 1; i < nodes.Length; i++)
        {
            length += (nodes[i] - nodes[i - 1]).magnitude;
        }

        float distance = Mathf.Clamp01(t) * length;
        int segment = 0;
        float segmentLength = (nodes[1] - nodes[0]).magnitude;
        while (distance > segmentLength && segment < nodes.Length - 2)
        {
            distance -= segmentLength;
            segment++;
            segmentLength = (nodes[segment + 1] - nodes[segment]).magnitude;
        }
        fraction = segmentLength > 0f ? distance / segmentLength : 0f;
        return segment;
    }
}
