/*
 * Turns a target into a randomized cubic Bezier path from the current position for the inherited
 * path following, then keeps heading along the final segment once that path ends.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SteerTrack
{
    public class SteeringCurveTarget : SteeringFollowPath
    {
        Vector3 _dir = Vector3.zero;
        /// <summary>
        /// Static, so all instances share and reset one curve object.
        /// </summary>
        static Bezier _curveCalc;
        public void SetTarget(Vector3 vecTarget)
        {

            //贝塞尔曲线

            Vector3 p1 = new Vector3(0, Random.Range(1.0f, 3.0f), 0);
            Vector3 p2 = new Vector3(Random.Range(0.5f, 2.0f), 0, 0);
            
            if(_curveCalc == null)
            {
                _curveCalc = new Bezier(transform.position, p1, p2, vecTarget);
            }
            else
            {
                _curveCalc.ResetBezier(transform.position, p1, p2, vecTarget);
            }

            List<Vector3> _lThePath = new List<Vector3>();
            float fCount = 10.0f;
            float fStepTime = 1.0f / fCount;
            // The inclusive bound gives 11 samples at t = 0, 0.1, ..., 1.0, so both endpoints are
            // in the path.
            for (int i = 0; i <= fCount; ++i)
            {
                Vector3 vec = _curveCalc.GetPointAtTime(i * fStepTime);
                _lThePath.Add(vec);
            }

            SetNewPath(_lThePath.ToArray());
        }

        public override Vector3 GetVelocity()
        {
            if(currentPoint != Path.Length)
            {
                _dir = transform.eulerAngles;
                return base.GetVelocity();
            }

            // Past the last point, it returns the desired velocity along the final segment at
            // MaxVelocity minus the current velocity. With fewer than two points there is no
            // direction, so it returns zero.
            if (Path.Length >= 2)
            {
                Vector3 vecDir = (Path[Path.Length - 1] - Path[Path.Length - 2]).normalized;
                return vecDir * agent.MaxVelocity - agent.CurrentVelocity; 
            }
            else
                return Vector3.zero;
            
        }
    }
}
