/*
 * Each AddTimeScale call restarts a scale animation over _fDur seconds; as the remaining-time
 * ratio falls from 1 to 0, the scale moves from _destScale to exactly _srcScale.
 */
using UnityEngine;

namespace WelteRo
{
    public class ElemTool_MultiTimeScale : MonoBehaviour
    {
        public Vector3 _srcScale = Vector3.one;

        public Vector3 _destScale = Vector3.one;

        public float _fDur = 1f;
        private float _fCurDur = 0;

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

            transform.localScale = Vector3.Lerp(_srcScale, _destScale, Mathf.Clamp01(_fCurDur / _fDur));
        }
    }
}
