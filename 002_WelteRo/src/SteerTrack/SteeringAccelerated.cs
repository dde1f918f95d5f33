/*
 * A steering behaviour whose velocity grows each frame by _Accelerated times the frame time, and
 * keeps adding up in _vecCur across calls.
 */
using UnityEngine;

namespace SteerTrack
{
    public class SteeringAccelerated : SteeringBehaviour
    {
        public Vector3 _vecCur = Vector3.zero;
        public Vector3 _Accelerated = Vector3.zero;
        public override Vector3 GetVelocity()
        {
            _vecCur = _vecCur + _Accelerated * Time.deltaTime;
            return _vecCur;
        }
    }
}
