/*
 * Paused cannon state: on entry it switches the fire controller to Pause and the rotate controller
 * to AutoAim, and defines no Exit of its own.
 */
using UnityEngine;

namespace WelteRo
{
    public class ElemCannonState_Pause : evleren.FSMState<Elem_Cannon, Elem_Cannon.State>
    {
        public override Elem_Cannon.State StateID
        {
            get { return Elem_Cannon.State.Pause; }
        }

        public override void Enter()
        {
            base.Enter();
            entity.fireCtrl.ChangeState(CannonFireController.State.Pause);
            entity.rotateCtrl.ChangeState(CannonRotateController.State.AutoAim);
        }
    }
}
