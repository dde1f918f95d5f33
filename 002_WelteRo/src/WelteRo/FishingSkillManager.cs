/*
 * Keeps a registry of fishing skills keyed by skill ID and routes cast requests and notifications
 * to them. Init clears the registry and registers four skill objects, resetting each. Update ticks
 * them in registration order through _lstId. Req_CastSkill drops a request while the skill is in
 * cooldown; otherwise it raises the local request event and forwards the request to
 * FishingResolveData. OnCastSkill, OnCastSkillEnd and OnSkillReCast dispatch to the matching skill
 * object. The skill subclasses switch cannon or game state on while a skill runs and off again at
 * its end.
 */
using System.Collections.Generic;

namespace WelteRo
{
    public class FishingSkillManager
    {

        /// <summary>
        /// Wraps the two events so that raising them first checks for subscribers.
        /// </summary>
        public class FishingSkillManagerEvent
        {
            public delegate void OnReqCastSkill(int nSkillID);

            public delegate void OnOnSkillEndNtf(int nSkillId);
			
            public event OnReqCastSkill _eventOnReqCastSkill;

            public event OnOnSkillEndNtf _eventOnOnSkillEndNtf;

            public void OnReqCastSkillEvent( int nSkillID)
            {
                if (this._eventOnReqCastSkill != null)
                {
                    this._eventOnReqCastSkill(nSkillID);
                }
            }

            public void OnOnSkillEndNtfEvent(int nSkillId)
            {
                if (this._eventOnOnSkillEndNtf != null)
                {
                    this._eventOnOnSkillEndNtf(nSkillId);
                }
            }
        }

        public FishingSkillManagerEvent _event = new FishingSkillManagerEvent ();

        /// <summary>
        /// Records registration order for Update; the dictionary alone gives lookup by ID.
        /// </summary>
        private List<int> _lstId = new List<int> ();

        private Dictionary<int, FishingSkillBase> _dictSkill = new Dictionary<int, FishingSkillBase> ();

        public void Init()
        {
            this._dictSkill.Clear ();
            this._lstId.Clear ();
            this.RegisterSkill (new FishingSkill_AutoShoot ());
            this.RegisterSkill (new FishingSKill_ShootFaster ());
            this.RegisterSkill (new FishingSkill_AimAt ());
            this.RegisterSkill (new FishingSkill_ShotGun ());
        }

        public FishingSkillBase GetSkill(int nSkillID)
        {
            // An unknown ID returns null. IsInCD, OnCastSkill, OnCastSkillEnd and OnSkillReCast
            // call through the result directly, so an unregistered ID throws
            // NullReferenceException there.
            if (!this._dictSkill.ContainsKey (nSkillID))
            {
                return null;
            }
            return this._dictSkill[nSkillID];
        }

        public bool IsInCD(int nSKillID)
        {
            return this.GetSkill (nSKillID).IsInCD ();
        }
			
        public void Update()
        {
            for (int i = 0; i < this._lstId.Count; i++)
            {
                this._dictSkill [this._lstId [i]].Update ();
            }
        }

        private void RegisterSkill(FishingSkillBase skill)
        {
            skill.Reset ();
            // Dictionary.Add throws ArgumentException on a repeated SkillID, so no two registered
            // skills can share an ID.
            this._dictSkill.Add (skill.SkillID, skill);
            this._lstId.Add (skill.SkillID);
        }

        public void Req_CastSkill(int nSkillID)
        {
            // A skill in cooldown is dropped without notice: neither the event nor the request
            // goes out.
            if (this.IsInCD (nSkillID))
            {
                return;
            }
            // The local event fires before the request is forwarded, so listeners see every
            // attempt that passed the cooldown check.
            _event.OnReqCastSkillEvent (nSkillID);
            Singleton<FishingResolveData>.Instance.Req_CastSkill(nSkillID);
        }

        public void OnCastSkill(int nSkillID)
        {
            this.GetSkill (nSkillID).Cast ();
        }

        public void OnCastSkillEnd(int nSkillID)
        {
            this.GetSkill (nSkillID).SkillExecuteEnd ();
        }

        public void OnSkillReCast(int nSkillID, int nDur)
        {
            this.GetSkill (nSkillID).SkillReCast (nDur);
        }
    }
   
