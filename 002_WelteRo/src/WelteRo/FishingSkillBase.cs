/*
 * Base for fishing skills. It holds the casting flag, a cooldown timer and the skill's
 * configuration, plus events that tell listeners about casts, cooldown progress and the end of
 * execution. Reset loads the configuration by SkillID. Cast or SkillReCast starts the timer,
 * Update reports progress on each call while casting, and SkillExecuteEnd clears the state.
 */
using System;
using UnityEngine;
using evleren;

namespace WelteRo
{
    public class FishingSkillBase
    {
        protected FishingSkillConfig _config;
        private bool _bCasting;
        public FishingSkillEvent _event = new FishingSkillEvent();
        public FishingSkillBase()
        {
        }
        /// <summary>
        /// Each raise method checks for subscribers before invoking, since an event with no
        /// handlers is null.
        /// </summary>
        public class FishingSkillEvent
        {
            public delegate void OnCast(FishingSkillBase skill);
            public delegate void OnExcuteEnt(FishingSkillBase skill);
            public delegate void OnUpdateCD(FishingSkillBase skill, float fLeftPercent);
            public event OnCast _eventOnCast;
            public event OnUpdateCD _eventOnUpdateCD;
            public event OnExcuteEnt _eventOnExcuteEnt;
            public void OnCastEvent(FishingSkillBase skill)
            {
                if (_eventOnCast != null)
                {
                    _eventOnCast(skill);
                }
            }
            public void OnUpdateCDEvent(FishingSkillBase skill, float fLeftPercent)
            {
                if (_eventOnUpdateCD != null)
                {
                    _eventOnUpdateCD(skill, fLeftPercent);
                }
            }
            public void OnExcuteEntEvent(FishingSkillBase skill)
            {
                if (_eventOnExcuteEnt != null)
                {
                    _eventOnExcuteEnt(skill);
                }
            }
        }
        /// <summary>
        /// Subclasses must override this. The base getter throws, so Reset fails on a skill that
        /// does not override it.
        /// </summary>
        public virtual int SkillID
        {
            get
            {
                throw new ArgumentException("SkillID not spicified in child class");
            }
        }
        public virtual bool IsInCD()
        {
            return !this._cdSkill.IsFinished;
        }
        ActionCD _cdSkill = new ActionCD();
        /// <summary>
        /// Does nothing unless a cast is active. While the timer runs, it advances with Time.time
        /// and reports the remaining fraction. Once the timer finishes, the skill ends here only
        /// when Fishinglocal is true; otherwise it stays casting until SkillExecuteEnd is called
        /// elsewhere.
        /// </summary>
        public virtual void Update()
        {
            if (!this._bCasting)
            {
                return;
            }
            if (!this._cdSkill.IsFinished)
            {
                this._cdSkill.Update(Time.time);
                this._event.OnUpdateCDEvent(this, this._cdSkill.GetLeftPercent());
            }
            else
            {
                if (WelteRoScene.Instance.Fishinglocal)
                {
                    this.SkillExecuteEnd();
                }
            }
        }
        /// <summary>
        /// Must run before Cast, which reads _config.duration. A missing configuration is logged
        /// and leaves _config unchanged.
        /// </summary>
        public virtual void Reset()
        {
            this._bCasting = false;
            if (!FishingSkillConfig.dic.ContainsKey(SkillID))
            {
                Debug.LogWarning("<color=orange>[Warning]</color>---找不到技能配置:" + SkillID);
                return;
            }
            this._config = FishingSkillConfig.dic[SkillID];
        }
        /// <summary>
        /// Starts the timer with the configured duration, so that one value sets both the active
        /// time and the progress Update reports.
        /// </summary>
        public virtual void Cast()
        {
            this._bCasting = true;
            _cdSkill.StartCooldown(_config.duration);
            WelteRoSoundCtrler.Instance.PlaySFX(14);
            this._event.OnCastEvent(this);
        }
        public virtual void SkillExecuteEnd()
        {
            this._bCasting = false;
            this._cdSkill.StartCooldown(0);
            this._event.OnExcuteEntEvent(this);
        }
        /// <summary>
        /// Works like Cast, but takes the duration from the caller and plays no sound.
        /// </summary>
        public virtual void SkillReCast(int nDur)
        {
            this._bCasting = true;
            this._cdSkill.StartCooldown(nDur);
            this._event.OnCastEvent(this);
        }
    }
}
