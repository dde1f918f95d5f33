/*
 * State the fish enters through FishStart: after the base entry logic, Enter turns the collider
 * back on and restarts the move motor.
 */
using DG.Tweening;
using UnityEngine;
using evleren;

namespace WelteRo
{
    public class BaseFishState_Normal : evleren.FSMState<FireThing_BaseFish, FireThing_BaseFish.State>
    {
        public override FireThing_BaseFish.State StateID
        {
            get
            {
                return FireThing_BaseFish.State.Normal;
            }
        }

        public override void Enter()
        {
            base.Enter();
            entity.EnableCollider(true);
            entity.moveMotor.ReStart();

        }

       
    }
}
