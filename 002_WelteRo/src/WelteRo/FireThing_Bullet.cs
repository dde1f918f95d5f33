/*
 * Physics-driven bullet. On creation it stores the bullet fire point's level and pushes its
 * Rigidbody along the fire direction. When its child trigger reports any contact, it destroys
 * itself and then fires the linked fishing-net fire point. Destroying sets the body back to
 * kinematic, plays an optional destroy effect at the body's position and hands the object to
 * ObjectPoolController.Destroy.
 */
using UnityEngine;
using System.Collections;
using evleren;

namespace WelteRo
{
    public class FireThing_Bullet : BaseFireThing
    {
        /// <summary>
        /// Applied once through AddForce in OnThingCreate, so the speed that results depends on the
        /// Rigidbody's mass.
        /// </summary>
        public float _fSpeedForce = 20000.0f;

        public BaseFirePoint _fpFishingNet;

        ColliderTrigger_Enter _trigger = null;
        public string _strDestroyEffectName;
        int _nLv;
        Rigidbody _rbody = null;

        void Awake()
        {
            _trigger = GetComponentInChildren<ColliderTrigger_Enter>();
            if (_trigger != null)
            {
                // Plain assignment replaces any earlier callback, so this bullet is the trigger's
                // only listener.
                _trigger._actionTriggerEnter = OnBulletTriggerEnter;
            }
            else
            {
                Debug.LogWarning("<color=orange>[Warning]</color>---子弹没有ColliderTrigger!!!");
            }
            _rbody = GetComponentInChildren<Rigidbody>();
        }

        public override void OnThingCreate(BaseFirePoint pt)
        {
            base.OnThingCreate(pt);

            FirePoint_Bullet fp = pt as FirePoint_Bullet;

            _nLv = fp.Lv;

            // Forces do nothing on a kinematic body, so the body is made non-kinematic before the
            // push. OnThingDestroy turns kinematic back on so the object holds still when set up
            // again.
            _rbody.isKinematic = false;
            _rbody.AddForce(pt.GetDir() * _fSpeedForce);
        }

        public override void OnThingDestroy()
        {
            base.OnThingDestroy();

            _rbody.isKinematic = true;

            PlayBulletDestroyEffect();

            ObjectPoolController.Destroy(gameObject);
        }

        void OnBulletTriggerEnter(GameObject go)
        {
            // The bullet is destroyed before the net fires, so the net still fires after the
            // bullet has been handed to the pool controller.
            OnThingDestroy();





            if (_fpFishingNet != null)
            {
                _fpFishingNet.Fire();
            }

        }

        protected virtual void PlayBulletDestroyEffect()
        {
            // The effect plays only when a name has been set on the field.
            if (_strDestroyEffectName.Length > 0)
            {
                Hashtable ht = ToolsUseful.Hash(
                    "name", _strDestroyEffectName,
                    "folder", Define.PathName_Fishing,
                    "position", _rbody.transform.position
                    );

                OneShotEffectMgr.Instance().OneShotParticleEffect(ht, null, null);
            }
        }
    }
}
