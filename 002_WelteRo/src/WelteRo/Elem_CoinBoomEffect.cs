/*
 * Coin-burst effect that replays all its child animators and particle systems and counts its label
 * up from 0 to a value. SetTargetValue picks a shown mode, with a close button that passes the
 * object to ObjectPoolController.Destroy and two animators stopped after 0.4 s, or a timed mode
 * that uses an AutoDestroy component with a 1.5 s period.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using evleren;
using DG.Tweening;
using DG.Tweening.Core;

namespace WelteRo
{
    public class Elem_CoinBoomEffect : MonoBehaviour
    {
        public Text _lbValue;
        public float _fDur;
        public Button _buCloseButton;
        public UnityEngine.Animator bqk;
        public UnityEngine.Animator bqz;
        private Animator[] _tors;
        private ParticleSystem[] _pars;

        void Awake()
        {
            // Children are collected once here, so any added later are not replayed.
            _tors = GetComponentsInChildren<Animator>();
            _pars = GetComponentsInChildren<ParticleSystem>();
        }

        public void CloseEffectButtonOnClick()
        {
            ObjectPoolController.Destroy(gameObject);
        }

        public void SetTargetValue(int nValue, bool isShow)
        {
            RePlayAnim();
            if (isShow)
            {
                _buCloseButton.gameObject.SetActive(true);
                StartCoroutine(StopAnimation());
                // Removes an AutoDestroy left from an earlier timed call so the shown effect waits
                // for the close button; the timed mode adds one only when missing.
                if (gameObject.GetComponent<AutoDestroy>() != null) {
                    Destroy (gameObject.GetComponent<AutoDestroy> ());
                }
            }
            else
            {
                _buCloseButton.gameObject.SetActive(false);
                if (gameObject.GetComponent<AutoDestroy>() == null)
                {
                    gameObject.AddComponent<AutoDestroy>().m_period = 1.5f;
                }
                      
            }
            // DOTween drives a float from 0 to nValue over _fDur, truncated to an int for the
            // label on each update.
            DOTween.To((v) =>
            {
                _lbValue.text = ((int)v).ToString();
            },
                0,
                nValue,
                _fDur);
        }
        IEnumerator StopAnimation()
        {
            yield return new WaitForSeconds(0.4f);
            bqk.Stop();
            bqz.Stop();
        }
        public void RePlayAnim()
        {
            for (int i = 0; i < _tors.Length; i++)
            {
                _tors[i].Rebind();
            }
            for (int j = 0; j < _pars.Length; j++)
            {
                // Simulate with restart rewinds each system and its children to the start before
                // Play, so a reused effect begins from its first frame.
                _pars[j].Simulate(0f, true, true);
                _pars[j].Play();
            }
           
        }
    }
}
