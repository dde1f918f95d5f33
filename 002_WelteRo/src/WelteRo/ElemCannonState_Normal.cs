/*
 * Steady cannon state adding nothing to the base Enter and Exit; firing and rotation run from
 * Elem_Cannon's Update and its two controllers.
 */
using UnityEngine;

namespace WelteRo
{
    public class ElemCannonState_Normal : evleren.FSMState<Elem_Cannon, Elem_Cannon.State>
    {
        public override Elem_Cannon.State StateID
        {
            get { return Elem_Cannon.State.Normal; }
        }



        public override void Enter()
        {
            base.Enter();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
