/*
 * Draws a sphere gizmo of the chosen color and radius at this object's position in the Scene view.
 */
using UnityEngine;

namespace evleren
{
    /// <summary> 场景显示调试工具  </summary>
    public class GizmoDebugDraw : MonoBehaviour
    {
        public Color _color = Color.green;
        public float _fSize = 1.0f;

        void OnDrawGizmos()
        {
            Gizmos.color = _color;
            Gizmos.DrawSphere(this.transform.position, _fSize);
        }
    }
}
