/*
 * Shows a text notice fully opaque, fades its CanvasGroup alpha linearly to 0 over _fDur seconds,
 * then deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WelteRo
{
    public class ElemNtf_Notice : MonoBehaviour
    {
        public Text _text;

        public float _fDur = 1.0f;
        private float _fCurDur;

        private CanvasGroup _canvas;

        private void Awake()
        {
            _canvas = GetComponent<CanvasGroup>();
            _canvas.alpha = 0;
        }

        public void ShowNotice(string strText)
        {
            _text.text = strText;
            _canvas.alpha = 1;

            _fCurDur = _fDur;
        }

        private void Update()
        {
            // Until ShowNotice sets a duration the countdown is 0, so the first Update on an
            // active object hides it.
            if (_fCurDur <= 0f)
            {
                if (gameObject.activeInHierarchy == true)
                {
                    gameObject.SetActive(false);
                }
                return;
            }

            _fCurDur -= Time.deltaTime;
            _canvas.alpha = Mathf.Lerp(0, 1.0f, Mathf.Clamp01(_fCurDur / _fDur));
        }
    }
}
