/*
 * Init state: logs entry, then uses a coroutine on the owning component to schedule a switch to
 * Gaming after a 0.1 delay.
 */
using evleren;

namespace WelteRo
{
    public class WelteRoState_Init : FSMState<WelteRoGame, WelteRoGame.State>
    {
        public override WelteRoGame.State StateID { get { return WelteRoGame.State.Init; } }

        public override void Enter()
        {
            base.Enter();
			DRAVOLIN.Debug.Log("<color=blue>[ToDo]</color>:进入Game Init 状态");
            // Switching from inside Enter is avoided by deferring it through the coroutine.
            entity.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() => {
                entity.ChangeState(WelteRoGame.State.Gaming);
            }, 0.1f));
        }
    }
}
