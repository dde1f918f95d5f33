/*
 * State the fish is put into by OnThingCreate; its Enter adds nothing to the base FSMState entry.
 */
namespace WelteRo
{

    public class BaseFishState_Prepare : evleren.FSMState<FireThing_BaseFish, FireThing_BaseFish.State>
    {
        public override FireThing_BaseFish.State StateID
        {
            get
            {
                return FireThing_BaseFish.State.Prepare;
            }
        }

        public override void Enter()
        {
            base.Enter();
        }
    }
}
