using System.Collections.Generic;
using UnityEngine;

namespace SteerTrack
{
    /// <summary>
    /// Each frame adds the weighted steering of its enabled behaviours to the current velocity,
    /// caps it at MaxVelocity and moves by it.
    /// </summary>
    public class SteeringAgent : MonoBehaviour
    {
        public float MaxVelocity = 5f;
        public Vector3 CurrentVelocity = Vector3.zero;
        List<SteeringBehaviour> _lstBehaviour = new List<SteeringBehaviour>();
        Vector3 _vStartPos;

        void Awake()
        {
            _vStartPos = transform.position;
        }

        public void RegisterSteeringBehaviour(SteeringBehaviour behaviour)
        {
            if (!_lstBehaviour.Contains(behaviour)) _lstBehaviour.Add(behaviour);
        }

        public void DeregisterSteeringBehaviour(SteeringBehaviour behaviour)
        {
            _lstBehaviour.Remove(behaviour);
        }

        /// <summary>Back to the start position, at rest.</summary>
        public void ResetDataInit()
        {
            CurrentVelocity = Vector3.zero;
            transform.position = _vStartPos;
        }

        void Update()
        {
            Vector3 vSteer = Vector3.zero;
            for (int i = 0; i < _lstBehaviour.Count; i++)
            {
                if (_lstBehaviour[i].enabled) vSteer += _lstBehaviour[i].GetVelocity() * _lstBehaviour[i].Weight;
            }
            CurrentVelocity = Vector3.ClampMagnitude(CurrentVelocity + vSteer, MaxVelocity);
            transform.position += CurrentVelocity * Time.deltaTime;
        }
    }
}
