using UnityEngine;

namespace SteerTrack
{
    /// <summary>Heads for _vecTarget at full speed, slowing down inside SlowingRadius until it stops there.</summary>
    public class SteeringArrive : SteeringBehaviour
    {
        public Vector3 _vecTarget;
        public float SlowingRadius = 1f;

        public override Vector3 GetVelocity()
        {
            Vector3 vTo = _vecTarget - transform.position;
            float fDis = vTo.magnitude;
            if (fDis < 1e-3f)
            {
                return -agent.CurrentVelocity;
            }
            float fSpeed = agent.MaxVelocity * Mathf.Min(1f, fDis / SlowingRadius);
            return vTo / fDis * fSpeed - agent.CurrentVelocity;
        }
    }
}
