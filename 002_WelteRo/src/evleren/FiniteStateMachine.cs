/*
 * Keeps states by ID for one owner and switches between them, calling Exit on the old state before
 * Enter on the new. Changes by ID look the state up first. A timed change waits in a single
 * pending slot, which Update applies before running the states. The global state runs beside the
 * current one and is switched on its own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace evleren
{
    /// <summary>
    /// Holds the registered states of one owner, runs the current and the global state, and switches
    /// states with Exit/Enter. A delayed change is applied by the first Update after its time.
    /// </summary>
    public class FiniteStateMachine<T, U>
    {
        T _owner;
        Dictionary<U, FSMState<T, U>> _dict = new Dictionary<U, FSMState<T, U>>();
        /// <summary>
        /// _prev is the state before the last switch; _pending holds at most one timed change, and
        /// a newer one replaces it.
        /// </summary>
        FSMState<T, U> _cur, _prev, _global, _pending;
        float _fPendingTime;

        public FiniteStateMachine(T owner)
        {
            _owner = owner;
        }

        public FSMState<T, U> RegisterState(FSMState<T, U> state)
        {
            // The state receives the owner here; a state whose ID is already registered replaces
            // the earlier entry.
            state.RegisterState(_owner);
            _dict[state.StateID] = state;
            return state;
        }

        public void UnregisterState(FSMState<T, U> state)
        {
            // Removal goes by ID only; a removed current state stays current.
            _dict.Remove(state.StateID);
        }

        FSMState<T, U> Find(U stateID)
        {
            FSMState<T, U> state;
            if (!_dict.TryGetValue(stateID, out state))
            {
                // An unknown ID is logged and null is returned, so ChangeState by that ID does
                // nothing, while ChangeGlobalState exits the global state and leaves none.
                Debug.LogError("FSM state not registered: " + stateID);
            }
            return state;
        }

        public void ChangeState(FSMState<T, U> NewState)
        {
            if (NewState == null)
            {
                return;
            }
            // An immediate change cancels any pending one.
            _pending = null;
            _prev = _cur;
            if (_cur != null)
            {
                _cur.Exit();
            }
            _cur = NewState;
            _cur.Enter();
        }

        /// <summary>
        /// At Time.time 10 with delay 0.5, the change waits for the first Update at 10.5 or later;
        /// a null state with a positive delay clears the pending change.
        /// </summary>
        public void ChangeState(FSMState<T, U> NewState, float fDelay)
        {
            if (fDelay <= 0f)
            {
                ChangeState(NewState);
                return;
            }
            _pending = NewState;
            _fPendingTime = Time.time + fDelay;
        }

        public void ChangeState(U stateID) { ChangeState(Find(stateID)); }
        public void ChangeState(U stateID, float fDelay) { ChangeState(Find(stateID), fDelay); }

        public void ChangeGlobalState(FSMState<T, U> NewState)
        {
            if (_global != null)
            {
                _global.Exit();
            }
            _global = NewState;
            if (_global != null)
            {
                _global.Enter();
            }
        }

        public void ChangeGlobalState(U stateID) { ChangeGlobalState(Find(stateID)); }

        public void RevertToPreviousState()
        {
            // Calling it twice switches back and forth between the last two states.
            ChangeState(_prev);
        }

        public void Update()
        {
            if (_pending != null && Time.time >= _fPendingTime)
            {
                // Applied before Execute, so the new state already runs in this Update, after the
                // global state.
                ChangeState(_pending);
            }
            if (_global != null) _global.Execute();
            if (_cur != null) _cur.Execute();
        }

        public void LateUpdate()
        {
            if (_global != null) _global.LateExecute();
            if (_cur != null) _cur.LateExecute();
        }

        public U GetCurStateID()
        {
            return _cur != null ? _cur.StateID : default(U);
        }

        public FSMState<T, U> GetCurState()
        {
            return _cur;
        }
    }
}
