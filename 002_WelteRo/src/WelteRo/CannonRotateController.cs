/*
 * Turns the cannon toward touches or toward a tracked fish, using a state machine with Manual,
 * AutoAim and Pause states plus a shared CannonRotateControllerEvent that tells outside listeners
 * which fish is targeted. Init registers the states, stores the cannon and starts in Manual, where
 * touch down and drag rotate the cannon. AutoAim subscribes to fish, group, fish boom and bullet
 * events on Enter and removes them on Exit. Each frame it either follows its chosen fish while
 * that fish stays on screen, or searches for a new one by raycast and then by scanning loose and
 * grouped fish; during a fish boom the search is paused.
 */
using UnityEngine;
using evleren;
using UnityEngine.UI;
using DG.Tweening;

namespace WelteRo
{
    public class CannonRotateController : FSMSimpleClass<CannonRotateController, CannonRotateController.State>
    {
        public enum State
        {
            Manual,             // 手动旋转炮头状态
            AutoAim,            // 自动瞄准状态
            Pause,              // 暂停瞄准状态
        }

        public class CannonRotateControllerEvent
        {
            /// <summary>
            /// Polled rather than subscribed: while this is true, AutoAim calls its boom-enter
            /// handler on every Execute and FindTarget, which pauses the search. SetPauseF only
            /// stops that repetition; the search stays paused until the fish boom exit event clears
            /// it.
            /// </summary>
            public bool boomtellyoubool = false;

            public void SetPauseT()
            {
                boomtellyoubool = true;
            }

            public void SetPauseF()
            {
                boomtellyoubool = false;
            }

            public delegate void OnChangeAnimTarget(FireThing_BaseFish fish);
            public event OnChangeAnimTarget _eventOnChangeAnimTarget;
            /// <summary>
            /// Each raiser checks for subscribers first, so raising an event that has none attached
            /// does nothing.
            /// </summary>
            public void OnChangeAnimTargetEvent(FireThing_BaseFish fish)
            {
                if (_eventOnChangeAnimTarget != null)
                {
                    _eventOnChangeAnimTarget(fish);
                }
            }

            public delegate bool OnCheckIsFishBooming();
            public event OnCheckIsFishBooming _eventOnCheckIsFishBooming;
            /// <summary>
            /// Returns false when nothing is subscribed; with several subscribers, C# multicast
            /// rules return the last subscriber's result.
            /// </summary>
            public bool _eventOnCheckIsFishBoomingEvent()
            {
                if (_eventOnCheckIsFishBooming != null)
                {
                    return _eventOnCheckIsFishBooming();
                }
                return false;
            }

            public delegate void OnChangeAnimTargetUpdate();
            public event OnChangeAnimTargetUpdate _eventOnChangeAnimTargetUpdate;
            public void OnChangeAnimTargetEventUpdate()
            {
                if (_eventOnChangeAnimTargetUpdate != null)
                {
                    _eventOnChangeAnimTargetUpdate();
                }
            }

            public delegate void OnAimTargetMove(FireThing_BaseFish fish);
            public event OnAimTargetMove _eventOnAimTargetMove;
            public void OnAimTargetMoveEvent(FireThing_BaseFish fish)
            {
                if (_eventOnAimTargetMove != null)
                {
                    _eventOnAimTargetMove(fish);
                }
            }

            public delegate void CloseFllowMode();
            public event CloseFllowMode _eventCloseFllowMode;
            public void OnCloseFllowModeEvent()
            {
                if (_eventCloseFllowMode != null)
                {
                    _eventCloseFllowMode();
                }
            }
        }
        /// <summary>
        /// Shared by all states: AutoAim reads its flag and raises its events, and outside code
        /// subscribes to it.
        /// </summary>
        public CannonRotateControllerEvent _event = new CannonRotateControllerEvent();

        public override void FSMInit()
        {
            base.FSMInit();
            FSM = new FiniteStateMachine<CannonRotateController, State>(this);
            FSM.RegisterState(_stateManual);
            FSM.RegisterState(_stateAutoAim);
            FSM.RegisterState(_statePause);
        }

