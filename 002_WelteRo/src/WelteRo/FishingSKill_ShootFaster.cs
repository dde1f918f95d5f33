/*
 * Implements skill 2, which doubles the player's shoot time scale while the skill runs and
 * restores the saved value when it ends.
 */
namespace WelteRo
{
    public class FishingSKill_ShootFaster : FishingSkillBase
    {
        float _fSrcShootTimeScale;
        /// <summary>
        /// Set while the doubled scale is in effect. A re-cast then keeps the saved original
        /// instead of saving the already doubled value: from 1 the scale goes to 2, and a re-cast
        /// leaves it at 2 rather than 4.
        /// </summary>
        bool _bScaleApplied;
        public FishingSKill_ShootFaster() : base()
        {
        }
        public override int SkillID
        {
            get
            {
                return 2;
            }
        }
        private void CastProcess(int nDur)
        {
            if (!this._bScaleApplied)
            {
                this._fSrcShootTimeScale = WelteRoScene.Instance.playerData.ShootTimeScale;
                WelteRoScene.Instance.playerData.SetShootTimeScale(this._fSrcShootTimeScale * 2);
                this._bScaleApplied = true;
            }
            // The duration in milliseconds is turned into seconds for the effect, so 5000 becomes
            // 5. The effect plays on every cast and re-cast, even when the scale is already
            // applied.
            WelteRoScene.Instance._MainUI.PlayJiSuEffect(nDur / 1000.0f);
        }
        public override void Cast()
        {
            base.Cast();
            this.CastProcess(_config.duration);
        }
        public override void SkillExecuteEnd()
        {
            base.SkillExecuteEnd();
            WelteRoScene.Instance.playerData.SetShootTimeScale(this._fSrcShootTimeScale);
            this._bScaleApplied = false;
        }
        /// <summary>
        /// Uses the caller's remaining duration instead of the configured one.
        /// </summary>
        public override void SkillReCast(int nDur)
        {
            base.SkillReCast(nDur);
            this.CastProcess(nDur);
        }
    }
}
