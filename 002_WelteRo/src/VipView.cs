/*
 * VIP dialog. Awake binds child objects by path and hooks their click, down and up handlers
 * through EventTriggerListener. Show picks the starting page from the player's VIP level.
 * ResetView fills the level header, progress slider and remaining days, and ViewByVipLev fills a
 * page's gift lines and gray state. Claim clicks update Player's claim flags before sending the
 * network request, so repeated clicks send only once. The Receive methods turn server results into
 * reward effects.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using System.Collections.Generic;


public class VipView : BaseDialog
{
    Text titleVIPLevel;
    Text titleVIPFrom;
    Text titleVIPTo;
    Slider titleSlider;
    Text titleLeftDays;
    Text m_SliderText;
    Text[] m_ContentList;
    GameObject[] m_IconList;
    Image[] m_GiftImage;
    GameObject m_Btn_Left;
    GameObject m_Btn_Right;

    /// <summary>
    /// The page is a VIP level. The arrow buttons keep it within 0..10, and ViewByVipLev shows page
    /// 0 as level 1.
    /// </summary>
    int m_CurPage = 1;
    GameObject m_Icon_CanGive;
    GameObject m_Icon_Gived;
    GameObject m_Icon_NoVip;

    GameObject m_Tip_Vip;
    GameObject m_Tip_Gift;

    GameObject m_Icon_1;  //按钮预览图标1（非vip状态）
    GameObject m_Icon_2;  //按钮预览图标2（vip状态）

    void Awake()
    {
        base.Awake();
        //按钮控件绑定
        m_Icon_CanGive = transform.FindChild("Title/DaySign/new").gameObject;
        m_Icon_Gived = transform.FindChild("Title/DaySign/old").gameObject;
        m_Icon_NoVip = transform.FindChild("Title/DaySign/gray").gameObject;
        GameObject obj = transform.FindChild("Title/DaySign").gameObject;
        EventTriggerListener.Get(obj).onClick = ClickDaySign;
        obj = transform.FindChild("Title/Panel_Page/Right/GetGift").gameObject;
        EventTriggerListener.Get(obj).onClick = ClickVIPGift;
        m_GiftImage = obj.GetComponentsInChildren<Image>();
        obj = transform.FindChild("Title/Panel_Page/Right/Gifts").gameObject;
        EventTriggerListener.Get(obj).onDown = DownGiftIcon;
        EventTriggerListener.Get(obj).onUp = UpGiftIcon;

        m_Btn_Left = transform.FindChild("Button_Left").gameObject;
        EventTriggerListener.Get(m_Btn_Left).onClick = ClickLeft;
        m_Btn_Right = transform.FindChild("Button_Right").gameObject;
        EventTriggerListener.Get(m_Btn_Right).onClick = ClickRight;

        obj = transform.FindChild("Title/GetVIP").gameObject;
        EventTriggerListener.Get(obj).onClick = ShowBuyPanel;
        m_Icon_1 = transform.FindChild("Title/GetVIP/v1").gameObject;
        m_Icon_2 = transform.FindChild("Title/GetVIP/v2").gameObject;

        m_Tip_Vip = transform.FindChild("Title/UpgradeTip").gameObject;
        m_Tip_Gift = transform.FindChild("Title/Panel_Page/Tip").gameObject;
        m_Tip_Gift.SetActive(false);


        titleVIPLevel = transform.FindChild("Title/Vip/Text").gameObject.GetComponent<Text>();
        titleVIPFrom = transform.FindChild("Title/VIPFrom").gameObject.GetComponent<Text>();
        titleVIPTo = transform.FindChild("Title/VIPTo").gameObject.GetComponent<Text>();
        titleSlider = transform.FindChild("Title/Slider").gameObject.GetComponent<Slider>();
        titleLeftDays = transform.FindChild("Title/LeftTimeTip/Text").gameObject.GetComponent<Text>();
        m_SliderText = transform.FindChild("Title/Slider/Text").gameObject.GetComponent<Text>();


        Transform content = transform.FindChild("Title/Panel_Page/Left");
        // One Text and one "Image" child per row under Panel_Page/Left. Index i pairs the two
        // arrays.
        m_ContentList = new Text[content.childCount];
        m_IconList = new GameObject[content.childCount];
        for (int i = 0; i < content.childCount; ++i)
        {
          m_ContentList[i] = content.GetChild(i).GetComponentInChildren<Text>();
          m_IconList[i] = content.GetChild(i).FindChild("Image").gameObject;

        }

        transform.localScale = Vector3.zero;
    }

    void ClickLeft(GameObject btn)
    {
        m_CurPage--;
        // The left button is hidden on pages 0 and 1, so the lower clamp only matters when the
        // page is already 0.
        if (m_CurPage < 0)
        {
            m_CurPage = 0;
        }
        ViewByVipLev(m_CurPage);
    }

    void ClickRight(GameObject btn)
    {
        m_CurPage++;
        // The fixed cap is 10. The right button is also hidden once the page equals
        // VIP_ViewDataList.Count.
        if (m_CurPage > 10)
        {
            m_CurPage = 10;
        }
        ViewByVipLev(m_CurPage);
    }

    /// <summary>
    /// 长按礼物图标，展示tip
    /// </summary>
    /// <param name="btn"></param>
    void DownGiftIcon(GameObject btn)
    {
        m_Tip_Gift.SetActive(true);
        VipViewData data = Player.Instance.GetMaxVipValue(m_CurPage);
        // With no data for the page, the tip still opens and keeps whatever text it last had.
        if (data != null)
        {
            Text tip = m_Tip_Gift.GetComponentInChildren<Text>();
            tip.text = data.m_Tip;
        }

    }

    void UpGiftIcon(GameObject btn)
    {
        m_Tip_Gift.SetActive(false);
    }

    /// <summary>
    /// 领取VIP礼物
    /// </summary>
    /// <param name="go"></param>
    void ClickVIPGift(GameObject go)
    {   
        // VIP_ResidueTime is the remaining time that ResetView shows in days. Below 1, the player
        // is treated as not VIP.
        if(Player.Instance.VIP_ResidueTime < 1)
        {
            Global.Instance.Dialog.ShowOne("您不是VIP会员或者VIP已到期，无法领取", null);
            return;
        }
        if (!Player.Instance.IsVipGet(m_CurPage))
        {    
            // The button is grayed and the level marked as claimed before the request, and the
            // level is stored in LobbyResolveData for the request that follows.
            SetGiftBtn(true);
            Player.Instance.SetVipGet(m_CurPage, true);
            LobbyResolveData.Instance.m_CurVipLev = m_CurPage;

            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.VIPGift);

        }
    }

    /// <summary>
    /// 领取VIP每日礼物
    /// </summary>
    /// <param name="go"></param>
    void ClickDaySign(GameObject go)
    {
        // This icon is active only when Show found a VIP who has not signed today, so other clicks
        // are ignored.
        if(!m_Icon_CanGive.activeSelf)
        {
            return;
        }

        if (Player.Instance.VIP_ResidueTime < 1)
        {
            Global.Instance.Dialog.ShowOne("您不是VIP会员或者VIP已到期，无法领取", null);
            return;
        }
        if (!Player.Instance.VIP_bSign)
        {
            // The sign flag and icons change locally before the request is sent.
            Player.Instance.VIP_bSign = true;
            m_Icon_Gived.SetActive(true);
            m_Icon_CanGive.SetActive(false);
            m_Icon_NoVip.SetActive(false);
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.VIPGlod);
        }
    }


    //领取vip礼包特效 
    public  void Receive_VipGift(CMD_GR_GetVipPackage data)
    {
        List<ProduceIconData> list = new List<ProduceIconData>();
        if (data.dwHornCount > 0)
        {
            ProduceIconData itemData1 = new ProduceIconData(ProduceIconType.xiaolaba, data.dwHornCount);
            list.Add(itemData1);
        }
        if (data.dwCalCardTimes > 0)
        {
            // Converts seconds to whole days, truncating: 259200 gives 3, and 100000 gives 1.
            ProduceIconData itemData2 = new ProduceIconData(ProduceIconType.jipaiqi, data.dwCalCardTimes/3600/24);
            list.Add(itemData2);
        }
        // The effect is parented to the dialog's parent and receives the list even when it is
        // empty.
        Global.Instance.NumList.ShowRewardEffect(transform.parent, list, null);
    }

    //领取sign奖励特效
    public void Receive_VipSign(int score)
    {
        List<ProduceIconData> list = new List<ProduceIconData>();
        if (score > 0)
        {
            ProduceIconData itemData1 = new ProduceIconData(ProduceIconType.jingbi, score);
            list.Add(itemData1);
        }
        Global.Instance.NumList.ShowRewardEffect(transform.parent, list, null);
    }

    public  void ResetView()
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }

        Player player = Player.Instance;

        // Header range: VIP level 3 shows VIP3 to VIP4, and level 10 shows VIP10 to VIP10. A
        // negative level shows as 0.
        int vipLeft = player.VIP_Level < 0 ? 0 : player.VIP_Level;
        int vipRight = player.VIP_Level + 1 > 10 ? 10 : player.VIP_Level + 1;
        titleVIPFrom.text = "VIP" + vipLeft;
        titleVIPTo.text = "VIP" + vipRight;
        // Uses the player's level, not m_CurPage.
        ViewByVipLev(player.VIP_Level);

        //进度
        Debug.Log("Player.Instance.VIP_Value  = " + Player.Instance.VIP_Value);
        if (player.VIP_Level > 0)
        {
            // The bar's target comes from the next level's data. If that data is missing, the
            // early return also leaves the remaining-days text unchanged.
            VipViewData vipData = Player.Instance.GetMaxVipValue(vipRight);
            if (vipData == null)
            {
                return;
            }
            
            int maxValue = vipData.m_MaxValue;
            // At the last level, which equals the list count, the bar is full and shows no number.
            if (player.VIP_Level == Player.Instance.VIP_ViewDataList.Count)
            {
                m_SliderText.text = string.Empty;
                titleSlider.value = 1;
            }
            else
            {
                m_SliderText.text = Player.Instance.VIP_Value.ToString() + " / " + maxValue;
                // 1f forces float division, e.g. 150 / 300 gives 0.5.
                titleSlider.value = 1f * Player.Instance.VIP_Value / maxValue;
            }
        }
        else
        {
            m_SliderText.text = string.Empty;
            titleSlider.value = 0.0f;
        }

        //剩余时间
        int leftTime = player.VIP_ResidueTime;
        string sTime = string.Empty;
        // More than 5 days shows in green, 1–5 days in red, and anything below 1 shows the expired
        // label in red.
        if (leftTime > 5)
        {
            sTime = Define.GetName_Color(leftTime.ToString() + "天", "00ff00", 20);
        }
        else if (leftTime >= 1)
        {
            sTime = Define.GetName_Color(leftTime.ToString() + "天", "ff0000", 20);
        }
        else
        {
            sTime = Define.GetName_Color("已到期", "ff0000", 20); 
        }
        titleLeftDays.text = sTime;
        // The remaining-time row is hidden for players at level 0.
        if (Player.Instance.VIP_Level == 0)
        {           
            titleLeftDays.transform.parent.gameObject.SetActive(false);
        }
        else 
        {           
            titleLeftDays.transform.parent.gameObject.SetActive(true);
        }

    }

    void ViewByVipLev(int lev)
    {
        int showLev = lev;
        // Levels 0 and 1 both display page 1 with only the right arrow.
        if (lev == 0 || lev == 1)
        {
            m_Btn_Left.SetActive(false);
            m_Btn_Right.SetActive(true);
            showLev = 1;
        }
        else if (lev == Player.Instance.VIP_ViewDataList.Count)
        {
            m_Btn_Left.SetActive(true);
            m_Btn_Right.SetActive(false);
        }
        else
        {
            m_Btn_Left.SetActive(true);
            m_Btn_Right.SetActive(true);
        }

        titleVIPLevel.text = showLev.ToString();
        //VIP礼物
        VipViewData data = Player.Instance.GetMaxVipValue(showLev);
        if (data != null)
        {
            int maxContent = data.m_Content.Count;
            // Under these two rule IDs, the last gift line of the level is not shown.
            if (Define.m_RuleID == Define.m_SceneID_SK
                || Define.m_RuleID == Define.m_SceneID_BJ)
            {
                maxContent = data.m_Content.Count - 1;
            }

            for (int i = 0; i < m_ContentList.Length; ++i)
            {
                if (i < maxContent)
                {
                    m_IconList[i].SetActive(true);
                    m_ContentList[i].text = data.m_Content[i];
                    // The text is swapped first, faded to 0 over 0.2 seconds, then faded back to 1
                    // over 0.5 seconds after a 0.2-second delay, with linear easing.
                    m_ContentList[i].DOFade(0, 0.2f);
                    Tween tween = m_ContentList[i].DOFade(1, 0.5f);
                    tween.SetDelay(0.2f);
                    tween.SetEase(Ease.Linear);
                }
                else
                {
                    m_ContentList[i].text = string.Empty;
                    m_IconList[i].SetActive(false);
                }
            }
        }

        //领取情况
        if (Player.Instance.VIP_Level == 0 || Player.Instance.VIP_Level < lev)
        {
            SetGiftBtn(true);
        }
        else
        {
            SetGiftBtn(Player.Instance.IsVipGet(lev));
        }
    }


    /// <summary>
    /// VIP礼物领取后变灰
    /// </summary>
    void SetGiftBtn(bool bGet)
    {
        foreach (Image img in m_GiftImage)
        {
            // Gray only when the shared gray material exists. A null material restores the image's
            // default look.
            if (bGet && Global.Instance.NumList.m_Material_Gray != null)
            {
                img.material = Global.Instance.NumList.m_Material_Gray;
            }
            else
            {
                img.material = null;
            }
        }
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        base.Show();
        // Non-VIP players open on page 1, and VIP players open on their own level.
        m_CurPage = Player.Instance.VIP_Level == 0 ? 1 : Player.Instance.VIP_Level;

        ResetView();
        // All three sign icons are cleared, then exactly one is re-enabled below.
        m_Icon_CanGive.SetActive(false);
        m_Icon_Gived.SetActive(false);
        m_Icon_NoVip.SetActive(false);
        if (Player.Instance.VIP_ResidueTime > 0)
        {
            m_Tip_Vip.SetActive(true);
            if (Player.Instance.VIP_bSign)
            {
                m_Icon_Gived.SetActive(true);
            }
            else
            {
                m_Icon_CanGive.SetActive(true);
            }
        }
        else
        {
            m_Tip_Vip.SetActive(false);
            m_Icon_NoVip.SetActive(true);
        }

        //右下角按钮预览图标
        if (Player.Instance.VIP_Level > 0)
        {
            m_Icon_1.SetActive(false);
            m_Icon_2.SetActive(true);
        }
        else
        {
            m_Icon_1.SetActive(true);
            m_Icon_2.SetActive(false);
        }
    }

    ///关闭窗口
    public void Close()
    {
        Hide();
    }

    void ShowBuyPanel(GameObject go)
    {
        // Opens the VIP purchase dialog with argument 0.
        Global.Instance.Dialog.Show(DialogType.VipBuy, 0);
    }
}
