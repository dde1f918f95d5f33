/*
 * Extends CoinEffect_2 with a one-shot particle effect at the path start and a camera shake. After
 * the coins land it sets the main UI coin circle to the amount.
 */
using DG.Tweening;
using evleren;
using UnityEngine;

namespace WelteRo
{
    /// <summary>
    /// CoinEffect_2 + 中间球问题
    /// </summary>
    public class CoinEffect_3 : CoinEffect_2
    {
        public string _strEffectName = "coin/daliang_effect";
        protected override void Awake()
        {
            base.Awake();
        }
        public override void PlayMove(Vector3 posFishDead, int nCount, int fishID)
        {
            base.PlayMove(posFishDead, nCount, fishID);
            // Must follow base.PlayMove, which fills _movePath[0] with the start point.
            OneShotEffectMgr.Instance().OneShotParticleEffect(ToolsUseful.Hash("name", _strEffectName, "folder", Define.PathName_Fishing, "position", _movePath[0]), null);
            WelteRoScene.Instance._camShake.DoShake();
        }
        protected override void OnMoveEnd(int nCount, bool isShow)
        {
            base.OnMoveEnd(nCount, isShow);
            WelteRoScene.Instance._MainUI._coinCircleEffect.SetTargetValue(nCount);
        }
    }
}