        private Elem_Cannon _cannon;
        public Elem_Cannon cannon { get { return _cannon; } }

        public void Init(Elem_Cannon cannon)
        {
            FSMInit();

            this._cannon = cannon;

            // Manual is the starting state; none of the states in this file switches to AutoAim or
            // Pause on its own.
            ChangeState(State.Manual);
        }

        public void Update()
        {
            FSMUpdate();
        }

        CannonRotateState_Manual _stateManual = new CannonRotateState_Manual();
        CannonRotateState_AutoAim _stateAutoAim = new CannonRotateState_AutoAim();
        CannonRotateState_Pause _statePause = new CannonRotateState_Pause();
    }

    public class CannonRotateState_Manual : FSMState<CannonRotateController, CannonRotateController.State>
    {
        public override CannonRotateController.State StateID
        {
            get { return CannonRotateController.State.Manual; }
        }

        public override void Enter()
        {
            base.Enter();

            WelteRoScene.Instance._TouchArea._actionOnTouchDown += OnTouchDown;
            // Touch up is not handled, so the cannon stays at the last touched or dragged angle.
            WelteRoScene.Instance._TouchArea._actionOnTouchDrag += OnTouchDrag;
        }

        private void OnTouchDown(Vector3 screenPos)
        {
            entity.cannon.RotateLookToTouchPoint(screenPos);
        }

        private void OnTouchDrag(Vector3 screenPos)
        {
            entity.cannon.RotateLookToTouchPoint(screenPos);
        }

        public override void Exit()
        {
            base.Exit();

            WelteRoScene.Instance._TouchArea._actionOnTouchDown -= OnTouchDown;
            // Removes the same handlers Enter added, so each entry into Manual leaves only one
            // pair subscribed.
            WelteRoScene.Instance._TouchArea._actionOnTouchDrag -= OnTouchDrag;
        }
    }

    public class CannonRotateState_AutoAim : FSMState<CannonRotateController, CannonRotateController.State>
    {
        /// <summary>
        /// Reused each frame for the target's viewport position and its UI-world position.
        /// </summary>
        Vector3 _posInGameScreen = Vector3.zero;
        Vector3 _posInUIWorld = Vector3.zero;

        /// <summary>
        /// Current target; when it is null, Execute searches again on every frame.
        /// </summary>
        FireThing_BaseFish _rimAtFish = null;

        // 自动瞄准模式下 又在鱼潮 所以关闭自动瞄准  
        // 等到渔潮 结束 再打开自动瞄准
        private bool _bPauseFind;

        public override CannonRotateController.State StateID
        {
            get { return CannonRotateController.State.AutoAim; }
        }

        public override void Enter()
        {
            base.Enter();

            // 支持瞄准 如果优先指向类型有新的类型则需要添加layer
            WelteRoScene.Instance._TouchArea._actionOnTouchDown += OnTouchDown;

            // 鱼的回调
            WelteRoScene.Instance.fishManager._event._eventOnFishDead += _event__eventOnFishDead;
            // Every subscription made here has a matching removal in Exit. Adding one without the
            // other would leave a handler running after the state is left, or subscribed twice
            // after re-entry.
            WelteRoScene.Instance.fishManager._event._eventOnSubFish += _event__eventOnSubFish;

            // 鱼的组合回调
            WelteRoScene.Instance.fishGroupMgr._event._eventOnFishDeadInGroup += _event__eventOnFishDeadInGroup;
            WelteRoScene.Instance.fishGroupMgr._event._eventOnFishGroupDead += _event__eventOnFishGroupDead;
            WelteRoScene.Instance.fishGroupMgr._event._eventOnSubFishGroup += _event__eventOnSubFishGroup;

            // 鱼暴 事件
            WelteRoScene.Instance.fishBoomCtrler._event._eventOnFishBoomEnterSwitchingEnter += _event__eventOnFishBoomEnterSwitchingEnter;
            WelteRoScene.Instance.fishBoomCtrler._event._eventOnFishBoomExitSwitchingEnter += _event__eventOnFishBoomExitSwitchingEnter;

            // 子弹回调
            entity.cannon._firePoint._eventChangeBulletFollow += _event__eventOnProcessTheBullet;

            // 瞄准第一条鱼
            FindTarget(Vector3.zero);
        }

