using UnityEngine;

namespace AlriRen.QuadraticBezier
{
    /// <summary>
    /// Point, derivative and length helpers for quadratic and cubic Bezier curves.
    /// </summary>
    public static class Bezier
    {
        /// <summary>
        /// How to get a point along a Quadratic Bezier curve (based off first accepted answer):
        /// http://stackoverflow.com/questions/5634460/quadratic-b%C3%A9zier-curve-calculate-points/5634528#5634528
        /// </summary>
        /// <param name="p0">Anchor 1</param>
        /// <param name="p1">Control</param>
        /// <param name="p2">Anchor 2</param>
        /// <param name="t">Tamp Time</param>
        /// <returns>Bezier Point</returns>
        public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
        {
            // Clamped so that t outside [0, 1] returns an end anchor. At t = 0.5 the point is 0.25
            // p0 + 0.5 p1 + 0.25 p2.
            t = Mathf.Clamp01(t);
            float oneMinusT = 1f - t;
            return
                oneMinusT * oneMinusT * p0 +
                2f * oneMinusT * t * p1 +
                t * t * p2;
        }

        /// <summary>
        /// How to get a point along a CubicBezier curve
        /// </summary>
        /// <param name="p0">Anchor1</param>
        /// <param name="p1">Control1</param>
        /// <param name="p2">Control2</param>
        /// <param name="p3">Anchor2</param>
        /// <param name="t">Tamp Time</param>
        /// <returns>Bezier Point</returns>
        public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            // At t = 0.5 the weights are 0.125, 0.375, 0.375 and 0.125, which sum to 1.
            t = Mathf.Clamp01(t);
            float oneMinusT = 1f - t;
            return
                oneMinusT * oneMinusT * oneMinusT * p0 +
                3f * oneMinusT * oneMinusT * t * p1 +
                3f * oneMinusT * t * t * p2 +
                t * t * t * p3;
        }

        /// <summary>
        /// Calculate the Bezier Point and Derivative
        /// </summary>
        /// <param name="p0">Anchor1</param>
        /// <param name="p1">Control1</param>
        /// <param name="p2">Control2</param>
        /// <param name="p3">Anchor2</param>
        /// <param name="t">Bezier Time</param>
        /// <param name="point">Bezier Point</param>
        /// <param name="derivative">Bezier Derivative</param>
        public static void GetPointAndDerivative(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t, ref Vector3 point, ref Vector3 derivative)
        {
            t = Mathf.Clamp01(t);
            float oneMinusT = 1f - t;
            float oneMinusT2 = oneMinusT * oneMinusT;
            float t2 = t * t;
            // Same result as the cubic GetPoint, with the powers of t and 1 - t computed once.
            point = oneMinusT2 * oneMinusT * p0 + 3f * (oneMinusT2 * t * p1 + oneMinusT * t2 * p2) + t2 * t * p3;
            // At t = 0 this is 3(p1 - p0), and at t = 1 it is 3(p3 - p2).
            derivative = 3f * (oneMinusT2 * (p1 - p0) + 2f * oneMinusT * t * (p2 - p1) + t2 * (p3 - p2));
        }

        /// <summary>
        /// Quadratic Bezier Derivative => B'(t) = 2(1-t)(p1-p0) + 2t(p2-p1)
        /// </summary>
        /// <param name="p0">Anchor1</param>
        /// <param name="p1">Control</param>
        /// <param name="p2">Anchor2</param>
        /// <param name="t">Time</param>
        /// <returns>Derivative</returns>
        public static Vector3 GetFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, float t)
        {
            // t is not clamped here, so values outside [0, 1] extend the derivative linearly.
            return 2f * (1f - t) * (p1 - p0) + 2f * t * (p2 - p1);
        }

        /// <summary>
        /// Bezier Derivative => B'(t) = 3(1-t)^2(p1-p0) + 6(1-t)t(p2-p1) + 3t^2(p3-p2)
        /// </summary>
        /// <param name="p0">Anchor1</param>
        /// <param name="p1">Control1</param>
        /// <param name="p2">Control2</param>
        /// <param name="p3">Anchor2</param>
        /// <param name="t">Time</param>
        public static Vector3 GetFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            t = Mathf.Clamp01(t);
            float oneMinusT = 1f - t;
            return
                3f * oneMinusT * oneMinusT * (p1 - p0) +
                6f * oneMinusT * t * (p2 - p1) +
                3f * t * t * (p3 - p2);
        }

        /// <summary>
        /// Legnth can only be approximated
        /// http://forum.unity3d.com/threads/calculating-the-length-of-a-bezier-curve.86174/
        /// </summary>
        /// <param name="p0">Anchor1</param>
        /// <param name="p1">Control1</param>
        /// <param name="p2">Control2</param>
        /// <param name="p3">Anchor2</param>
        /// <param name="lengthPrecision">Percision of Approximation</param>
        /// <returns>Length</returns>
        public static float GetLength(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, int lengthPrecision = 2)
        {
            // The control polygon is never shorter than the curve, so its length sets the sample
            // count.
            float distance = Vector3.Distance(p0, p1) + Vector3.Distance(p1, p2) + Vector3.Distance(p2, p3);
            // A polygon length of 10.4 rounds to 10, giving 20 steps at precision 2. Below 0.5
            // units steps is 0 and the length returned is 0.
            int steps = Mathf.RoundToInt(distance) * lengthPrecision;
            float approxLength = 0f;
            Vector3 prev = p0;
            for (int i = 0; i < steps; i++)
            {
                float t = (float)i / (float)steps;
                Vector3 next = GetPoint(p0, p1, p2, p3, t);
                approxLength += Vector3.Distance(prev, next);
                prev = next;
            }

            return approxLength;
        }
    }
}
