/*
 * Plays a pulsing overlay for a set duration. PlayAnim starts two endlessly yoyoing tweens: one
 * fades both images between _alphaStart and _alphaEnd, the other scales the second image between
 * _fScaleStart and _fScaleEnd. After fDur seconds the object is deactivated. Deactivation runs
 * OnDisable, which kills both tweens, so disabling the object by any means stops the animation.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

namespace WelteRo
{
    public class Elem_JiSuEffect : MonoBehaviour
    {
        public Image _imgAlpha;
        public Image _imgScaleAlpha;

        public float _alphaStart = 0.8f;
        public float _alphaEnd = 0.2f;
        public float _fAlphaDur = 1;

        public float _fScaleStart = 1;
        public float _fScaleEnd = 1.2f;

        Color _colorAlpah;
        Tweener _twnerAlpha;
        Tweener _twnerScale;
        void OnDisable()
        {
            EndAnim();
        }

        public void PlayAnim(float fDur)
        {
            // Unity cannot start a coroutine on an inactive object, so the object must be active
            // here.
            StartCoroutine(OnPlayAnim(fDur));
        }

        IEnumerator OnPlayAnim(float fDur)
        {
            _colorAlpah = _imgAlpha.color;
            // Only alpha changes; the RGB of _imgAlpha's starting colour is copied to both images.
            // With the defaults, alpha moves from 0.8 to 0.2 in one second and back in the next.
            _twnerAlpha = DOTween.To((x) =>
            {
                _colorAlpah.a = x;
                _imgAlpha.color = _colorAlpah;
                _imgScaleAlpha.color = _colorAlpah;
            }, _alphaStart, _alphaEnd, _fAlphaDur).SetLoops(-1, LoopType.Yoyo);

            _twnerScale = DOTween.To((x) =>
            {
                _imgScaleAlpha.transform.localScale = Vector3.one * x;

            }, _fScaleStart, _fScaleEnd, _fAlphaDur).SetLoops(-1, LoopType.Yoyo);

            yield return new WaitForSeconds(fDur);
            this.gameObject.SetActive(false);
        }

        void EndAnim()
        {
            if (_twnerAlpha != null)
            {
                // Kill(false) stops without jumping to end values, so the images keep their
                // current alpha and scale.
                _twnerAlpha.Kill(false);
            }
            _twnerAlpha = null;
            if (_twnerScale != null)
            {
                _twnerScale.Kill(false);
            }
            _twnerScale = null;
        }
    }
}
