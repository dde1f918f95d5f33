/*
 * Plays one coin's appear animation, swaps to the showing animation when it ends, waits half a
 * second more, then tweens the coin to local zero. The first wait uses the appear animator's
 * current state length on layer 0.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using System.Collections;

namespace WelteRo
{
    public class FireThing_FishingCoin : MonoBehaviour
    {
        public Animator _animAppear;
        public Animator _animShowing;
        public Ease _moveToZeroEase = Ease.Linear;
        float _moveToZeroDelay = 0.6f;
        public void PlayCoinAnim()
        {
            StartCoroutine(OnPlayCoinAnim());
        }
        IEnumerator OnPlayCoinAnim()
        {
            _animShowing.gameObject.SetActive(false);
            _animAppear.gameObject.SetActive(true);
            yield return new WaitForSeconds(_animAppear.GetCurrentAnimatorStateInfo(0).length);
            _animAppear.gameObject.SetActive(false);
            _animShowing.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            // Because the coin ends at local zero, CoinEffect_2 restores its position before
            // reuse.
            transform.DOLocalMove(Vector3.zero, 0.8f).SetEase(_moveToZeroEase).SetDelay(_moveToZeroDelay);
        }
    }
}
