/*
 * Global state that watches for player inactivity. On entry it reads the AFK limit and warning
 * lead time from game config and zeroes the idle timer. It also subscribes to cannon fire, skill
 * cast requests and cannon level changes, and each of these resets the timer. Execute adds frame
 * time and checks the limit. Exit removes the same three handlers.
 */
using evleren;
using UnityEngine;

namespace WelteRo
{
    public class WelteRoState_Global : FSMState<WelteRoGame, WelteRoGame.State>
    {
        public override WelteRoGame.State StateID { get { return WelteRoGame.State.Global; } }
        
        private float _fCheckAFKDur;

        /// <summary>
        /// Defaults that apply only until Enter replaces them with config values 0 and 1.
        /// </summary>
        float _fAFKDur = 300f;
        float _fSendEventLeftTime = 5f;
        public override void Enter()
        {
            base.Enter();
            _fAFKDur = GameDefine.dic[Define.GameDefineID_FishingPlayerAFKCheckDur].defineNum[0];
            _fSendEventLeftTime = GameDefine.dic[Define.GameDefineID_FishingPlayerAFKCheckDur].defineNum[1];
            ResetCheckAFKDur();
            WelteRoScene.Instance.cannonData._event._eventOnFire += OnCannonFire;
            WelteRoScene.Instance.skillManager._event._eventOnReqCastSkill += _event__eventOnReqCastSkill;
            WelteRoScene.Instance.cannonData._event._eventOnChangeLevel += _event__eventOnChangeLevel;
        }

        public void ResetCheckAFKDur()
        {
            _fCheckAFKDur = 0;
        }

        private void _event__eventOnChangeLevel(int nCurLv)
        {
            ResetCheckAFKDur();
        }

        private void _event__eventOnReqCastSkill(int nSkillID)
        {
            ResetCheckAFKDur();
        }

        private void OnCannonFire()
        {
            ResetCheckAFKDur();
        }

        void Update_CheckAFK()
        {
            _fCheckAFKDur += Time.deltaTime;
            // Fires ahead of the limit by the lead time: with 300 and 5, the event is raised once
            // idle time reaches 295 seconds. The timer then resets, so a further event needs
            // another 295 idle seconds.
            if (_fCheckAFKDur + _fSendEventLeftTime >= _fAFKDur)
            {
                ResetCheckAFKDur();
                entity._event.OnPlayerAFKEvent();
            }
        }

        public override void Execute()
        {
            base.Execute();
            Update_CheckAFK();
        }

        public override void Exit()
        {
            base.Exit();
            WelteRoScene.Instance.cannonData._event._eventOnFire -= OnCannonFire;
            WelteRoScene.Instance.skillManager._event._eventOnReqCastSkill -= _event__eventOnReqCastSkill;
            WelteRoScene.Instance.cannonData._event._eventOnChangeLevel -= _event__eventOnChangeLevel;
        }
    }
}
