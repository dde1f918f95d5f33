/*
 * DoShake saves the rest position only when no shake is running, so a call mid-shake restarts the
 * fade around the same point; Update scales a random jolt by the fraction of time left, then snaps
 * back.
 */
using UnityEngine;

namespace WelteRo
{
    /// <summary>DoShake jolts the camera around its rest position for _fDur seconds, fading out.</summary>
    public class CameraShake : MonoBehaviour
    {
        public float _fDur = 0.5f;
        public float _fAmount = 0.3f;
        float _fLeft;
        Vector3 _vRestPos;

        public void DoShake()
        {
            if (_fLeft <= 0f) _vRestPos = transform.localPosition;
            _fLeft = _fDur;
        }

        void Update()
        {
            if (_fLeft <= 0f) return;
            _fLeft -= Time.deltaTime;
            transform.localPosition = _fLeft > 0f ? _vRestPos + Random.insideUnitSphere * _fAmount * (_fLeft / _fDur) : _vRestPos;
        }
    }
}
