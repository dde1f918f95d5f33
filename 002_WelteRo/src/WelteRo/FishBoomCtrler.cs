/*
 * Runs the boom sequence as a four-state machine driven by FishBoomManager events. A start notice
 * enters SwitchingEnter, which pauses cannon rotation and ray casting, slows all fish and shows a
 * sliding UI mask. It then removes every fish and fish group that existed when it began, resumes
 * the cannon and moves to Booming, which plays its own music. A close notice enters SwitchExit,
 * which moves straight on to None, and leaving Booming restarts the normal music list. FSMInit
 * must run before any state change, so Start calls it first.
 */
using UnityEngine;
using System.Collections;
using evleren;
using System;
using System.Collections.Generic;

namespace WelteRo
{
    public class FishBoomCtrler : FSMMono<FishBoomCtrler, FishBoomCtrler.State>
    {
        /// <summary>
        /// The machine never rests in SwitchExit, because that state changes to None on entry.
        /// </summary>
        public enum State
        {
            None,
            SwitchingEnter,          //切背景进炸弹
            Booming,
            SwitchExit,                   //切背景出炸弹
        }

        //进入炸弹
        public class FishBoomCtrlerEvent
        {
            public delegate void OnFishBoomEnterSwitchingEnter();
            /// <summary>
            /// Raised when SwitchingEnter is entered. The paired exit event is raised near the end
            /// of its coroutine, just before the change to Booming.
            /// </summary>
            public event OnFishBoomEnterSwitchingEnter _eventOnFishBoomEnterSwitchingEnter;


            public void OnFishBoomEnterSwitchingEnterEvent()
            {
                if (_eventOnFishBoomEnterSwitchingEnter != null)
                {
                    _eventOnFishBoomEnterSwitchingEnter();
                }
            }

            public delegate void OnFishBoomExitSwitchingEnter();
            public event OnFishBoomExitSwitchingEnter _eventOnFishBoomExitSwitchingEnter;

            public void OnFishBoomExitSwitchingEnterEvent()
            {
                if (_eventOnFishBoomExitSwitchingEnter != null)
                {
                    _eventOnFishBoomExitSwitchingEnter();
                }
            }
        }


        

        public FishBoomCtrlerEvent _event = new FishBoomCtrlerEvent();


        //--------------------------------
        //画炸弹的那个ui遮罩
        public ObjectAnim_Move _fishMask;

        /// <summary>
        /// The mask slides from _trPtMaskStart toward _trPtMaskGoal, and CloseFishMask puts it back
        /// at the start.
        /// </summary>
        public Transform _trPtMaskStart;

        public Transform _trPtMaskGoal;

        public Transform _trBoomUI;

        public ChangeBGCtrler _trBGCtrler;




        //-------------
        #region state

        public FishBoomState_None _stateNone = new FishBoomState_None();

        /// <summary>
        /// Private states are still registered and are reached only through ChangeState.
        /// </summary>
        FishBoomState_SwitchingEnter _stateSwitchEnter = new FishBoomState_SwitchingEnter();

        public FishBoomState_Booming _stateBooming = new FishBoomState_Booming();


        FishBoomState_SwitchExit _stateSwitchExit = new FishBoomState_SwitchExit();

        #endregion

        public override void FSMInit()
        {
            base.FSMInit();

            FSM = new FiniteStateMachine<FishBoomCtrler, State>(this);

            FSM.RegisterState(_stateNone);
            FSM.RegisterState(_stateSwitchEnter);
            FSM.RegisterState(_stateBooming);
            FSM.RegisterState(_stateSwitchExit);
            
        }


        public void RePlayFishMask()
        {
            WelteRoSoundCtrler.Instance.PlaySFX(19);

            //开始重复播放--并且开启背景屏光
            _trBGCtrler.StartListenSweeperRef();

            _trBoomUI.gameObject.SetActive(true);

            _fishMask.gameObject.SetActive(true);

            // The start position and goal are set before Run, so every replay slides the full way
            // from start to goal.
            _fishMask.transform.position = _trPtMaskStart.position;
            _fishMask._endValue = _trPtMaskGoal.position;
            _fishMask.Run();
        }


        public void CloseFishMask()
        {
            _trBoomUI.gameObject.SetActive(false);

            // The mask is stopped, then put back at the start, so the next replay begins from
            // there.
            _fishMask.Stop(false);

            _fishMask.transform.position = _trPtMaskStart.position;

            _fishMask.gameObject.SetActive(false);

            _trBGCtrler.EndListenSweeperRef();
        }
#region unity

        void Start()
        {
            FSMInit();

            ChangeState(State.None);

            // The boom UI starts hidden; RePlayFishMask shows it.
            _trBoomUI.gameObject.SetActive(false);



            #region 事件监听


            // Subscribes to the scene's FishBoomManager; OnDestroy removes both handlers.
            WelteRoScene.Instance.fishBoomMgr._event._eventOnStartBoom += _event__eventOnStartBoom;
            WelteRoScene.Instance.fishBoomMgr._event._eventOnCloseBoom += _event__eventOnCloseBoom;

            #endregion
        }

        void OnDestroy()
        {
            #region 事件监听

            WelteRoScene.Instance.fishBoomMgr._event._eventOnStartBoom -= _event__eventOnStartBoom;
            WelteRoScene.Instance.fishBoomMgr._event._eventOnCloseBoom -= _event__eventOnCloseBoom;

            #endregion
        }

        void Update()
        {
            FSMUpdate();
        }
#endregion

