/*
 * Gaming state, whose only work on entry is raising the start event, which sets up game audio
 * before notifying listeners.
 */
using evleren;
using UnityEngine;

namespace WelteRo
{
    public class WelteRoState_Gaming : FSMState<WelteRoGame, WelteRoGame.State>
    {
        public override WelteRoGame.State StateID { get { return WelteRoGame.State.Gaming; } }

        public override void Enter()
        {
            base.Enter();
            entity._event.OnGameStartEvent();
        }
    }
}
