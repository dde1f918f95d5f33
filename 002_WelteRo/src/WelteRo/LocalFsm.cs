/*
 * Runs a local fish tide as a four-state machine ticked from Update. StartBoom picks a tide id and
 * enters Prepare. Prepare notifies FishBoomManager and switches to Booming after 3.5 s. Booming
 * spawns each definition of the tide config in turn through FishLocalDriverRun.CreateFish. End
 * sends the close notice and drops back to None. The driver must call SetLocalRun before a tide
 * reaches Booming.
 */
using UnityEngine;
using evleren;

namespace WelteRo
{
    /// <summary>
    /// 负责已更新时机创建鱼的管理器
    /// 这个类仅用于本地配置
    /// </summary>
    public class LocalBoomCtrl : FSMMono<LocalBoomCtrl, LocalBoomCtrl.State>
    {
        public enum State
        {
            None = 0,
            Prepare = 1,
            Booming = 2,
            End = 3,
        }

        #region 字段

        /// <summary>
        /// Set by FishLocalDriverRun.Awake; the Booming state spawns through it.
        /// </summary>
        private FishLocalDriverRun _run;
        public FishLocalDriverRun run
        {
            get { return _run; }
        }

        /// <summary>
        /// All four state objects are created once and reused, so Booming keeps its fields between
        /// tides.
        /// </summary>
        LocalBoomState_None _stateNone = new LocalBoomState_None();
        LocalBoomState_Prepare _statePreare = new LocalBoomState_Prepare();
        LocalBoomState_Booming _stateBooming = new LocalBoomState_Booming();
        LocalBoomState_End _stateEnd = new LocalBoomState_End();

        #endregion

        #region 方法

        public override void FSMInit()
        {
            base.FSMInit();

            FSM = new FiniteStateMachine<LocalBoomCtrl, LocalBoomCtrl.State>(this);

            FSM.RegisterState(_stateNone);
            FSM.RegisterState(_statePreare);
            FSM.RegisterState(_stateBooming);
            FSM.RegisterState(_stateEnd);
        }

        void Awake()
        {
            // Tide configs load before StartBoom can read dic.Count.
            FishingBoomConfig.load();
            FSMInit();
            // The machine sits idle in None until StartBoom is called.
            ChangeState(State.None);
        }

        void Update()
        {
            FSMUpdate();
        }

        public void SetLocalRun(FishLocalDriverRun localDriverRun)
        {
            _run = localDriverRun;
        }

        #endregion

        public void StartBoom(int nBoomId)
        {
            if (nBoomId < 0)
            {
                // The integer Random.Range excludes its upper bound, so 4 configs give ids 0 to 3.
                // Booming.Enter then looks up the config by that key.
                nBoomId = Random.Range(0, FishingBoomConfig.dic.Count);
            }

            // Stored before the state change, because Booming.Enter reads it 3.5 s later.
            _stateBooming._nBoomId = nBoomId;

            ChangeState(State.Prepare);
        }


    }

    public class LocalBoomState_None : FSMState<LocalBoomCtrl, LocalBoomCtrl.State>
    {
        public override LocalBoomCtrl.State StateID
        {
            get { return LocalBoomCtrl.State.None; }
        }
    }

    public class LocalBoomState_Prepare : FSMState<LocalBoomCtrl, LocalBoomCtrl.State>
    {
        public override LocalBoomCtrl.State StateID
        {
            get { return LocalBoomCtrl.State.Prepare; }
        }

        public override void Enter()
        {
            base.Enter();
            WelteRoScene.Instance.fishBoomMgr.OnNtfStartBoom();
            // The coroutine runs on the controller, so the delay belongs to its MonoBehaviour.
            entity.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                entity.ChangeState(LocalBoomCtrl.State.Booming);
            }, 3.5f));
        }
    }

    public class LocalBoomState_Booming : FSMState<LocalBoomCtrl, LocalBoomCtrl.State>
    {
        /// <summary>
        /// Tide config key, written by StartBoom.
        /// </summary>
        public int _nBoomId;
        private FishingBoomConfig _config;
        private int _nCurDefIndex;
        /// <summary>
        /// Seconds left before the next definition spawns.
        /// </summary>
        private float _fCreateNextLeftDur;

        public override LocalBoomCtrl.State StateID
        {
            get { return LocalBoomCtrl.State.Booming; }
        }

        public override void Enter()
        {
            Debug.Log("<color=green>[log]</color>---Enter Local Booming");
            base.Enter();
            _nCurDefIndex = 0;
            _fCreateNextLeftDur = 0f;
            // durTimes[i] is the wait after spawning defIds[i]. With defIds {5, 7, 9} and durTimes
            // {2, 3, 1}: 5 spawns at 0 s, 7 at about 2 s, 9 at about 5 s, and End follows at about
            // 6 s.
            _config = FishingBoomConfig.dic[_nBoomId];
            _fCreateNextLeftDur = _config.durTimes[_nCurDefIndex];
            entity.run.CreateFish(_config.defIds[_nCurDefIndex]);
        }

        public override void Execute()
        {
            base.Execute();
            // The check comes before the decrement, so a zero duration spawns the next entry on
            // the following frame.
            if (_fCreateNextLeftDur <= 0)
            {
                CreateNextGroup();
            }
            _fCreateNextLeftDur -= Time.deltaTime;
        }

        void CreateNextGroup()
        {
            _nCurDefIndex++;
            // Past the last definition the tide ends instead of spawning.
            if (_nCurDefIndex >= _config.defIds.Length)
            {
                entity.ChangeState(LocalBoomCtrl.State.End);
                return;
            }
            _fCreateNextLeftDur = _config.durTimes[_nCurDefIndex];
            entity.run.CreateFish(_config.defIds[_nCurDefIndex]);
        }
    }

    public class LocalBoomState_End : FSMState<LocalBoomCtrl, LocalBoomCtrl.State>
    {
        public override LocalBoomCtrl.State StateID
        {
            get { return LocalBoomCtrl.State.End; }
        }

        public override void Enter()
        {
            base.Enter();
            WelteRoScene.Instance.fishBoomMgr.OnNtfCloseBoom();
            // End is transient: it sends the close notice and returns to None within the same
            // Enter.
            entity.ChangeState(LocalBoomCtrl.State.None);
        }
    }
}
