/*
 * Shows a value label with an effect body for _fDur seconds. Calling SetTargetValue again stops
 * the running coroutine by name and restarts it, toggling the body off and on so its effects
 * replay, and the new timer replaces the old one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

namespace WelteRo
{
    public class Elem_CoinCircleEffect : MonoBehaviour
    {
        public Text _lbValue;
        public Transform _trEffectBody;
        public float _fDur = 3;

        void Awake()
        {
            _trEffectBody.gameObject.SetActive(false);
        }

        public void SetTargetValue(int nValue)
        {
            StopCoroutine("OnSetTargetValue");
            StartCoroutine("OnSetTargetValue", nValue);
        }

        IEnumerator OnSetTargetValue(int nValue)
        {
            _lbValue.text = nValue.ToString();
            _trEffectBody.gameObject.SetActive(false);
            _trEffectBody.gameObject.SetActive(true);
            yield return new WaitForSeconds(_fDur);
            _trEffectBody.gameObject.SetActive(false);
        }
    }
}
