/*
 * Adds to the agent's current velocity an offset that grows linearly with time, which is _vecA
 * times the seconds since the first call or the last ReSet.
 */
using UnityEngine;

namespace SteerTrack
{
    public class SteeringDirOffset : SteeringBehaviour
    {
        public bool ReSet = false;
        public Vector2 _vecA = Vector2.zero;
        Vector3 _initTargetPos = Vector3.zero;
        float _fTimeTotal = 0.0f;
        public override Vector3 GetVelocity()
        {
            if(ReSet)
            {
                _fTimeTotal = 0;
                ReSet = false;
            }

            _fTimeTotal += Time.deltaTime;
            return agent.CurrentVelocity + (Vector3)_vecA * _fTimeTotal;
        }
    }
}
