/*
 * Confirmation dialog for casting a fishing skill. InitPanel looks up the skill's config and fills
 * in the icon, name, description and cost. CastSkillButton then either casts the skill directly in
 * local mode or sends a cast request if the player's score covers the cost. InitPanel must run
 * first, because casting uses _skillid and config. The "show next" toggle stores a flag keyed by
 * the skill name.
 */
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.UI;
using WelteRo;

public class FishingUseSKillDialog :UGUIBaseFrame {
    public int _skillid;
    public Image skillIcon;
    public Image freeImage;
    public Text skillDes;
    public Text skillName;
    public Toggle isShowNext;
    public Text skillCost;
    public FishingSkillConfig config;

    void Start()
    {

    }
    public void InitPanel(int skillid)
    {
        _skillid = skillid;
        // An unknown id logs an error and returns, leaving the panel showing its previous
        // contents.
        if (!FishingSkillConfig.dic.ContainsKey(skillid))
        {
            Debug.LogError("<color=red>[Error]</color>---没有技能配置：" + skillid);
            return;
        }

        config = FishingSkillConfig.dic[skillid];
        // The icon loads through a callback. A null sprite leaves the current icon in place.
        Loader.Instance.LoadRealSprite(
            Define.PathName_Fishing,
            Define.PathName_FishingSkillIcon + "/" + config.imgName,
            (s) =>
            {
                if (s != null)
                {
                    skillIcon.sprite = s;
                }
            });

        // A cost of zero shows the free marker instead of a price.
        if (config.costCount == 0)
        {
            skillCost.gameObject.SetActive(false);
            freeImage.gameObject.SetActive(true);
        }
        else
        {
            skillCost.gameObject.SetActive(true);
            skillCost.text = Define.GetFontText(config.costCount);
            freeImage.gameObject.SetActive(false);
        }
        skillName.text = config.skillName;
        skillDes.text = config.skillHelp;
    }

    public void OnMySelfClick()
    {
        gameObject.SetActive(false);
    }

    public void OnCloseClick()
    {
        gameObject.SetActive(false);
		WelteRoSoundCtrler.Instance.PlaySFX((int)SFXDefine.ButtonClick);
    }

    public void CastSkillButton()
    {
		WelteRoSoundCtrler.Instance.PlaySFX((int)SFXDefine.ButtonClick);
        // The flag is saved before the cast and the toggle is reset, so the dialog next opens
        // unchecked.
        if (isShowNext.isOn)
        {
            Persist.Instance.SetBool(config.skillName, true);
            isShowNext.isOn = false;
        }
        if (WelteRoScene.Instance.Fishinglocal)
        {
            WelteRoScene.Instance.skillManager.GetSkill(_skillid).Cast();
            OnMySelfClick();
            return;
        }

        // The config is read again by id. A score equal to the cost is enough: with score 100 and
        // cost 100, the request is sent.
        config = FishingSkillConfig.dic[_skillid];
        if (Player.Instance.lUserScore >= config.costCount)
        {
            WelteRoScene.Instance.skillManager.Req_CastSkill(_skillid);
        }
        else
        {
            WelteRoScene.Instance._MainUI.ShowNotice(BeforeLoad.Instance.Chinese.m_ScoreNotEnough);
        }
        OnMySelfClick();
    }

    void Update()
    {

    }
}
