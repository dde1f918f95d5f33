/*
 * Simple flocking test. Each frame an agent adds a weighted sum of alignment, cohesion and
 * separation to its velocity, caps its speed at 10, moves, and turns to match _target's forward.
 * Neighbours come from neighbouringAgents. A neighbour's velocity is taken as its forward
 * direction times the cap, not its actual motion.
 */
using UnityEngine;

namespace WelteRo
{
    public class TestFlocker : MonoBehaviour
    {

        public Transform _target;

        public TestFlocker[] neighbouringAgents;

        private Vector3 currentPosition;
        public float AlignmentWeight = 0.7f;
        public float CohesionWeigth = 0.5f;
        public float SeperationWeight = 0.2f;
        private Vector3 _currentVelocity = Vector3.zero;
        private float _fMaxVelocity = 10f;

        public Vector3 GenerateVelocity()
        {
            currentPosition = this.transform.position;
            // The position is cached first because cohesion and separation both read
            // currentPosition.
            return this.alignment() * AlignmentWeight + this.cohesion() * CohesionWeigth + this.seperation() * SeperationWeight;
        }

        void Update()
        {
            Vector3 velocity = Vector3.zero;
            velocity = this.GenerateVelocity();
            _currentVelocity += velocity;

            // Example: an accumulated velocity of (12,0,16) has magnitude 20 and is scaled to
            // (6,0,8).
            if(_currentVelocity.magnitude> _fMaxVelocity)
            {
                _currentVelocity = _currentVelocity.normalized * _fMaxVelocity;
            }

            this.transform.position = this.transform.position  + _currentVelocity * Time.deltaTime;
            this.transform.forward = _target.forward;
        }

        private Vector3 alignment()
        {
            Vector3 average = Vector3.zero;
            // An empty neighbour list gives zero alignment.
            if (neighbouringAgents.Length == 0)
                return average;
            foreach (TestFlocker item in neighbouringAgents)
            {
                average += item.GetVelocity();
            }
            average /= (float)neighbouringAgents.Length;
            return average.normalized;
        }

        private Vector3 cohesion()
        {
            Vector3 average = Vector3.zero;
            foreach (TestFlocker item in neighbouringAgents)
            {
                average += item.transform.position;
            }
            average /= (float)neighbouringAgents.Length;
            return (average - currentPosition).normalized;
        }

        private Vector3 seperation()
        {
            Vector3 seperationVelocity = Vector3.zero;
            foreach (TestFlocker item in neighbouringAgents)
            {
                seperationVelocity += item.transform.position - currentPosition;
            }

            // Separation points away from the sum of offsets to the neighbours and is not
            // normalised. It therefore grows with distance and neighbour count, unlike the
            // unit-length alignment and cohesion.
            return seperationVelocity * -1;
        }

        private Vector3 GetVelocity()
        {
            return this.transform.forward * _fMaxVelocity;
        }
    }
}
