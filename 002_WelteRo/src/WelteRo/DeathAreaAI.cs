/*
 * Removes objects on the checked layers when they leave this trigger or collide with it. It
 * returns the whole root of the hit object's hierarchy to the pool, not just the collider's
 * object.
 */
using evleren;
using UnityEngine;

namespace WelteRo
{
    public class DeathAreaAI : MonoBehaviour
    {
        public LayerMask _checkLayer;
        private void OnTriggerExit(Collider other)
        {
            if (ToolsUseful.CheckLayerContainedGo(_checkLayer, other.gameObject))
                ProcessCollision(other.gameObject);
        }

        private void OnCollisionEnter(Collision collision)
        {
            if (ToolsUseful.CheckLayerContainedGo(_checkLayer, collision.gameObject))
                ProcessCollision(collision.gameObject);
        }
        private void ProcessCollision(GameObject go)
        {
            ObjectPoolController.Destroy(go.transform.root.gameObject);
        }
    }
}
