/*
 * Shows the cannon's body as one of several Spine skeletons found under this object, with only the
 * selected one active, and plays its ready, stand and fire animations. InitBodyAnim must run
 * first, because it fills the skeleton array that every other method indexes with
 * _nCurAnimBodyIndex. SwitchAnimBody picks the skeleton, queues ready and then a looping stand,
 * and passes that skeleton's Spine event names to the caller's callback. PlayFire and PlayStand
 * then drive track 0, and IsPlayingFire and _bIsStanding record which of the two was last started.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;
using Spine;

namespace WelteRo
{
    public class CannonBodyAnimCtrler : MonoBehaviour
    {
        /// <summary>
        /// Sound id handed to the sound controller each time the switch effect plays.
        /// </summary>
        public int _nSwitchSound = 15;
        public Transform _effectSwitchBody;

        private float _fShootTimeScale = 1.0f;

        private SkeletonGraphic[] _skAnimBody;
        private int _nCurAnimBodyIndex;

        private System.Action<string> _actionOnEventProcesser;

        private bool _bIsPlayingFire;
        public bool IsPlayingFire
        {
            get { return _bIsPlayingFire; }
            set { _bIsPlayingFire = value; }
        }

        private bool _bIsStanding;

        public float ShootTimeScale
        {
            get => _fShootTimeScale;
            set => _fShootTimeScale = value;
        }

        public void InitBodyAnim()
        {
            _effectSwitchBody.gameObject.SetActive(false);
            // Passing true includes inactive children, so skeletons hidden in the scene are still
            // collected; their order in the array decides which skeleton a given nLv selects in
            // SwitchAnimBody.
            _skAnimBody = GetComponentsInChildren<SkeletonGraphic>(true);
            _bIsPlayingFire = false;

            // 切换材质
            for (int weaponLevel = 0; weaponLevel < _skAnimBody.Length; weaponLevel++)
            {
                _skAnimBody[weaponLevel].material.shader = Global.Instance.FindShader(ShaderType.Spine_Skeleton);
                // Every skeleton starts hidden; only SwitchAnimBody shows one.
                _skAnimBody[weaponLevel].gameObject.SetActive(false);
                _skAnimBody[weaponLevel].Initialize(true);
            }
        }

        private void PlaySwitchEffect()
        {
            // Turning the effect off first makes the SetActive(true) below take effect again even
            // while the effect is still showing, so it restarts.
            _effectSwitchBody.gameObject.SetActive(false);

            _effectSwitchBody.gameObject.SetActive(true);

            WelteRoSoundCtrler.Instance.PlaySFX(_nSwitchSound);
        }

        public void PlayFire()
        {
            _bIsPlayingFire = true;
            _bIsStanding = false;

            // Removing the handler before adding it keeps a single End handler on the skeleton,
            // however many times PlayFire is called.
            _skAnimBody[_nCurAnimBodyIndex].AnimationState.End -= AnimationState_End;
            TrackEntry trackEntry = _skAnimBody[_nCurAnimBodyIndex].AnimationState.SetAnimation(0, Define.Str_CannonAnimName_Fire, false);
            _skAnimBody[_nCurAnimBodyIndex].AnimationState.End += AnimationState_End;
            // The time scale applies only to this fire entry, not to stand or ready animations
            // played later.
            trackEntry.TimeScale = _fShootTimeScale;

            // Exact float comparison: any scale other than exactly 1.0, such as 1.5, selects the
            // second sound.
            if (_fShootTimeScale == 1.0f)
            {
                WelteRoSoundCtrler.Instance.PlaySFX(16);
            }
            else
            {
                WelteRoSoundCtrler.Instance.PlaySFX(17);
            }
        }

        private void AnimationState_End(Spine.AnimationState state, int trackIndex)
        {
            // Clears the flag only if track 0's current animation is the fire animation at the
            // moment End is raised.
            if (state.GetCurrent(0).Animation.Name.CompareTo(Define.Str_CannonAnimName_Fire) == 0)
            {
                _bIsPlayingFire = false;
            }
        }

        public void PlayStand()
        {
            // The guard stops repeated calls from restarting the looping stand animation; PlayFire
            // clears it.
            if (_bIsStanding == false)
            {
                _skAnimBody[_nCurAnimBodyIndex].AnimationState.SetAnimation(0, Define.Str_CannonAnimName_Stand, true);
                _bIsStanding = true;
            }
        }

        public void SwitchAnimBody(int nLv, bool bPlaySwitchEffect, System.Action<string> actionOnEvent)
        {
            if (bPlaySwitchEffect)
            {
                PlaySwitchEffect();
            }

            // The old skeleton is hidden and its Event handler removed before the index changes,
            // so its events no longer reach the callback.
            _skAnimBody[_nCurAnimBodyIndex].gameObject.SetActive(false);
            _skAnimBody[_nCurAnimBodyIndex].AnimationState.Event -= AnimationState_Event;

            _nCurAnimBodyIndex = nLv;

            // Out-of-range levels fall back to the first skeleton; for example, nLv 5 with three
            // skeletons gives index 0.
            if (_nCurAnimBodyIndex < 0 || _nCurAnimBodyIndex >= _skAnimBody.Length)
            {
                _nCurAnimBodyIndex = 0;
            }

            _skAnimBody[_nCurAnimBodyIndex].gameObject.SetActive(true);

            // AddAnimation queues behind whatever is already on track 0, so ready plays once and
            // then stand loops.
            _skAnimBody[_nCurAnimBodyIndex].AnimationState.AddAnimation(0, Define.Str_CannonAnimName_Ready, false, 0);
            _skAnimBody[_nCurAnimBodyIndex].AnimationState.AddAnimation(0, Define.Str_CannonAnimName_Stand, true, 0);
            _skAnimBody[_nCurAnimBodyIndex].AnimationState.Event += AnimationState_Event;

            // The new callback replaces the previous one; if it is null, AnimationState_Event
            // drops every event.
            _actionOnEventProcesser = actionOnEvent;
            _bIsPlayingFire = false;
        }

        private void AnimationState_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
        {
            if (_actionOnEventProcesser != null)
            {
                _actionOnEventProcesser.Invoke(e.Data.Name);
            }
        }
    }
}
