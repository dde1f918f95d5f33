/*
 * Runs the cannon's firing modes as a finite state machine whose four states are instances owned
 * by the controller and reused on every entry. Init must be called once: it registers the states,
 * stores the cannon and enters Init, which moves straight on to NormalFire. Update then forwards
 * each frame to the current state. NormalFire sets the cannon's IsFiring from touch down and touch
 * up, AutoFire keeps it on until its countdown runs out and then returns to NormalFire, and Pause
 * subscribes to nothing.
 */
using UnityEngine;
using evleren;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

namespace WelteRo
{
    public class CannonFireController : FSMSimpleClass<CannonFireController, CannonFireController.State>
    {
        public enum State
        {
            Init,           // 初始状态
            NormalFire,     // 普通开火状态
            AutoFire,       // 自动开火状态
            Pause,          // 暂停开火状态
        }

        public override void FSMInit()
        {
            base.FSMInit();
            FSM = new FiniteStateMachine<CannonFireController, State>(this);
            FSM.RegisterState(_stateInit);
            FSM.RegisterState(_stateNormalFire);
            FSM.RegisterState(_stateAutoFire);
            FSM.RegisterState(_statePause);
        }

        private Elem_Cannon _cannon;
        public Elem_Cannon cannon { get { return _cannon; } }

        public void Init(Elem_Cannon cannon)
        {
            FSMInit();

            this._cannon = cannon;

            ChangeState(State.Init);
        }

        public void Update()
        {
            FSMUpdate();
        }

        CannonFireState_Init _stateInit = new CannonFireState_Init();
        CannonFireState_NormalFire _stateNormalFire = new CannonFireState_NormalFire();
        CannonFireState_AutoFire _stateAutoFire = new CannonFireState_AutoFire();
        CannonFireState_Pause _statePause = new CannonFireState_Pause();

        public void ChangeToAutoFile(float fDur)
        {
            // Takes the longer of the remaining and requested times rather than adding them: 2 s
            // left with a 5 s request gives 5 s, and 4 s left with a 1 s request keeps 4 s.
            _stateAutoFire._fDurLeft = Mathf.Max(_stateAutoFire._fDurLeft, fDur);

            // The state changes only when auto fire is not already running, so an active countdown
            // is simply extended.
            if (GetCurStateID() != State.AutoFire)
            {
                ChangeState(State.AutoFire);
            }
        }

        public bool CheckIsAutoFiring()
        {
            // On the frame the countdown reaches zero, the state stays AutoFire until its next
            // Execute, and this already returns false.
            if (GetCurStateID() == State.AutoFire && _stateAutoFire._fDurLeft > 0)
            {
                return true;
            }

            return false;
        }
    }

    public class CannonFireState_Init : FSMState<CannonFireController, CannonFireController.State>
    {
        public override CannonFireController.State StateID
        {
            get { return CannonFireController.State.Init; }
        }

        public override void Enter()
        {
            base.Enter();

            entity.ChangeState(CannonFireController.State.NormalFire);
        }
    }

    public class CannonFireState_NormalFire : FSMState<CannonFireController, CannonFireController.State>
    {
        public override CannonFireController.State StateID
        {
            get { return CannonFireController.State.NormalFire; }
        }

        public override void Enter()
        {
            base.Enter();

            WelteRoScene.Instance._TouchArea._actionOnTouchDown += OnTouchDown;
            WelteRoScene.Instance._TouchArea._actionOnTouchUp += OnTouchUp;
        }

        public override void Exit()
        {
            base.Exit();

            WelteRoScene.Instance._TouchArea._actionOnTouchDown -= OnTouchDown;
            WelteRoScene.Instance._TouchArea._actionOnTouchUp -= OnTouchUp;

            // Leaving the state stops firing even while a touch is still held, because the
            // touch-up handler is no longer registered.
            entity.cannon.IsFiring = false;
        }

        private void OnTouchDown(Vector3 screenPos)
        {
            entity.cannon.IsFiring = true;
        }

        private void OnTouchUp(Vector3 screenPos)
        {
            entity.cannon.IsFiring = false;
        }
    }

    public class CannonFireState_AutoFire : FSMState<CannonFireController, CannonFireController.State>
    {
        /// <summary>
        /// Seconds of auto fire left; ChangeToAutoFile writes it before entry or while the state is
        /// running.
        /// </summary>
        public float _fDurLeft = 0.0f;

        public override CannonFireController.State StateID
        {
            get { return CannonFireController.State.AutoFire; }
        }

        public override void Enter()
        {
            base.Enter();

            entity.cannon.IsFiring = true;
        }

        public override void Execute()
        {
            base.Execute();

            // The switch happens one frame after the time runs out: with 0.05 s left and 0.1 s
            // frames, one Execute brings it to -0.05 and the next one changes state.
            if (_fDurLeft <= 0.0f)
            {
                entity.ChangeState(CannonFireController.State.NormalFire);
            }
            else
            {
                _fDurLeft -= Time.deltaTime;
            }
        }

        public override void Exit()
        {
            base.Exit();

            // 重置自动发射时间
            _fDurLeft = 0;

            // Clearing IsFiring here means that after returning to NormalFire, firing starts again
            // only with a new touch down.
            entity.cannon.IsFiring = false;
        }
    }

    public class CannonFireState_Pause : FSMState<CannonFireController, CannonFireController.State>
    {
        /// <summary>
        /// Pause registers no touch handlers, so no input changes IsFiring while it is the current
        /// state.
        /// </summary>
        public override CannonFireController.State StateID
        {
            get { return CannonFireController.State.Pause; }
        }
    }
}
