/*
 * Base fire point whose Fire, GetDir and GiveYouBulletRotate are overridable no-ops, the last two
 * returning zero vectors.
 */
using UnityEngine;
using evleren;

namespace WelteRo
{
    public class BaseFirePoint : MonoBehaviour
    {
        public virtual void Fire()
        {

        }
        public virtual Vector3 GetDir()
        {
            return Vector3.zero;
        }
        public virtual Vector3 GiveYouBulletRotate(BulletSpawnEnum createPos)
        {
            return Vector3.zero;
        }
    }
}
