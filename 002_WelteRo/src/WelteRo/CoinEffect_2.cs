/*
 * Coin effect that treats its child coins as a pool. Awake caches the coins and their local
 * positions. Each PlayMove hides and resets every coin, shows a random subset with their
 * animations, then runs the base flight. The reset is needed because each coin's own animation
 * tweens it to local zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using evleren;

namespace WelteRo
{
    public class CoinEffect_2 : BaseCoinEffect
    {
        FireThing_FishingCoin[] _coins;
        Vector3[] _srcPos;
        public float _fMinCountRatio = 0.5f;
        public float _fMaxCountRatio = 1f;
        List<int> _shuffLst = new List<int>();
        protected virtual void Awake()
        {
            _coins = GetComponentsInChildren<FireThing_FishingCoin>();
            _srcPos = new Vector3[_coins.Length];
            for (int i = 0; i < _coins.Length; i++)
            {
                _srcPos[i] = _coins[i].transform.localPosition;
            }
        }
        public override void OnThingCreate(BaseFirePoint pt)
        {
            base.OnThingCreate(pt);
        }
        public override void PlayMove(Vector3 posFishDead, int nCount, int fishId)
        {
            for (int i = 0; i < _coins.Length; i++)
            {
                _coins[i].gameObject.SetActive(false);
                _coins[i].transform.localPosition = _srcPos[i];
            }
            ShowRandomCoin();
            base.PlayMove(posFishDead, nCount, fishId);
        }
        void ShowRandomCoin()
        {
            int minCount = (int)(_coins.Length * _fMinCountRatio);
            int maxCount = (int)(_coins.Length * _fMaxCountRatio);
            // Integer Random.Range excludes the maximum: 10 coins with ratios 0.5 and 1 give 5 to
            // 9 coins, and equal bounds give exactly that bound.
            int randCount = UnityEngine.Random.Range(minCount, maxCount);
            _shuffLst.Clear();
            for (int i = 0; i < _coins.Length; i++)
            {
                _shuffLst.Add(i);
            }
            // Shuffling the index list makes the first randCount entries distinct coins.
            ToolsUseful.Shuffle(_shuffLst);
            for (int i = 0; i < randCount; i++)
            {
                _coins[_shuffLst[i]].gameObject.SetActive(true);
                _coins[_shuffLst[i]].PlayCoinAnim();
            }
        }
    }
}
