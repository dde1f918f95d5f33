/*
 * Shows a coin number that grows from a fifth of its size to full scale over _fDur seconds, using
 * the scale ease.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace WelteRo
{
    public class ElemNtf_CoinNum : MonoBehaviour
    {
        public Text _text;
        public float _fYOff = 30;
        public Ease _easeTypeMove = Ease.InSine;
        public Ease _easeTypeScale = Ease.InSine;
        public float _fDur = 0.5f;

        private Vector3[] _posTween = new Vector3[3];

        private void Awake()
        {

        }

        public void SetNum(int nNum)
        {
            // Builds three local positions: the start, the start raised by _fYOff, and the start
            // again; for example, y 100 with an offset of 30 gives 100, 130, 100.
            _posTween[0] = transform.localPosition;
            _posTween[2] = transform.localPosition;

            _posTween[1] = _posTween[0];
            _posTween[1].y += _fYOff;

            _text.text = nNum.ToString();

            PlayAnim(nNum);
        }

        private void PlayAnim(int nNum)
        {
            transform.localScale = Vector3.one * 0.2f;
            transform.DOScale(Vector3.one, _fDur).SetEase(_easeTypeScale);
        }
    }
}
