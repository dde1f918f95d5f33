using UnityEngine;

namespace AlriRen.QuadraticBezier
{
    /// <summary>
    /// A chain of cubic Bezier curves in local space: points 0-3 are the first curve, 3-6 the next, and
    /// so on, so a spline of n curves holds 3n+1 points. t runs from 0 to 1 over the whole chain.
    /// </summary>
    public class BezierSpline : MonoBehaviour
    {
        public Vector3[] points = new Vector3[0];

        // Maps t to the first point index of its curve and leaves the curve's own t in t.
        int CurveAt(ref float t)
        {
            int nCount = (points.Length - 1) / 3;
            if (t >= 1f)
            {
                t = 1f;
                return (nCount - 1) * 3;
            }
            t = Mathf.Clamp01(t) * nCount;
            int i = (int)t;
            t -= i;
            return i * 3;
        }

        public Vector3 GetPoint(float t)
        {
            int i = CurveAt(ref t);
            return transform.TransformPoint(Bezier.GetPoint(points[i], points[i + 1], points[i + 2], points[i + 3], t));
        }

        public Vector3 GetDirection(float t)
        {
            int i = CurveAt(ref t);
            Vector3 vLocal = Bezier.GetFirstDerivative(points[i], points[i + 1], points[i + 2], points[i + 3], t);
            return (transform.TransformPoint(vLocal) - transform.position).normalized;
        }
    }
}
