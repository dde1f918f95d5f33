/*
 * Base for fired objects, with empty create, destroy and bullet-creation hooks for subclasses to
 * override.
 */
using UnityEngine;
using evleren;

namespace WelteRo
{
    public class BaseFireThing : MonoBehaviour
    {
        public virtual void OnThingCreate(BaseFirePoint pt)
        {

        }
        public virtual void OnThingDestroy()
        {
        }
        public virtual void CreatBullet(BaseFirePoint pt, BulletSpawnEnum bse)
        {
        }
    }
}