    /// <summary>
    /// Skill 4 turns on auto-aim and auto-firing for the configured duration and opens the cannon's
    /// aim animation; SkillExecuteEnd turns all three off.
    /// </summary>
    public class FishingSkill_AimAt : FishingSkillBase
    {
        public override int SkillID
        {
            get
            {
                return 4;
            }
        }

        public override void Cast()
        {
            base.Cast();
            this.CastProcess();
        }

        public override void SkillExecuteEnd()
        {
            base.SkillExecuteEnd();

			WelteRoScene.Instance.cannonData.ChangeToAutoAim (bAutoAim:false);
			WelteRoScene.Instance.cannonData.ChangeToAutoFiring (bAuto:false, fDur:0);
            WelteRoScene.Instance._elemCannon.OpenAnimAt (bOpen: false);
        }

        /// <summary>
        /// After the base handles nDur, the cannon state is applied again, and the auto-fire
        /// duration passed is still _config.duration, not nDur.
        /// </summary>
        public override void SkillReCast(int nDur)
        {
            base.SkillReCast(nDur);
            this.CastProcess();
        }

        private void CastProcess()
        {
            WelteRoScene.Instance.cannonData.ChangeToAutoAim (bAutoAim:true);
            // The float cast keeps fractions: a duration of 1500 becomes fDur 1.5, where integer
            // division would give 1.
            WelteRoScene.Instance.cannonData.ChangeToAutoFiring(bAuto: true, fDur: (float)_config.duration/1000);
			WelteRoScene.Instance._elemCannon.OpenAnimAt (bOpen: true);
        }
			
    }

    /// <summary>
    /// Skill 1 switches the cannon to auto-firing for the configured duration and switches it off
    /// at the end.
    /// </summary>
    public class FishingSkill_AutoShoot : FishingSkillBase
    {
        public override int SkillID
        {
            get
            {
                return 1;
            }
        }

        public override void Cast()
        {
            base.Cast();
            this.CastProcess();
        }

        public override void SkillExecuteEnd()
        {
            base.SkillExecuteEnd();
            WelteRoScene.Instance.cannonData.ChangeToAutoFiring(bAuto: false, fDur: 0);

        }

        public override void SkillReCast(int nDur)
        {
            base.SkillReCast(nDur);
            this.CastProcess();
        }

        private void CastProcess()
        {
            WelteRoScene.Instance.cannonData.ChangeToAutoFiring(bAuto: true, fDur: (float)_config.duration/1000);
        }
    }

    /// <summary>
    /// Enters game freeze on cast and recast and leaves it at the end. Its SkillID is 4, the same
    /// as FishingSkill_AimAt; Init doesn't register it, so GetSkill(4) returns the aim skill.
    /// </summary>
    public class FishingSkill_Freeze : FishingSkillBase
    {
        public override int SkillID
        {
            get
            {
                return 4;
            }
        }

        public override void Cast()
        {
            base.Cast();
            this.CastProcess();
        }

        public override void SkillExecuteEnd()
        {
            base.SkillExecuteEnd();
            WelteRoScene.Instance._welteRoGame.GameInFreeze(bEnter: false);
        }

        public override void SkillReCast(int nDur)
        {
            base.SkillReCast(nDur);
            this.CastProcess();
        }

        private void CastProcess()
        {
            WelteRoScene.Instance._welteRoGame.GameInFreeze(bEnter: true);
        }
    }

    /// <summary>
    /// Skill 5 sets cannonData.IsShotGun while it runs; recast sets it again, and the end clears
    /// it.
    /// </summary>
    public class FishingSkill_ShotGun : FishingSkillBase
    {
        public override int SkillID
        {
            get
            {
                return 5;
            }
        }
        public override void Cast()
        {
            base.Cast();

            CastTheSkill();
        }

        public void CastTheSkill()
        {
            WelteRoScene.Instance.cannonData.IsShotGun = true;
        }

        public override void SkillExecuteEnd()
        {
            base.SkillExecuteEnd();

            WelteRoScene.Instance.cannonData.IsShotGun = false;
        }

        public override void SkillReCast(int nDur)
        {
            base.SkillReCast(nDur);
            CastTheSkill();
        }
    }
}
