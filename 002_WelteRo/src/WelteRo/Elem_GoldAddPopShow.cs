/*
 * Queues gold gains and shows them one at a time as "+N", fading the label out over _fShowDur
 * seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


namespace WelteRo
{
    public class Elem_GoldAddPopShow : MonoBehaviour
    {
        public Text _lbGold;

        public float _fShowDur = 1.0f;
        private float _fSrcAlpha;
        private float _fDestAlpha = 1.0f;
        private Color _color;

        private float _fCurDur;
        private Queue<int> _queGold = new Queue<int>();

        public void AddShowGold(int nGold)
        {
            _queGold.Enqueue(nGold);
        }

        void Update()
        {
            // One queued value is taken per frame and each restarts the fade. A burst of values
            // therefore flashes through quickly and the last one stays.
            if (_queGold.Count > 0)
            {
                int nGold = _queGold.Dequeue();
                _fCurDur = _fShowDur;
                _lbGold.text = "+"+nGold;
            }

            if (_fCurDur <= 0)
            {
                return;
            }
            _fCurDur -= Time.deltaTime;
            _color = _lbGold.color;
            // _fSrcAlpha is never assigned, so it is 0. Alpha starts at _fDestAlpha (1) with the
            // ratio at 1 and falls linearly to 0. Halfway through a one-second show, alpha is 0.5.
            _color.a = Mathf.Lerp(_fSrcAlpha, _fDestAlpha, Mathf.Clamp01(_fCurDur / _fShowDur));
            _lbGold.color = _color;
        }
    }
}
