/*
 * Flies a coin effect from a dead fish to the bottom UI coin icon, then credits the player and
 * returns itself to the pool. PlayMove maps both ends into the 2D world camera's space, starts a
 * delayed curved path tween and shows the amount at once. Subclasses override PlayMove or
 * OnMoveEnd, which runs after the coins are added and before OnThingDestroy.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using evleren;

namespace WelteRo
{
    /// <summary>
    /// 基础金币飞出效果
    /// </summary>
    public abstract class BaseCoinEffect : BaseFireThing
    {
        public Ease _ease = Ease.Linear;
        public float _fMoveDur = 1f;
        public float _fDelay = 1.5f;
        public float _fXOff = 2f;
        public float _fYOff = 1f;
        public string _strEffectInUI = "coin/coin_effect";
        protected Vector3[] _movePath = new Vector3[3];

        public virtual void PlayMove(Vector3 posFishDead, int nCount, int fishID)
        {
            var viewPortPos = posFishDead.GetViewportPointFromWorldPos(WelteRoScene.Instance._camGame);
            _movePath[0] = viewPortPos.GetWorldPosFromViewportPoint(WelteRoScene.Instance._cam2DWorld);
            transform.position = _movePath[0];
            var v = WelteRoScene.Instance._elemBottom._imgCoinIcon.transform.position.GetScreenPos(WelteRoScene.Instance._uIRootCamera);
            _movePath[2] = v.GetWorldPos(WelteRoScene.Instance._cam2DWorld);

            var mid = _movePath[0];
            mid.y += _fYOff;
            // The control point rises by _fYOff and moves toward the target by at most _fXOff:
            // start x 5, target x -3 and _fXOff 2 give mid x 3.
            if (_movePath[0].x > _movePath[2].x)
                mid.x -= Mathf.Min(Mathf.Abs(_movePath[0].x - _movePath[2].x), _fXOff);
            else
                mid.x += Mathf.Min(Mathf.Abs(_movePath[0].x - _movePath[2].x), _fXOff);
            _movePath[1] = mid;

            var cfg = FishConfig.dic[fishID];
            var isShow = false;
            // Decided before the tween starts and captured by the completion callback for
            // OnMoveEnd.
            if (cfg.multiple >= 120f || cfg.Id == 21)
            {
                isShow = true;
            }
            transform.DOPath(_movePath, _fMoveDur, PathType.CatmullRom, PathMode.Full3D).SetEase(_ease).SetDelay(_fDelay).OnComplete(() =>
            {
                WelteRoScene.Instance._elemBottom.PlayAddCoinEffect(_strEffectInUI);
                WelteRoScene.Instance.playerData.AddCoin(nCount);
                OnMoveEnd(nCount, isShow);
                OnThingDestroy();
            });

            // The amount label is created now, at the death point in UI camera space, not when the
            // coins arrive.
            var uiPos = posFishDead.GetViewportPointFromWorldPos(WelteRoScene.Instance._camGame);
            var realUIPos = uiPos.GetWorldPosFromViewportPoint(WelteRoScene.Instance._uIRootCamera);
            WelteRoScene.Instance._MainUI._ntf.CreateCoinNum(realUIPos, nCount);
        }

        protected virtual void OnMoveEnd(int nCount, bool isShow)
        {

        }

        public override void OnThingDestroy()
        {
            base.OnThingDestroy();
            ObjectPoolController.Destroy(gameObject);
        }
    }
}
