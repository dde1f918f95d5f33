/*
 * Provides the help window with four pages. Each toggle handler shows or hides only its own page
 * and plays the click sound, without touching the other three pages.
 */
using UnityEngine;
using DRAVOLIN.UI;
using WelteRo;

namespace WelteRo
{
    public class FishingFrameHelp : UGUIBaseFrame
    {
        public Transform _trPageSkill;
        public Transform _trPageFish;
        public Transform _trPageSpecial;
        public Transform _trPageCallUs;

        /// <summary>
        /// 关闭界面
        /// </summary>
        public void OnBnClickClose()
        {
            this.gameObject.SetActive(false);
        }

        public void OnToggleSkill(bool bToggle)
        {
            _trPageSkill.gameObject.SetActive(bToggle);
            WelteRoSoundCtrler.Instance.PlaySFX((int)SFX.SFX_Tase);
        }

        public void OnToggleFish(bool bToggle)
        {
            _trPageFish.gameObject.SetActive(bToggle);
            WelteRoSoundCtrler.Instance.PlaySFX((int)SFX.SFX_Tase);
        }

        public void OnToggleSpecial(bool bToggle)
        {
            _trPageSpecial.gameObject.SetActive(bToggle);
            WelteRoSoundCtrler.Instance.PlaySFX((int)SFX.SFX_Tase);
        }

        public void OnToggleCallUs(bool bToggle)
        {
            _trPageCallUs.gameObject.SetActive(bToggle);
            WelteRoSoundCtrler.Instance.PlaySFX((int)SFX.SFX_Tase);
        }
    }
}