        /// <summary>
        /// Drops the target when either id matches it: a fish uid, or a group id when the target
        /// belongs to a valid group. Group events pass -1 as the uid and single-fish events pass
        /// the invalid group id, so each call tests only the id it actually has. The target's layer
        /// is left unchanged; the next Execute sees the null target and searches again.
        /// </summary>
        void CheckRemoveAim(int nFishUid, int nGroupId)
        {
            if (_rimAtFish == null)
            {
                return;
            }

            if (_rimAtFish.Uid == nFishUid)
            {
                _rimAtFish = null;
                return;
            }

            // The invalid-group check stops a loose fish from matching a single-fish event, which
            // passes the invalid group id that the loose fish also carries.
            if (_rimAtFish.GroupId != Define.Fishing_InvalidGroupId && _rimAtFish.GroupId == nGroupId)
            {
                _rimAtFish = null;
                return;
            }
        }

        private void OnTouchDown(Vector3 screenPos)
        {
            FindTarget(screenPos);
        }

        private void FindTarget(Vector3 screenPos)
        {
            // Same poll as in Execute, so a touch made during a fish boom selects nothing.
            if (entity._event.boomtellyoubool == true)
            {
                _event__eventOnFishBoomEnterSwitchingEnter();
            }

            // 暂停瞄准
            if (_bPauseFind)
            {
                _rimAtFish = null;
                return;
            }

            // Vector3.zero, used on Enter and on each retry, casts from the screen's bottom-left
            // corner; if that ray hits no fish, the code falls through to the on-screen scan.
            Ray ray = WelteRoScene.Instance._camGame.ScreenPointToRay(screenPos);

            // 优先以自动瞄准为准
            RaycastHit[] rayHits = Physics.RaycastAll(ray, Mathf.Infinity, ToolsUseful.GetLayerValue(Define.LayerName_Fish) | ToolsUseful.GetLayerValue(Define.LayerName_AutoAimFish));
            if (rayHits.Length > 0)
            {
                if (_rimAtFish != null)
                {
                    // The old target's FishBody child goes back to layer 10 and the new target's
                    // goes to layer 13; every fish needs a child named FishBody, because the layer
                    // is set on what Find returns.
                    _rimAtFish.transform.Find("FishBody").gameObject.layer = 10;
                }
                _rimAtFish = rayHits[0].transform.GetComponentInParent<FireThing_BaseFish>();
                _rimAtFish.transform.Find("FishBody").gameObject.layer = 13;
            }
            else
            {
                if (_rimAtFish != null)
                {
                    // When the ray misses, a target that is still active is kept and the method
                    // returns early, so the two events at the end are not raised in that case.
                    if (_rimAtFish.gameObject.activeInHierarchy == true)
                    {
                        return;
                    }
                    _rimAtFish.transform.Find("FishBody").gameObject.layer = 10;
                }
                // Falls back to the first fish found on screen; if there is none, the cannon just
                // turns toward the touch point.
                _rimAtFish = FindFishFromTank();

                if (_rimAtFish != null)
                {
                    _rimAtFish.transform.Find("FishBody").gameObject.layer = 13;
                }
                else
                {
                    // 触碰位置 看向
                    entity.cannon.RotateLookToTouchPoint(screenPos);
                }
            }

            // 更换目标
            entity._event.OnChangeAnimTargetEvent(_rimAtFish);
            // Both events are raised with the new target even when it is null, so listeners also
            // learn that there is no target.
            entity._event.OnAimTargetMoveEvent(_rimAtFish);
        }

