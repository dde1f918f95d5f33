/*
 * Coin effect that starts its single assigned coin's animation when it is created.
 */
using DG.Tweening;
using UnityEngine;

namespace WelteRo
{
    public class CoinEffect_1 : BaseCoinEffect
    {
        public FireThing_FishingCoin _coin;
        public override void OnThingCreate(BaseFirePoint pt)
        {
            base.OnThingCreate(pt);
            _coin.PlayCoinAnim();
        }
    }
}
