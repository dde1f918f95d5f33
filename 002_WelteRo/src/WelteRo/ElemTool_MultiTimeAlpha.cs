/*
 * Each AddTimeScale call restarts an alpha fade of the image that runs over _fDur seconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WelteRo
{
    public class ElemTool_MultiTimeAlpha : MonoBehaviour
    {
        public Image _img;

        public float _fSrcAlpha;
        public float _fDestAlpha = 1.0f;
        public float _fDur = 1f;

        private float _fCurDur = 0;
        private Color _color;

        public void AddTimeScale()
        {
            _fCurDur = _fDur;
        }

        private void Update()
        {
            if (_fCurDur <= 0)
            {
                return;
            }

            _fCurDur -= Time.deltaTime;

            _color = _img.color;
            // The ratio falls from 1 to 0, so alpha starts at _fDestAlpha and ends at _fSrcAlpha;
            // with 0.2 and 1, a quarter of the way in gives 0.8.
            _color.a = Mathf.Lerp(_fSrcAlpha, _fDestAlpha, Mathf.Clamp01(_fCurDur / _fDur));

            _img.color = _color;
        }
    }
}
