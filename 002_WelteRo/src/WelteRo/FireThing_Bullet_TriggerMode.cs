/*
 * Bullet whose child trigger, on any contact, destroys the bullet and then fires the linked net
 * fire point. Movement and bouncing come from the base class.
 */
using UnityEngine;
using evleren;

namespace WelteRo
{
    //命中后子弹消失并发射渔网
    public class FireThing_Bullet_TriggerMode : FireThing_BulletBase
    {

        ColliderTrigger_Enter _trigger = null;

        protected override void Awake()
        {
            base.Awake();

            _trigger = GetComponentInChildren<ColliderTrigger_Enter>();
            if (_trigger != null)
            {
                // Assignment replaces any earlier callback on the trigger.
                _trigger._actionTriggerEnter = OnBulletTriggerEnter;
            }
            else
            {
                Debug.LogWarning("<color=orange>[Warning]</color>---子弹没有ColliderTrigger!!!");
            }

        }

        void OnBulletTriggerEnter(GameObject go)
        {
            OnThingDestroy();

            if (_fpFishingNet != null)
            {
                _fpFishingNet.Fire();
            }
        }
    }
}