        /// <summary>
        /// Returns the first loose fish inside the game camera's view, and only when there is none,
        /// the first such fish inside any group; each callback returns true once it has found a
        /// match.
        /// </summary>
        private FireThing_BaseFish FindFishFromTank()
        {
            FireThing_BaseFish fish = null;

            // 先寻找鱼
            WelteRoScene.Instance._fishEntityManager.TravelFishEntity((travelFish) =>
            {
                if (CheckFishInCamViewPoint(travelFish) == true)
                {
                    fish = travelFish;
                    return true;
                }
                return false;
            });

            if (fish != null)
            {
                return fish;
            }

            WelteRoScene.Instance._fishGroupEntityManager.TravelFishGroupEntity((group) =>
            {
                group.TravelFishEntity((travelFish) =>
                {
                    if (CheckFishInCamViewPoint(travelFish) == true)
                    {
                        fish = travelFish;
                        return true;
                    }
                    return false;
                });

                if (fish != null)
                {
                    return true;
                }

                return false;
            });

            return fish;
        }

        /// <summary>
        /// Tests the fish's position in the game camera's viewport: x and y must be above 0 and at
        /// most 1, so (0.5, 1.0) passes but (0, 0.5) on the left edge fails. Depth is not checked.
        /// </summary>
        private bool CheckFishInCamViewPoint(FireThing_BaseFish fish)
        {
            Vector3 posInGameScreen = Vector3.zero;
            posInGameScreen = WelteRoScene.Instance._camGame.WorldToViewportPoint(fish.transform.position);

            if (posInGameScreen.x > 0 && posInGameScreen.y > 0 && posInGameScreen.x <= 1 && posInGameScreen.y <= 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each frame this polls the boom flag, then either follows the current target or searches
        /// for another. Following converts the fish's world position to the game camera's viewport
        /// and then to a world point of the UI camera, where the cannon rotates. A target that
        /// leaves the screen is dropped with its layer reset, and the search runs on the next
        /// frame.
        /// </summary>
        public override void Execute()
        {
            // 为了避免事件注册 从现在起 使用轮训
            if (entity._event.boomtellyoubool == true)
            {
                _event__eventOnFishBoomEnterSwitchingEnter();
            }

            base.Execute();

            // 暂停瞄准
            if (_bPauseFind)
            {
                _rimAtFish = null;
                return;
            }

            // A target deactivated without a death or removal event is caught here through
            // activeInHierarchy and replaced by FindTarget.
            if (_rimAtFish != null && _rimAtFish.gameObject.activeInHierarchy == true)
            {
                if (CheckFishInCamViewPoint(_rimAtFish) == false)
                {
                    _rimAtFish.transform.Find("FishBody").gameObject.layer = 10;
                    _rimAtFish = null;
                    return;
                }
                
                _posInGameScreen = WelteRoScene.Instance._camGame.WorldToViewportPoint(_rimAtFish.transform.position);
                _posInUIWorld = WelteRoScene.Instance._uIRootCamera.ViewportToWorldPoint(_posInGameScreen);
                entity.cannon.RotateLookTo(_posInUIWorld);
                // Raised every frame while a fish is tracked; the change event, by contrast, is
                // raised only by FindTarget.
                entity._event.OnAimTargetMoveEvent(_rimAtFish);
            }
            else
            {
                // 瞄准其它目标
                FindTarget(Vector3.zero);
            }
        }

        private void _event__eventOnSubFishGroup(int nGroupId)
        {
            // Group-wide events pass -1 as the uid, so only a target inside that group is dropped.
            CheckRemoveAim(-1, nGroupId);
        }

        private void _event__eventOnFishGroupDead(int nGroupId, int nGainCoin)
        {
            CheckRemoveAim(-1, nGroupId);
        }

        private void _event__eventOnFishDeadInGroup(int nGroupId, int nFishUid, int nGainCoin)
        {
            CheckRemoveAim(nFishUid, nGroupId);
        }

        private void _event__eventOnSubFish(int nUid)
        {
            CheckRemoveAim(nUid, Define.Fishing_InvalidGroupId);
        }

        private void _event__eventOnProcessTheBullet(FireThing_BulletBase fbb)
        {
            // Each bullet reported by the fire point is expected to carry this follow component.
            // It is enabled only while a target exists and the search is not paused.
            var followRote = fbb.gameObject.GetComponent<FishingSkillFollowModeWithBullet>();

            if (_rimAtFish == null || _bPauseFind)
            {
                // 抛弃目标
                followRote.TakeMeNotAutoAimCheckLayer();
                followRote.enabled = false;
            }
            else
            {
                // 切换目标
                followRote.enabled = true;
                followRote.TakeMeAutoAimCheckLayer();
            }
        }

        private void _event__eventOnFishDead(int nUid, int nGainCoin)
        {
            CheckRemoveAim(nUid, Define.Fishing_InvalidGroupId);
        }

        private void _event__eventOnFishBoomExitSwitchingEnter()
        {
            // Resumes searching and picks a target immediately instead of waiting for the next
            // Execute.
            _bPauseFind = false;
            FindTarget(Vector3.zero);
        }

        private void _event__eventOnFishBoomEnterSwitchingEnter()
        {
            // Both events are raised with null so listeners learn there is no target. This runs
            // from the fish boom event and also on every poll while boomtellyoubool is set.
            _bPauseFind = true;

            _rimAtFish = null;
            entity._event.OnChangeAnimTargetEvent(null);
            entity._event.OnAimTargetMoveEvent(null);
        }

        /// <summary>
        /// Resets the FishBody of every loose and grouped fish to layer 10, including fish this
        /// state never targeted; each callback returns false, the value the search returns for fish
        /// it passes over.
        /// </summary>
        private void AllFishBeNotAutoAim()
        {
            WelteRoScene.Instance._fishEntityManager.TravelFishEntity((travelFish) =>
            {
                travelFish.transform.Find("FishBody").gameObject.layer = 10;
                return false;
            });

            WelteRoScene.Instance._fishGroupEntityManager.TravelFishGroupEntity((group) =>
            {
                group.TravelFishEntity((travelFish) =>
                {
                    travelFish.transform.Find("FishBody").gameObject.layer = 10;
                    return false;
                });

                return false;
            });
        }

        public override void Exit()
        {
            base.Exit();
            // Listeners are told to close follow mode before the layers are reset and the target
            // is cleared.
            entity._event.OnCloseFllowModeEvent();
            AllFishBeNotAutoAim();

            _rimAtFish = null;

            WelteRoScene.Instance._TouchArea._actionOnTouchDown -= OnTouchDown;
            WelteRoScene.Instance.fishManager._event._eventOnFishDead -= _event__eventOnFishDead;
            WelteRoScene.Instance.fishManager._event._eventOnSubFish -= _event__eventOnSubFish;

            WelteRoScene.Instance.fishGroupMgr._event._eventOnFishDeadInGroup -= _event__eventOnFishDeadInGroup;
            WelteRoScene.Instance.fishGroupMgr._event._eventOnFishGroupDead -= _event__eventOnFishGroupDead;
            WelteRoScene.Instance.fishGroupMgr._event._eventOnSubFishGroup -= _event__eventOnSubFishGroup;

            // 鱼暴 事件
            WelteRoScene.Instance.fishBoomCtrler._event._eventOnFishBoomEnterSwitchingEnter -= _event__eventOnFishBoomEnterSwitchingEnter;
            WelteRoScene.Instance.fishBoomCtrler._event._eventOnFishBoomExitSwitchingEnter -= _event__eventOnFishBoomExitSwitchingEnter;

            // 子弹回调
            entity.cannon._firePoint._eventChangeBulletFollow -= _event__eventOnProcessTheBullet;

            // The state object is reused across entries, so without this reset a state left during
            // a fish boom would start its next Enter with searching paused.
            _bPauseFind = false;
        }
    }

    public class CannonRotateState_Pause : FSMState<CannonRotateController, CannonRotateController.State>
    {
        public override CannonRotateController.State StateID
        {
            // Pause subscribes to no touch or fish events, so the cannon keeps its last rotation.
            get { return CannonRotateController.State.Pause; }
        }
    }
}
