/*
 * The base for steering behaviours. Each one registers itself with the SteeringAgent on its object
 * at Start and deregisters when destroyed, and each subclass supplies its velocity through
 * GetVelocity.
 */
using UnityEngine;
using evleren;

namespace SteerTrack
{
    [RequireComponent(typeof(SteeringAgent))]
    public abstract class SteeringBehaviour : MonoBehaviour
    {
        protected SteeringAgent agent;
        public float Weight = 1f;
        public abstract Vector3 GetVelocity();
        public SteeringAgent Agent
        {
            get
            {
                return this.gameObject.DefaultGetComponent<SteeringAgent>();
            }
        }

        /// <summary>
        /// 展示初始化
        /// </summary>
        public virtual void Reset()
        {
            Agent.ResetDataInit();
        }

        void Start()
        {
            // agent stays null until Start runs, so subclass GetVelocity code that uses it depends
            // on this step.
            agent = GetComponent<SteeringAgent>();
            agent.RegisterSteeringBehaviour(this);
        }

        void OnDestroy()
        {
            if (agent != null)
            {
                agent.DeregisterSteeringBehaviour(this);
            }
        }
    }
}
