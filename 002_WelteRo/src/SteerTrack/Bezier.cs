/*
 * Stores four control points and evaluates the curve at t by passing them to
 * AlriRen.QuadraticBezier.Bezier.GetPoint; ResetBezier lets the same object hold another curve.
 */
using UnityEngine;

namespace SteerTrack
{
    /// <summary>One cubic Bezier curve kept as an object; the maths is AlriRen.QuadraticBezier.Bezier's.</summary>
    public class Bezier
    {
        Vector3 _p0, _p1, _p2, _p3;

        public Bezier(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
        {
            ResetBezier(p0, p1, p2, p3);
        }

        public void ResetBezier(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
        {
            _p0 = p0; _p1 = p1; _p2 = p2; _p3 = p3;
        }

        /// <summary>
        /// t is passed on as given, with no clamping here.
        /// </summary>
        public Vector3 GetPointAtTime(float t)
        {
            return AlriRen.QuadraticBezier.Bezier.GetPoint(_p0, _p1, _p2, _p3, t);
        }
    }
}
