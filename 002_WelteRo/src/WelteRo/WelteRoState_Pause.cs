/*
 * Pause state with no behaviour of its own; GameBackToHall enters it when leaving the game.
 */
using evleren;

namespace WelteRo
{
    public class WelteRoState_Pause : FSMState<WelteRoGame, WelteRoGame.State>
    {
        public override WelteRoGame.State StateID { get { return WelteRoGame.State.Pause; } }
    }
}
