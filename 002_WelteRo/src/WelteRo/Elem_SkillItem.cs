/*
 * Drives one skill button. Init loads the icon, shows the cost, and hooks the cooldown image to
 * the skill's cast, cooldown and end events; Uninit removes these handlers on destroy. Update
 * recomputes the cost every frame and writes it into the shared FishingSkillConfig entry, which
 * OnBnClick compares with the player's score. A click shows a help dialog until a flag stored
 * under the skill name is set. After that it casts directly in local mode, or otherwise requests
 * the cast from the skill manager.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WelteRo
{
    public class Elem_SkillItem : MonoBehaviour
    {
        public Text _rmbCount;
        public Image _imgSkill;
        public Image _imgCD;

        public GameObject helpDialog;

        public int _nSkillID;

        void Start()
        {
            Init(_nSkillID);
        }

        void Update()
        {
            // costCount is written into the shared config entry, so every reader of this skill
            // sees the value set here. Free skills cost 0 and show "限免"; others cost twice
            // GetBulletCostCoinCount(5).
            FishingSkillConfig fsc = FishingSkillConfig.dic[this._nSkillID];
            if(fsc.isFree==1)
            {
                fsc.costCount = 0;
                _rmbCount.text = "限免";
            }else
            {
                fsc.costCount = WelteRoScene.Instance.playerData.GetBulletCostCoinCount( 5 ) * 2;
                _rmbCount.text = Define.GetFontText(fsc.costCount,false,false);
            }
            
        }

        public void Init(int nSkillID)
        {
            if (!FishingSkillConfig.dic.ContainsKey(nSkillID))
            {
                Debug.LogError("<color=red>[Error]</color>---没有技能配置：" + nSkillID);
                return;
            }
            _nSkillID = nSkillID;
            FishingSkillConfig fsc = FishingSkillConfig.dic[nSkillID];
            Loader.Instance.LoadRealSprite(Define.PathName_Fishing, Define.PathName_FishingSkillIcon + "/" + fsc.imgName, (Sprite s) =>
            {
                Debug.Log(fsc.imgName);
                if (s != null)
                {
                    _imgSkill.sprite = s;
                    _imgCD.sprite = s;
                }
            });

            // This label reflects the config value at Init time; the first Update overwrites it.
            if(fsc.costCount==0)
            {
                _rmbCount.text = "限免";
            }else
            {
                _rmbCount.text = Define.GetFontText(fsc.costCount,false,false);
            }
            
            // The cooldown overlay stays hidden until the skill's cast event shows it. Its fill
            // then follows the cooldown updates, and the end event hides it again.
            _imgCD.enabled = false;
            // If the skill manager returns no skill for this id, no handlers are attached and the
            // overlay never shows.
            FishingSkillBase fsb = WelteRoScene.Instance.skillManager.GetSkill(_nSkillID);
            if (fsb != null)
            {
                fsb._event._eventOnCast += this._event__eventOnCast;
                fsb._event._eventOnExcuteEnt += this._event__eventOnExcuteEnt;
                fsb._event._eventOnUpdateCD += this._event__eventOnUpdateCD;
            }
            
        }

        private void Uninit()
        {
            FishingSkillBase fsb = WelteRoScene.Instance.skillManager.GetSkill(_nSkillID);
            if (fsb != null)
            {
                fsb._event._eventOnCast -= this._event__eventOnCast;
                fsb._event._eventOnExcuteEnt -= this._event__eventOnExcuteEnt;
                fsb._event._eventOnUpdateCD -= this._event__eventOnUpdateCD;
            }
        }
        void OnDestroy()
        {
            this.Uninit();
        }

        public void OnBnClick()
        {


            // While the flag stored under the skill's name is false, a click only opens the help
            // dialog for this skill.
            if (!Persist.Instance.GetBool(FishingSkillConfig.dic[_nSkillID].skillName, false))
            {
                helpDialog.SetActive(true);
                helpDialog.GetComponent<FishingUseSKillDialog>().InitPanel(_nSkillID);
                return;
            }
            

            if (!FishingSkillConfig.dic.ContainsKey(_nSkillID))
            {
                Debug.LogWarning("<color=orange>[Warning]</color>---没有找到技能配置：" + _nSkillID);
            }
            // In local mode the skill is cast directly, with no score check.
            if (WelteRoScene.Instance.Fishinglocal)
            {

                
                WelteRoScene.Instance.skillManager.GetSkill(_nSkillID).Cast();
                return;
            }
            FishingSkillConfig fswc = FishingSkillConfig.dic[_nSkillID];
            // Online, the cast is requested only when the score covers the cost computed in
            // Update; otherwise a not-enough-score notice is shown.
            if (Player.Instance.lUserScore >= fswc.costCount)
            {
                WelteRoScene.Instance.skillManager.Req_CastSkill(_nSkillID);
            }
            else
            {
                WelteRoScene.Instance._MainUI.ShowNotice(BeforeLoad.Instance.Chinese.m_ScoreNotEnough);
            }
        }

        #region Event
        private void _event__eventOnUpdateCD(FishingSkillBase skill, float fLeftPercent)
        {
            // Image clamps fillAmount to the range 0 to 1, so values outside it show as empty or
            // full.
            _imgCD.fillAmount = fLeftPercent;
        }

        private void _event__eventOnExcuteEnt(FishingSkillBase skill)
        {
            _imgCD.enabled = false;
        }

        private void _event__eventOnCast(FishingSkillBase skill)
        {
            _imgCD.enabled = true;
        }
        #endregion
    }

}
