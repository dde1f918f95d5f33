/*
 * Cannon turret that ties scene data to its visuals and firing. Awake builds a three-state machine
 * and the body animation, Start subscribes to game and data events and initializes the fire and
 * rotate controllers, and OnDestroy unsubscribes. Level, interval, auto-fire and auto-aim changes
 * arrive as events from WelteRoScene's cannonData and playerData and are passed to the animation
 * controller or the two controllers. While IsFiring is set, each frame without a running fire
 * animation checks coins and calls cannonData.OnFire; the bullet itself leaves _firePoint when the
 * body animation raises the shoot event.
 */
using UnityEngine;
using evleren;

namespace WelteRo
{
    public class Elem_Cannon : FSMMono<Elem_Cannon, Elem_Cannon.State>
    {
        public Camera seeWhereRotateCamera;

        #region FSM相关

        public enum State
        {
            Init,
            Normal,
            Pause
        }

        /// <summary>
        /// One instance per state, owned by the cannon and registered in FSMInit.
        /// </summary>
        ElemCannonState_Init _stateInit = new ElemCannonState_Init();
        ElemCannonState_Normal _stateNormal = new ElemCannonState_Normal();
        ElemCannonState_Pause _statePause = new ElemCannonState_Pause();

        public override void FSMInit()
        {
            base.FSMInit();
            FSM = new FiniteStateMachine<Elem_Cannon, State>(this);
            FSM.RegisterState(_stateInit);
            FSM.RegisterState(_stateNormal);
            FSM.RegisterState(_statePause);
        }

        #endregion

        public FirePoint_Bullet _firePoint;
        /// <summary>
        /// Mirrors the level last applied by OnSetLv; OnAddLv and OnSubLv request one above or
        /// below it.
        /// </summary>
        [HideInInspector]
        public int _nLv;

        /// <summary>
        /// Cost found by the last coin check; CheckAndFire passes it to cannonData.OnFire.
        /// </summary>
        int _nCostCoin;

        public CannonBodyAnimCtrler _animCtrler;

        /// <summary>
        /// Plain objects created with the cannon; Start hands them the cannon through Init and
        /// Update ticks them every frame.
        /// </summary>
        CannonFireController _fireCtrl = new CannonFireController();
        CannonRotateController _rotateCtrl = new CannonRotateController();

        public CannonFireController fireCtrl
        {
            get { return _fireCtrl; }
        }

        public CannonRotateController rotateCtrl
        {
            get { return _rotateCtrl; }
        }

        public GameObject _cannoEffect;

        public void OpenAnimAt(bool bOpen)
        {
            // Shows or hides the aim marker and starts its circle fade-in or fade-out.
            _animAt.gameObject.SetActive(bOpen);
            _animAt.RotateCircleProcess(bOpen);
        }
        public Elem_AimAt _animAt;

        void Awake()
        {
            // The machine is built here, before Start registers the game-init handler that first
            // calls ChangeState.
            FSMInit();
            _animCtrler.InitBodyAnim();
        }

        void Start()
        {
            RegisterEvent();
            _fireCtrl.Init(this);
            _rotateCtrl.Init(this);
        }

        void OnDestroy()
        {
            UnRegisterEvent();
        }

        bool _bIsFiring = false;

        public bool IsFiring
        {
            get
            {
                return _bIsFiring;
            }

            set
            {
                _bIsFiring = value;
            }
        }
        void Update()
        {
            // Order each frame: state machine, fire controller, rotate controller, then
            // Update_Fire, all inside one profiler sample.
            ProfilerSample.BeginSample("CannonUpdate");
            FSMUpdate();
            _fireCtrl.Update();
            _rotateCtrl.Update();
            Update_Fire();
            ProfilerSample.EndSample();
        }
        //注册事件
        void RegisterEvent()
        {
            // Each subscription has a matching removal in UnRegisterEvent; a new event added here
            // needs one there too, or the handler outlives the cannon.
            WelteRoScene.Instance._welteRoGame._event._eventOnGameInit += _event__eventOnGameInit;
            WelteRoScene.Instance.cannonData._event._eventOnChangeLevel += _event__eventOnChangeLevel;
            WelteRoScene.Instance.playerData._event._eventOnChangeShootInterval += _event__eventOnChangeShootInterval;
            WelteRoScene.Instance.cannonData._event._eventOnChangeAutoFiring += _event__eventOnChangeAutoFiring;
            WelteRoScene.Instance.cannonData._event._eventOnChangeAutoAim += _event__eventOnChangeAutoAim;
            WelteRoScene.Instance.cannonData._event._eventOnFire += _event__eventOnFire;

        }

        void _event__eventOnFire()
        {
            _animCtrler.PlayFire();
        }
        public void OnAddLv()
        {
            // Only requests the change with no range check here; the level is applied when the
            // change-level event reaches OnSetLv.
            WelteRoScene.Instance.cannonData.Req_ChangetCannonLevel(_nLv + 1);
        }
        public void OnSubLv()
        {
            WelteRoScene.Instance.cannonData.Req_ChangetCannonLevel(_nLv - 1);
        }
        //切换砲台表现
        public void OnSetLv(int nLv, bool bSwitchEffect = true)
        {
            // The level goes to the fire point and the body animation, and AnimationState_Event is
            // handed over as the animation-event callback.
            _nLv = nLv;
            _firePoint.Lv = _nLv;
            _animCtrler.SwitchAnimBody(nLv, bSwitchEffect, AnimationState_Event);
        }

