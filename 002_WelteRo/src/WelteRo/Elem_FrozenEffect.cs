/*
 * Shows a dissolve-shader frost overlay while the game reports a freeze. The freeze event turns it
 * on or off. While on, Update gives the shader the real time elapsed since the freeze began and
 * the dissolve speed each frame. Starting also calls AddTimeScale on the alpha helper.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace WelteRo
{
    public class Elem_FrozenEffect : MonoBehaviour
    {
        public Image _imgFrozen;
        public ElemTool_MultiTimeAlpha _imgAlpha;
        public float _DissolveSpeed = 1.0f;
        private float _fStartTime;
        bool _bStart;
        // Use this for initialization
        void Start()
        {
            WelteRoScene.Instance._welteRoGame._event._eventOnGameFreeze += this._event__eventOnGameFreeze;
            // The image material's shader is replaced by the dissolve shader once, at Start.
            _imgFrozen.material.shader = Global.Instance.FindShader(ShaderType.Dissove);
        }

        void OnDestroy()
        {
            WelteRoScene.Instance._welteRoGame._event._eventOnGameFreeze -= this._event__eventOnGameFreeze;
        }

        private void _event__eventOnGameFreeze(bool bEnter)
        {
            if (bEnter)
            {
                this.PlayFrozen();
            }
            else
            {
                this.CloseFrozen();
            }
        }

        // Update is called once per frame
        void Update()
        {
            
            if (_bStart)
            {
                // Real time is used, so changes to Time.timeScale do not affect the effect.
                // Example: a freeze begun 1.5 seconds ago gives _TimeOff 1.5.
                _imgFrozen.material.SetFloat("_TimeOff", Time.realtimeSinceStartup - _fStartTime);
                _imgFrozen.material.SetFloat("_DissolveSpeed", _DissolveSpeed);
            }
        }

        void PlayFrozen()
        {
            _imgFrozen.enabled = true;
            _fStartTime = Time.realtimeSinceStartup;
            _bStart = true;
            _imgAlpha.AddTimeScale();
        }

        void CloseFrozen()
        {
            _imgFrozen.enabled = false;
            // Closing only hides the image and stops updates. The next PlayFrozen restarts the
            // clock from zero.
            _bStart = false;
        }
    }
}