        void _event__eventOnCloseBoom()
        {
            // A close notice moves to SwitchExit from any state, so the state being left runs its
            // Exit.
            ChangeState(State.SwitchExit);
        }

        void _event__eventOnStartBoom()
        {
            ChangeState(State.SwitchingEnter);
        }

    }

	//-------------------------------------------------------------

	[System.Serializable]
	public class FishBoomState_None: FSMState<FishBoomCtrler, FishBoomCtrler.State>
	{
		public override FishBoomCtrler.State StateID
		{
			get {
				return FishBoomCtrler.State.None;
			}
		}
	}
	
	public class FishBoomState_SwitchingEnter: FSMState<FishBoomCtrler, FishBoomCtrler.State>
	{
		public override FishBoomCtrler.State StateID
		{
			get {
				return FishBoomCtrler.State.SwitchingEnter;
			}
		}
		
		public override void Enter()
		{
			base.Enter ();
			
			// Cannon rotation stays paused for the whole switch and resumes near the end of
			// OnPlayEnter.
			WelteRoScene.Instance._elemCannon.rotateCtrl._event.SetPauseT();
			
			// States are not components, so the coroutine runs on the controller's MonoBehaviour.
			entity.StartCoroutine(OnPlayEnter()) ;

			entity._event.OnFishBoomEnterSwitchingEnterEvent();
		}
		/// <summary>
		/// Snapshots taken when the switch begins. Only fish and groups present then are removed
		/// later.
		/// </summary>
		List<int> _lstFishUId = new List<int>();
		
		List<int> _lstFishGroupId = new List<int>();
		
		IEnumerator OnPlayEnter()
		{
			// Keeps ray-cast bullets from finding fish while the switch runs; Exit clears it.
			FireThing_BulletBase.PauseAllCast = true;


            _lstFishUId.Clear();
            _lstFishGroupId.Clear();

            WelteRoScene.Instance.fishManager.TravelFishData((FishData fish) =>
            {
                // Each callback only records an id and returns false.
                _lstFishUId.Add(fish._nUid);

                return false;
            });

		    WelteRoScene.Instance.fishGroupMgr.TravelFishGroup(group =>
		    {
		         _lstFishGroupId.Add(group._nGroupId);
		         
		         return false ;
            });
            
			// Fish speeds are scaled by the first boom parameter, and Exit sets the scale back to
			// 1. The second parameter is the pause before the mask plays.
			FishMoveMotorBase.SetScaleAllSpeed(GameDefine.dic[Define.GameDefineID_FishBoomParam].defineNum[0]);
			
            //停顿
			yield return new WaitForSeconds(GameDefine.dic[Define.GameDefineID_FishBoomParam].defineNum[1]);

            //播UI遮罩
            entity.RePlayFishMask();

            //--------------------
            
            // 播完之后還要過一段時間
            //停顿
            yield return new WaitForSeconds(entity._fishMask._fDur);

			//切换场景不用做什么，处理一下当前的鱼
			
			//销毁鱼
		            
		    for (int i = 0; i < _lstFishUId.Count; i++)
		    {
		        // This runs only after the mask's own duration has passed, so the fish vanish once
		        // the mask has finished its slide.
		        WelteRoScene.Instance.fishManager.SubFish(_lstFishUId[i]);
		    }
		        
		    // Yielding a frame between fish removal and group removal spreads the work over
		    // frames.
		    yield return 0 ;
		          
		    for (int i = 0; i < _lstFishGroupId.Count ; i++)
		    {
		        WelteRoScene.Instance.fishGroupMgr.SubFishGroup(_lstFishGroupId[i]) ;
		    }
		        
		    yield return 0 ;
            
            
            // The cannon resumes and the exit event is raised before the change to Booming ends
            // this state.
            WelteRoScene.Instance._elemCannon.rotateCtrl._event.SetPauseF();
			
			entity._event.OnFishBoomExitSwitchingEnterEvent();


            //切换场景
            entity.ChangeState(FishBoomCtrler.State.Booming);
            
		}
		
		public override void Exit ()
		{
			base.Exit ();
			
			// Undoes the switch: the mask is closed, casting is turned back on and fish speed
			// returns to 1.
			entity.CloseFishMask();
			
			FireThing_BulletBase.PauseAllCast = false;
			FishMoveMotorBase.SetScaleAllSpeed(1.0f);
		}
	}
	
	[System.Serializable]
	public class FishBoomState_Booming: FSMState<FishBoomCtrler, FishBoomCtrler.State>
	{
		public float _fBoomingDur = 40.0f;
		public override FishBoomCtrler.State StateID
		{
			get {
				return FishBoomCtrler.State.Booming;
			}
		}

        public override void Enter()
        {
            base.Enter();

            //播炸弹的bgm
            WelteRoSoundCtrler.Instance.PlayMusic(20);
        }

		public override void Exit ()
		{
			base.Exit ();

            //没炸弹的正常bgm
            WelteRoSoundCtrler.Instance.StartPlayBgmList();
		}
	}
	
	public class FishBoomState_SwitchExit: FSMState<FishBoomCtrler, FishBoomCtrler.State>
	{
		public override FishBoomCtrler.State StateID
		{
			get {
				return FishBoomCtrler.State.SwitchExit;
			}
		}

		public override void Enter ()
		{
			base.Enter ();

            // SwitchExit has no work of its own. Closing is done by the Exit of whichever state
            // was left.
            entity.ChangeState(FishBoomCtrler.State.None);
		}
	}
}
