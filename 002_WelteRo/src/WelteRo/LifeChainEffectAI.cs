/*
 * Stretches a pooled effect from one fish to another. Each LateUpdate it moves to _fish1, turns
 * toward _fish2 and scales by their distance. When _fish1 dies or is destroyed, it tweens its X
 * scale to zero over 0.5 s with DOTween. It then calls OnThingDestroy, which unsubscribes and
 * returns the object to the pool. Only _fish1's events are watched.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

namespace WelteRo
{
    [ExecuteInEditMode]
    public class LifeChainEffectAI : BaseFireThing
    {
        public FireThing_BaseFish _fish1;
        public FireThing_BaseFish _fish2;

        /// <summary>
        /// Scale per unit of distance: fish 10 units apart give a uniform scale of 4.76.
        /// </summary>
        public float _fDistToScaleRatio = 0.476f;

        private bool _bLosingTarget = false;

        public void SetTarget(FireThing_BaseFish trBody1, FireThing_BaseFish trBody2)
        {
            _fish1 = trBody1;
            _fish2 = trBody2;
            _bLosingTarget = false;

            // Each SetTarget adds these handlers; OnThingDestroy is what removes them again.
            _fish1._event._eventOnFishDestroy += new FireThing_BaseFish.BaseFishEvent.OnFishDestroy(_event__eventOnFishDestroy);
            _fish1._event._eventOnFishDie += new FireThing_BaseFish.BaseFishEvent.OnFishDie(_event__eventOnFishDie);
        }



        public override void OnThingDestroy()
        {
            base.OnThingDestroy();


            _fish1._event._eventOnFishDestroy -= new FireThing_BaseFish.BaseFishEvent.OnFishDestroy(_event__eventOnFishDestroy);
            _fish1._event._eventOnFishDie -= new FireThing_BaseFish.BaseFishEvent.OnFishDie(_event__eventOnFishDie);
            _fish1 = null;
            _fish2 = null;
            ObjectPoolController.Destroy(gameObject);
        }

        void LateUpdate()
        {
            // Both fish must be set; after OnThingDestroy clears them, the effect stops updating.
            if (_fish1 == null || _fish2 == null)
            {
                return;
            }

            transform.position = _fish1.transform.position;
            evleren.ToolsUseful.LookRotate(transform, _fish2.transform);

            //计算比例
            float fDistance = Vector3.Distance(_fish1.transform.position, _fish2.transform.position);
            Vector3 vtScal = transform.localScale;
            vtScal = fDistance * _fDistToScaleRatio * Vector3.one;
            // During the lose animation the tween owns X, while Y and Z keep tracking the
            // distance.
            if (_bLosingTarget)
            {
                vtScal.x = transform.localScale.x;
            }
            transform.localScale = vtScal;
        }

        void PlayLoseTarget()
        {
            _bLosingTarget = true;
            StartCoroutine(OnPlayLoseTarget(0.5f));
        }

        IEnumerator OnPlayLoseTarget(float fDur)
        {
            transform.DOScaleX(0, fDur);
            yield return new WaitForSeconds(fDur);
            // Runs only after the full shrink, so the effect is pooled at zero width.
            OnThingDestroy();
        }

        void _event__eventOnFishDie()
        {
            PlayLoseTarget();
        }

        void _event__eventOnFishDestroy()
        {
            PlayLoseTarget();
        }

    }
}
