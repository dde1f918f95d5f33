/*
 * Editor helper that previews a spiral path as gizmo spheres around the object's position.
 */
using AlriRen.QuadraticBezier;
using UnityEngine;

namespace evleren
{
    public class PathRefToolCom : MonoBehaviour
    {
        public float _fScale;
        public float _fCircleCount;
        public int _nPosCount;
        public float _fZOff = 1f;
        public bool _bDrawGizmo = true;
        public BezierSpline _spline;
        void OnDrawGizmos()
        {
            if (!_bDrawGizmo)
            {
                return;
            }
            // Each point is moved along z by _fZOff times its index, so the spheres stack in depth
            // in point order. With the default of 1, the tenth point sits 9 units from the first.
            Vector3[] posArr = AjiMiDeCirclePath(transform.position, _fScale, _fCircleCount, _nPosCount);
            for (int i = 0; i < posArr.Length; i++)
            {
                Vector3 curIns = posArr[i];
                curIns.z += _fZOff * i;
                Gizmos.DrawSphere(curIns, 10);
            }
        }
        /// <summary>
        /// Builds a spiral whose radius is fScale times the angle, sweeping fCircleCount × π
        /// radians in nPosCount equal steps. For example, fCircleCount 2 and nPosCount 4 give
        /// angles 0, π/2, π and 3π/2; the fifth angle, 2π, passes the loop test but is cut by the
        /// array bound. The first point is always posStart, and subtracting the sine makes the path
        /// turn clockwise in x-y.
        /// </summary>
        Vector3[] AjiMiDeCirclePath(Vector3 posStart, float fScale, float fCircleCount, int nPosCount)
        {
            Vector3[] posArr = new Vector3[nPosCount];
            float GBL_Pai = Mathf.PI;
            float f1_Radius = fScale;
            float f1_Angle = 0;
            float f1_deltaAngle = fCircleCount * GBL_Pai / nPosCount;
            int nIndex = 0;
            for (nIndex = 0, f1_Angle = 0; f1_Angle <= fCircleCount * GBL_Pai; nIndex++)
            {
                // Stops at the array size, because the angle test alone can allow one more step
                // than there are slots.
                if (nIndex >= posArr.Length)
                {
                    break;
                }
                float f1_PartRadius = f1_Radius * f1_Angle;
                float f1_x = posStart.x + f1_PartRadius * Mathf.Cos(f1_Angle);
                float f1_y = posStart.y - f1_PartRadius * Mathf.Sin(f1_Angle);
                posArr[nIndex] = new Vector3(f1_x, f1_y, posStart.z);
                f1_Angle += f1_deltaAngle;
            }
            return posArr;
        }
    }

}
