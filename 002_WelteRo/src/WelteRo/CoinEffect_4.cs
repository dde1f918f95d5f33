/*
 * Replaces CoinEffect_3's end-of-flight step: OnMoveEnd does not call the base. So instead of the
 * coin circle it spawns a coin boom effect under the main UI and passes it the amount and isShow.
 */
using evleren;
using UnityEngine;

namespace WelteRo
{
    /// <summary>
    /// FishingCoinEffect_3 + 跳数字
    /// </summary>
    public class CoinEffect_4 : CoinEffect_3
    {
        public string _strSpecialEffect = "coin/coin_boom";
        protected override void OnMoveEnd(int nCount, bool isShow)
        {
            OneShotEffectMgr.Instance().OneShotParticleEffect(ToolsUseful.Hash("name", _strSpecialEffect, "folder",
                Define.PathName_Fishing, "bindPoint",
                WelteRoScene.Instance._MainUI.transform, "position", Vector3.zero, "destroyAuto", false),
                null,
                (goEffect) =>
                {
                    var comp = goEffect.GetComponent<Elem_CoinBoomEffect>();
                    // Skipped when the spawned object has no Elem_CoinBoomEffect.
                    if (comp != null)
                    {
                        comp.SetTargetValue(nCount, isShow);
                    }
                });
        }
    }
}