        private void AnimationState_Event(string strEventName)
        {
            // Only the event named Define.Str_CannonShootEventName launches a bullet, so it leaves
            // at that point in the fire animation.
            if (strEventName.CompareTo(Define.Str_CannonShootEventName) == 0)
            {
                _firePoint.Fire();
            }
        }

        void _event__eventOnGameInit()
        {
            ChangeState(State.Init);
        }

        void _event__eventOnChangeShootInterval(float fShootInterval)
        {
            // The value named shoot interval is used directly as the animation's ShootTimeScale.
            _animCtrler.ShootTimeScale = fShootInterval;
        }


        void _event__eventOnChangeLevel(int nCurLv)
        {
            OnSetLv(nCurLv, true);
        }

        void _event__eventOnChangeAutoFiring(bool bAuto, float fDur)
        {
            if (bAuto)
            {
                _fireCtrl.ChangeToAutoFile(fDur);
            }
            else
            {
                // Turning auto-fire off returns to NormalFire only when the fire controller
                // reports it is not auto-firing; otherwise its current state stays.
                if (!_fireCtrl.CheckIsAutoFiring())
                {
                    _fireCtrl.ChangeState(CannonFireController.State.NormalFire);
                }
            }
        }
        // 是不是开启锁定机制
        void _event__eventOnChangeAutoAim(bool bAuto)
        {
            if (bAuto)
            {
                _rotateCtrl.ChangeState(CannonRotateController.State.AutoAim);
            }
            else
            {
                _rotateCtrl.ChangeState(CannonRotateController.State.Manual);
            }
        }

        public void RotateLookTo(Vector3 posTargetInUIWorld)
        {
            // Matching z keeps the direction in the screen plane.
            posTargetInUIWorld.z = this.transform.position.z;
            Vector3 dir = ToolsUseful.LookDir(this.transform.position, posTargetInUIWorld);
			// Vector3.Angle is unsigned, so the limit applies equally left and right; a target
			// straight to the side is 90 degrees and is ignored when the limit is below 90.
			float ANGLE = Vector3.Angle (Vector3.up, dir);
			if (ANGLE > GameDefine.dic [Define.GameDefineID_CannonAngleLimit].defineNum [0]) {
				return;
			}
            // LookRotation with forward as the view axis turns the cannon's up axis toward dir.
            transform.rotation = Quaternion.LookRotation(Vector3.forward, dir);
        }

        public void RotateLookToTouchPoint(Vector3 screenPoint)
        {
            // The touch is converted through the UI camera so it lies in the same space as the
            // cannon.
            Vector3 posTargetInUIWorld = ToolsUseful.GetWorldPos(screenPoint, WelteRoScene.Instance._uIRootCamera);
            RotateLookTo(posTargetInUIWorld);
        }

        void UnRegisterEvent()
        {
            WelteRoScene.Instance._welteRoGame._event._eventOnGameInit -= _event__eventOnGameInit;
            WelteRoScene.Instance.cannonData._event._eventOnChangeLevel -= _event__eventOnChangeLevel;
            WelteRoScene.Instance.playerData._event._eventOnChangeShootInterval -= _event__eventOnChangeShootInterval;
            WelteRoScene.Instance.cannonData._event._eventOnChangeAutoFiring -= _event__eventOnChangeAutoFiring;
            WelteRoScene.Instance.cannonData._event._eventOnChangeAutoAim -= _event__eventOnChangeAutoAim;
            WelteRoScene.Instance.cannonData._event._eventOnFire -= _event__eventOnFire;

        }

        #region 产生射击
        
        void Update_Fire()
        {
            // IsPlayingFire works as a lock: it is set before CheckAndFire and cleared there only
            // when coins are short, so a new shot waits until the flag is cleared again.
            if (_bIsFiring)
            {
                if (!_animCtrler.IsPlayingFire)
                {
                    _animCtrler.IsPlayingFire = true;
                    CheckAndFire();
                }              
            }
            else
            {
                // While not firing, the stand animation is requested on every frame that has no
                // fire animation playing.
                if (!_animCtrler.IsPlayingFire)
                {
                    _animCtrler.PlayStand();
                }             
            }
        }

        private void CheckAndFire()
        {
            // Coin checks run only when Fishinglocal is false.
            if (!WelteRoScene.Instance.Fishinglocal)
            {
                //扣除子弹
                _nCostCoin = WelteRoScene.Instance.playerData.GetBulletCostCoinCount(_nLv);
                if (!WelteRoScene.Instance.cannonData.IsShotGun)
                {
                    //判断是够又足够分数射击
                    if (WelteRoScene.Instance.playerData.CoinCount < _nCostCoin)
                    {
                        // The notice is shown and IsPlayingFire cleared, so while IsFiring stays
                        // set Update_Fire retries on the next frame.
                        WelteRoScene.Instance._MainUI.ShowNotice(BeforeLoad.Instance.Chinese.m_ScoreNotEnough);
                        _animCtrler.IsPlayingFire = false;
                        return;
                    }
                }
                else
                {
                    // With IsShotGun set the player needs three times the bullet cost, e.g. 30
                    // coins for a 10-coin level.
                    if (WelteRoScene.Instance.playerData.CoinCount < _nCostCoin*3)
                    {
                        WelteRoScene.Instance._MainUI.ShowNotice(BeforeLoad.Instance.Chinese.m_ScoreNotEnough);
                        _animCtrler.IsPlayingFire = false;
                        return;
                    }
                }
                
            }
            WelteRoScene.Instance.cannonData.OnFire(_nCostCoin);
        }
        #endregion
    }
}
