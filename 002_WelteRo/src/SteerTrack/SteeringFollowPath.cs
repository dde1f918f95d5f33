/*
 * Steers an agent through a point list: each call returns the velocity change toward the next
 * unreached point, or one that brakes it after the last point.
 */
using UnityEngine;

namespace SteerTrack
{
    /// <summary>Seeks the path points in turn; a point counts as reached within ReachRadius or one frame's move.</summary>
    public class SteeringFollowPath : SteeringBehaviour
    {
        public Vector3[] Path = new Vector3[0];
        public int currentPoint;
        public float ReachRadius = 0.2f;

        public void SetNewPath(Vector3[] path)
        {
            Path = path;
            currentPoint = 0;
        }

        public override Vector3 GetVelocity()
        {
            // With MaxVelocity 10 and deltaTime 0.05 the reach is 0.5, above 0.2, so a fast agent
            // cannot pass a point unnoticed, and several points may be passed in one call.
            float fReach = Mathf.Max(ReachRadius, agent.MaxVelocity * Time.deltaTime);
            while (currentPoint < Path.Length && Vector3.Distance(Path[currentPoint], transform.position) <= fReach)
            {
                currentPoint++;
            }
            // An empty path brakes at once.
            if (currentPoint >= Path.Length)
            {
                return -agent.CurrentVelocity;
            }
            return (Path[currentPoint] - transform.position).normalized * agent.MaxVelocity - agent.CurrentVelocity;
        }
    }
}
