/*
 * State machine contract generic over T and a state id type U. It has init and per-frame update
 * calls, changes to the global or current state by object or by id, optionally delayed, reverting
 * to the previous state, state registration and current-state queries. RunOpportunity lists four
 * run timings.
 */
namespace evleren
{
    public interface IFSM<T, U>
    {
        void FSMInit();
        void FSMUpdate();
        void FSMLateUpdate();
        void ChangeGlobalState(FSMState<T, U> NewState);
        void ChangeGlobalState(U state);
        void ChangeState(FSMState<T, U> NewState, float fDelay);
        void ChangeState(FSMState<T, U> NewState);
        void RevertToPreviousState();
        void ChangeState(U stateID);
        void ChangeState(U stateID, float fDelay);
        FSMState<T, U> RegisterState(FSMState<T, U> state);
        void UnregisterState(FSMState<T, U> state);
        U GetCurStateID();
        FSMState<T, U> GetCurState();
    }

    public enum RunOpportunity
    {
        Awake = 0,
        Start = 1,
        Enable = 2,
        Manual = 3,
    }
}
