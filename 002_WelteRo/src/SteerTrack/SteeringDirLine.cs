/*
 * Returns a fixed direction, _vec2DirOff with z set to 0, scaled by the agent's MaxVelocity.
 */
using UnityEngine;

namespace SteerTrack
{
    public class SteeringDirLine : SteeringBehaviour
    {
        public Vector2 _vec2DirOff = Vector2.zero;
        public override Vector3 GetVelocity()
        {
            Vector3 vecOff = _vec2DirOff;
            return vecOff * agent.MaxVelocity;
        }
    }
}
