/*
 * Initial cannon state: on entry it applies the scene's stored level without the switch effect,
 * copies the player's shoot time scale to the animation, then moves straight to Normal.
 */
using UnityEngine;

namespace WelteRo
{
    public class ElemCannonState_Init : evleren.FSMState<Elem_Cannon, Elem_Cannon.State>
    {
        public override Elem_Cannon.State StateID
        {
            get { return Elem_Cannon.State.Init; }
        }

        public override void Enter()
        {
            base.Enter();
            entity.OnSetLv(WelteRoScene.Instance.cannonData.Level, false);
            entity._animCtrler.ShootTimeScale = WelteRoScene.Instance.playerData.ShootTimeScale;
            entity.ChangeState(Elem_Cannon.State.Normal);
        }
    }
}
