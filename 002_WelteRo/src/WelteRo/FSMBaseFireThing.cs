/*
 * Gives a fired object the full state-machine interface by forwarding every call to its own
 * FiniteStateMachine, whose owner is the object itself.
 */
using evleren;

namespace WelteRo
{
    /// <summary>A fired thing that owns a FiniteStateMachine.</summary>
    public class FSMBaseFireThing<T, U> : BaseFireThing, IFSM<T, U>
    {
        /// <summary>
        /// Null until FSMInit runs; every other member uses it, so FSMInit must come first.
        /// </summary>
        public FiniteStateMachine<T, U> FSM;

        /// <summary>
        /// The owner cast succeeds only when this object is a T, so T must be the concrete subclass
        /// or a type it derives from; otherwise it throws InvalidCastException.
        /// </summary>
        public virtual void FSMInit() { FSM = new FiniteStateMachine<T, U>((T)(object)this); }
        public void FSMUpdate() { FSM.Update(); }
        public void FSMLateUpdate() { FSM.LateUpdate(); }
        public void ChangeGlobalState(FSMState<T, U> NewState) { FSM.ChangeGlobalState(NewState); }
        public void ChangeGlobalState(U state) { FSM.ChangeGlobalState(state); }
        public void ChangeState(FSMState<T, U> NewState, float fDelay) { FSM.ChangeState(NewState, fDelay); }
        public void ChangeState(FSMState<T, U> NewState) { FSM.ChangeState(NewState); }
        public void RevertToPreviousState() { FSM.RevertToPreviousState(); }
        public void ChangeState(U stateID) { FSM.ChangeState(stateID); }
        public void ChangeState(U stateID, float fDelay) { FSM.ChangeState(stateID, fDelay); }
        public FSMState<T, U> RegisterState(FSMState<T, U> state) { return FSM.RegisterState(state); }
        public void UnregisterState(FSMState<T, U> state) { FSM.UnregisterState(state); }
        public U GetCurStateID() { return FSM.GetCurStateID(); }
        public FSMState<T, U> GetCurState() { return FSM.GetCurState(); }
    }
}
