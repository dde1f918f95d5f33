using UnityEngine;

namespace WelteRo
{
    /// <summary>
    /// A cooldown of a length in milliseconds, timed by the clock values given to Update (seconds);
    /// it starts counting at the first Update after StartCooldown. A length of 0 is finished at once.
    /// </summary>
    public class ActionCD
    {
        float _fDur;
        float _fStart = -1f;
        float _fNow;

        public bool IsFinished { get { return _fDur <= 0f || (_fStart >= 0f && _fNow - _fStart >= _fDur); } }

        public void StartCooldown(float fDurMs)
        {
            _fDur = fDurMs / 1000f;
            _fStart = -1f;
        }

        public void Update(float fNow)
        {
            if (_fStart < 0f) _fStart = fNow;
            _fNow = fNow;
        }

        public float GetLeftPercent()
        {
            if (_fDur <= 0f || _fStart < 0f) return _fDur <= 0f ? 0f : 1f;
            return Mathf.Clamp01(1f - (_fNow - _fStart) / _fDur);
        }
    }
}
