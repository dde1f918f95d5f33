/*
 * Tracks the player cannon's level and shotgun flag, and announces firing, level changes,
 * auto-fire and auto-aim through FishingCannonEvent. Level changes always go through
 * OnSetCannonLv. In local mode a made-up response is applied at once; otherwise a request is sent
 * through FishingResolveData. The level only changes when the response carries the no-error code,
 * after which the power cannon is reset and subscribers are told.
 */
using protocol;

namespace WelteRo
{
    public class FishingCannon
    {
        /// <summary>
        /// Relays cannon actions to subscribers; each raise method does nothing when no handler is
        /// attached.
        /// </summary>
        public class FishingCannonEvent
        {
            public delegate void OnFire();

            public delegate void OnChangeLevel(int nCurLv);

            public delegate void OnChangeAutoFiring(bool bAuto,float fDur);

            public delegate void OnChangeAutoAim(bool bAuto);

            public event OnFire _eventOnFire;

            public event OnChangeLevel _eventOnChangeLevel;

            public event OnChangeAutoFiring _eventOnChangeAutoFiring;

            public event OnChangeAutoAim _eventOnChangeAutoAim;

            public void OnFireEvent()
            {
                if (_eventOnFire != null)
                    _eventOnFire();
            }

            public void OnChangeLevelEvent(int nCurLv)
            {
                if (_eventOnChangeLevel != null)
                    _eventOnChangeLevel(nCurLv);
            }

            public void OnChangeAutoFiringEvent(bool bAuto,float fDur)
            {
                if (_eventOnChangeAutoFiring != null)
                    _eventOnChangeAutoFiring(bAuto,fDur);
            }

            public void OnChangeAutoAimEvent(bool bAuto)
            {
                if (_eventOnChangeAutoAim != null)
                    _eventOnChangeAutoAim(bAuto);
            }
        }

        public FishingCannonEvent _event = new FishingCannonEvent();
        int _nLevel;
        public int Level
        {
            get { return _nLevel; }
        }

        bool _isShotGun;   //是否霰弹枪
        public bool IsShotGun
        {
            get { return _isShotGun; }
            set { _isShotGun = value; }
        }

        /// <summary>
        /// Resets the level to 0 without raising a level-change event.
        /// </summary>
        public void Init()
        {
            _nLevel = 0;
        }

        /// <summary>
        /// Only raises the event; the cannon keeps no auto-fire state of its own.
        /// </summary>
        public void ChangeToAutoFiring(bool bAuto,float fDur)
        {
            _event.OnChangeAutoFiringEvent(bAuto, fDur);
        }

        public void ChangeToAutoAim(bool bAutoAim)
        {
            _event.OnChangeAutoAimEvent(bAutoAim);
        }

        /// <summary>
        /// Only raises the fire event; the price argument is not read here.
        /// </summary>
        public void OnFire(int nPrice)
        {
            _event.OnFireEvent();
        }

        public void Req_ChangetCannonLevel(int nLv)
        {
            if (WelteRoScene.Instance.Fishinglocal)
            {
                // Local mode builds a response with error code 0 and the requested level, and runs
                // it through the same path a server reply would take.
                CMD_S_ChangeCannonLv temp = new CMD_S_ChangeCannonLv(null);
                temp.nErrorCode = 0;
                temp.nCurLv = nLv;
                OnSetCannonLv(temp);
            }
            else
            {
                Singleton<FishingResolveData>.Instance.Req_ChangeCannonLv(nLv);
            }
            
        }

       public void OnSetCannonLv(CMD_S_ChangeCannonLv data)
        {
            // Responses with any other error code leave the level, the power cannon and the
            // subscribers untouched.
            if (data.nErrorCode == (int) protocol.Common.ErrorCode.ERROR_CODE_GLOBAL_NO_ERROR)
            {
                _nLevel = data.nCurLv;
                // The reset runs after the new level is stored, and before subscribers hear of the
                // change.
                Singleton<FishingResolveData>.Instance.ResetPowerCanno();
                _event.OnChangeLevelEvent(_nLevel);
            }
        }
    }
}
