/*
 * Freeze state: entering raises the freeze event with true and pauses all fish movement through a
 * shared static flag, and exiting raises false and clears the flag.
 */
using evleren;

namespace WelteRo
{
    public class WelteRoState_Freeze : FSMState<WelteRoGame, WelteRoGame.State>
    {
        public override WelteRoGame.State StateID { get { return WelteRoGame.State.Freeze; } }

        public override void Enter()
        {
            base.Enter();
            entity._event.OnGameFreezeEvent(true);
            FishMoveMotorBase.AllPaused = true;
        }

        public override void Exit()
        {
            base.Exit();
            entity._event.OnGameFreezeEvent(false);
            FishMoveMotorBase.AllPaused = false;
        }
    }
}
