using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bottom bar of the game screen: the ready/change-table panel with its countdown and the
/// pass/hint/play panel with the turn countdown.
/// </summary>
public class GDY_UI_Bottom : MonoBehaviour
{
    TimeCount_GDY m_Time_Start;
    TimeCount_GDY m_Time_My;

    GameObject m_Panel_Start;
    GameObject m_Panel_Send;
    GameObject m_noCard;
    GameObject m_prompt;
    GameObject m_outCard;
    Transform m_ReadyPos;
    GameObject m_Btn_Change;

    GameObject m_IconOutTime;
    GameObject m_IconLook;

    GameObject m_noCard_Big;
    Vector3 m_Pos_NoCard;
    Vector3 m_Pos_Prompt;
    Vector3 m_Pos_OutCard;

    /// <summary>
    /// m_OldScal and m_OldBool are not read anywhere in this class.
    /// </summary>
    int m_OldScal = 1;
    bool m_OldBool = true;

    /// <summary>
    /// One flag per button, in the order pass, play, hint, so each button schedules its
    /// gray-material reapply only once.
    /// </summary>
    bool[] m_BtnFirst = new bool[3];

    void Awake()
    {
        GameObject go = null;

        m_Panel_Send = transform.FindChild("Center/OutCard").gameObject;
        m_noCard = transform.FindChild("Center/OutCard/NoCard").gameObject;
        m_noCard_Big = transform.FindChild("Center/OutCard/NoCard/Image").gameObject;
        m_prompt = transform.FindChild("Center/OutCard/Prompt").gameObject;
        m_outCard = transform.FindChild("Center/OutCard/OutCard").gameObject;
        EventTriggerListener.Get(m_noCard).onClick = OnClickNoCard;
        EventTriggerListener.Get(m_prompt).onClick = OnClickPrompt;
        EventTriggerListener.Get(m_outCard).onClick = OnClickOutCard;
        m_noCard.AddComponent<ButtonScal>();
        m_prompt.AddComponent<ButtonScal>();
        m_outCard.AddComponent<ButtonScal>();
        // BaseValue.BaseBool is the enabled flag the click handlers check, so a grayed button
        // keeps its click listener but does nothing.
        m_noCard.AddComponent<BaseValue>().BaseBool = true;
        m_prompt.AddComponent<BaseValue>().BaseBool = true;
        m_outCard.AddComponent<BaseValue>().BaseBool = true;
        // The layout positions are captured before ShowOnlyBtn moves any button, so the
        // three-button layout can always be restored.
        m_Pos_NoCard = m_noCard.transform.localPosition;
        m_Pos_Prompt = m_prompt.transform.localPosition;
        m_Pos_OutCard = m_outCard.transform.localPosition;
        m_Panel_Start = transform.FindChild("Center/GamePlay").gameObject;
        go = transform.FindChild("Center/GamePlay/Play").gameObject;
        EventTriggerListener.Get(go).onClick = OnClickPlay;
        go.AddComponent<ButtonScal>();
        m_ReadyPos = go.transform.FindChild("Pos_Ready");
        go = transform.FindChild("Center/GamePlay/ChangeTable").gameObject;
        EventTriggerListener.Get(go).onClick = OnClickChangeTable;
        go.AddComponent<ButtonScal>();


        m_Btn_Change = transform.FindChild("Center/Change").gameObject;
        // The small change-table button shares OnClickChangeTable with the one on the start panel.
        EventTriggerListener.Get(m_Btn_Change).onClick = OnClickChangeTable;
        m_Btn_Change.SetActive(false);
        m_IconOutTime = transform.FindChild("Center/Change/Image").gameObject;
        m_IconLook = transform.FindChild("Center/Change/Image2").gameObject;





        go = transform.FindChild("BtnList/Chat").gameObject;
        EventTriggerListener.Get(go).onClick = ClickChat;
        go.AddComponent<ButtonScal>();

        // The play button starts disabled until the card logic enables it.
        EnabledOutCard(false);
        for (int i = 0; i < m_BtnFirst.Length; i++)
        {
            m_BtnFirst[i] = false;
        }
    }

    void Start()
    {

    }

    public void Init()
    {
        CloseSendPanel();
    }

    void ClickChat(GameObject btn)
    {
        GDY_UI_Main.Instance.m_EffectMoudle.ShowChatPanel();

    }

    public void CloseSendPanel()
    {
        m_Panel_Send.SetActive(false);
        if (m_Time_My != null)
        {
            m_Time_My.Hide();
        }
    }

    /// <summary>
    /// The turn countdown is 15 seconds when the player can beat the desk and 5 when only a pass is
    /// possible, less the time already used (SendTime). For example, SendTime 3 gives 12 or 2. The
    /// last argument is passed as 5.0f to TimeCount_GDY.
    /// </summary>
    public void OpenSendPanel(bool isCanOut)
    {
        m_Panel_Send.SetActive(true);
        float time = 15 - GDY_UI_Main.Instance.SendTime;
        if (!isCanOut)
        {
            time = 5 - GDY_UI_Main.Instance.SendTime;
        }
        // The timer component is added lazily on first use and reused afterwards, so the Time
        // object never gets two TimeCount_GDY components.
        if (m_Time_My == null)
        {
            GameObject time_bottom = transform.FindChild("Center/OutCard/Pos_Time/Time").gameObject;
            m_Time_My = time_bottom.AddComponent<TimeCount_GDY>();
            m_Time_My.Show(time, EndSendTime, 5.0f);
        }
        else
        {
            m_Time_My.Show(time, EndSendTime, 5.0f);
        }
    }


    /// <summary>
    /// Runs when the turn countdown expires. It is ignored while a delayed auto-play is pending
    /// (m_bDelay) or when the game is not in the Play state, so a stale timer cannot fire a second
    /// play.
    /// </summary>
    void EndSendTime()
    {
        if (Sing_SK<GDY_Data>.Instance.m_bDelay)
        {
            return;
        }
        if (Sing_SK<GDY_Data>.Instance.m_State != SceneType_GDY.Play)
        {
            return;
        }
        AutoOutCard();
    }


    /// <summary>
    /// A timeout switches the player to trustee (auto-play) mode. A card is only played if it is
    /// this seat's turn, but the send panel is closed either way.
    /// </summary>
    public void AutoOutCard()
    {
        int mySitID = Player.Instance.nSeatID;
        GDY_UI_Main.Instance.m_cardMoudle.m_bottomCards.SetTrustee(true);
        GDY_UI_Main.Instance.SetTrusteeMask(true);
        if (Sing_SK<GDY_Data>.Instance.m_CurUser == mySitID)
        {
            GDY_UI_Main.Instance.m_cardMoudle.BottomOutCardOrNoCard();
        }
        CloseSendPanel();
    }


    /// <summary>
    /// Runs when the ready countdown expires: it leaves the desk, resets the screen and shows the
    /// change button with the leave-room icon (type 1).
    /// </summary>
    public void BackLobby()
    {
        CloseStartPanel();
        Sing_SK<GDY_Packet>.Instance.Send_LeaveDesk();
        GDY_UI_Main.Instance.EndReset();
        GDY_UI_Main.Instance.m_centerModule.HideAllOtherInfo();
        GDY_UI_Main.Instance.m_EffectMoudle.HideAllOtherChat();
        SetChangeBtn(true, 1);
    }


    /// <summary>
    /// Scene type 4 routes the player's own score to the match panel instead of the gold display.
    /// Scores of other users are stored even when they have no seat; the seat display is only
    /// updated when the lookup does not return -1.
    /// </summary>
    public void OnData(CMD_GR_UserScore userScore)
    {
        if (userScore.dwUserID == Player.Instance.dwUserID)
        {
            if (Player.Instance.m_SceneType == 4)
            {
                if (GDY_UI_Main.Instance.m_PanelMatch != null)
                {
                    GDY_UI_Main.Instance.m_PanelMatch.UpdateScore(userScore.UserScore.lScore);
                }
            }
            else
            {
                GDY_UI_Main.Instance.m_centerModule.UpdateMyGold(userScore.UserScore.lScore);
            }

        }
        else
        {
            int sitID = Sing_SK<GDY_Data>.Instance.GetOtherSitIDByUserID(userScore.dwUserID);
            Sing_SK<GDY_Data>.Instance.UpdateOtherDataScore(userScore.dwUserID, userScore.UserScore.lScore);
            if (sitID != -1)
            {
                GDY_UI_Main.Instance.m_centerModule.UpdateOtherUserGold(sitID, userScore.UserScore.lScore);
            }


        }
    }

    /// <summary>
    /// Reset runs before the ready check so old cards are cleared.
    /// </summary>
    public void OnClickPlay(GameObject go = null)
    {
        GDY_UI_Main.Instance.m_cardMoudle.Reset();
        GDY_UI_Main.Instance.m_centerModule.ResetOtherCardNum();
        CloseStartPanel();
        bool bo_ready = true;
        // The table counts as full only if every seat has data with status 3. An empty seat only
        // clears bo_ready when it is the last index. A seat that exists but is not at status 3
        // clears it and ends the loop.
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++)
        {
            tagUserInfoHead info = Sing_SK<GDY_Data>.Instance.GetOtherData(i);
            if (info == null)
            {
                if (i == (GDY_Define.m_MaxUserCount - 1))
                {
                    bo_ready = false;
                }
            }
            else if (info.cbUserStatus != 3)
            {
                bo_ready = false;
                break;
            }
        }
        if (bo_ready)
        {
            SetChangeBtn(false);
        }
        else
        {
            GDY_UI_Main.Instance.m_centerModule.showWaitPlayer();
            SetChangeBtn(true);
        }
        // Ready is sent whether or not the table is full. The full check only picks between hiding
        // the change button and showing the wait-for-players hint.
        Sing_SK<GDY_Packet>.Instance.Send_Ready();
        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Player_Ready);
        GDY_UI_Main.Instance.HideWindDialogTime();

    }

    //type 0隐藏去更多游戏按钮
    //1离开房间按钮
    //2可玩更多游戏按钮
    public void SetChangeBtn(bool v, int type = 0)
    {
        // In scene type 4 this never shows or hides the button. When v is false the icons keep
        // their last state, and type values other than 0 to 2 leave the icons unchanged.
        if (Player.Instance.m_SceneType == 4)
        {
            return;
        }
        m_Btn_Change.SetActive(v);
        if (!v)
        {
            return;
        }
        if (type == 0)
        {
            m_IconOutTime.SetActive(false);
            m_IconLook.SetActive(false);
        }
        else if (type == 1)
        {
            m_IconOutTime.SetActive(true);
            m_IconLook.SetActive(false);
        }
        else if (type == 2)
        {
            m_IconOutTime.SetActive(false);
            m_IconLook.SetActive(true);
        }



    }


    void OnClickChangeTable(GameObject go)
    {
        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Button_Click);
        Sing_SK<GDY_Packet>.Instance.Send_ChangeDesk();
        GDY_UI_Main.Instance.m_cardMoudle.Reset();
        m_Panel_Start.SetActive(false);
        GDY_UI_Main.Instance.HideWindDialogTime();
        if (m_Time_Start != null)
        {
            m_Time_Start.Hide();
        }

    }

    void ShowReadyEffect()
    {


    }

    public void HideReadyEffect()
    {

    }






    /// <summary>
    /// The ready countdown is 15 seconds; on expiry BackLobby leaves the desk. The timer component
    /// is created once and reused, as with the turn timer.
    /// </summary>
    public void OpenStartPanel()
    {
        m_Panel_Start.SetActive(true);
        if (m_Time_Start == null)
        {
            GameObject time_start = transform.FindChild("Center/GamePlay/Pos_Time/Time").gameObject;
            m_Time_Start = time_start.AddComponent<TimeCount_GDY>();
            m_Time_Start.Show(15, BackLobby, 5, ShowReadyEffect);
        }
        else
        {
            m_Time_Start.Show(15, BackLobby, 5, ShowReadyEffect);
        }
    }

    public void CloseStartPanel()
    {
        m_Panel_Start.SetActive(false);
        if (m_Time_Start != null)
        {
            m_Time_Start.Hide();
        }
        HideReadyEffect();
    }

    /// <summary>
    /// Clicks on a grayed button are dropped here, not blocked by the UI.
    /// </summary>
    void OnClickNoCard(GameObject go)
    {
        if (!go.GetComponent<BaseValue>().BaseBool)
        {
            return;
        }
        GDY_UI_Main.Instance.m_cardMoudle.NoCard();
        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Button_Click);
    }
    void OnClickPrompt(GameObject go)
    {
        if (!go.GetComponent<BaseValue>().BaseBool)
        {
            return;
        }
        GDY_UI_Main.Instance.m_cardMoudle.Prompt();
        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Button_Click);
    }
    void OnClickOutCard(GameObject go)
    {
        if (!go.GetComponent<BaseValue>().BaseBool)
        {
            return;
        }

        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Button_Click);
        GDY_UI_Main.Instance.m_cardMoudle.BottomOutCard();


    }

    /// <summary>
    /// Disabling sets the gray material now and once more 0.2 s later, and only the first time it
    /// is disabled. Enabling clears the material but not the flag in m_BtnFirst.
    /// </summary>
    public void EnabledNoCard(bool isEnabled = true)
    {
        if (m_noCard == null)
        {
            return;
        }
        Image img = m_noCard.GetComponent<Image>();
        if (isEnabled)
        {
            img.material = null;
            m_noCard.GetComponent<BaseValue>().BaseBool = true;
        }
        else
        {
            m_noCard.GetComponent<BaseValue>().BaseBool = false;
            if (Global.Instance.NumList.m_Material_Gray != null)
            {
                img.material = Global.Instance.NumList.m_Material_Gray;
                if (!m_BtnFirst[0])
                {
                    m_BtnFirst[0] = true;
                    Invoke("ResetMaterial_0", 0.2f);
                }
            }
        }
    }
    void ResetMaterial_0()
    {
        Image img = m_noCard.GetComponent<Image>();
        img.material = Global.Instance.NumList.m_Material_Gray;
    }
    void ResetMaterial_1()
    {
        Image img = m_outCard.GetComponent<Image>();
        img.material = Global.Instance.NumList.m_Material_Gray;
    }
    void ResetMaterial_2()
    {
        Image img = m_prompt.GetComponent<Image>();
        img.material = Global.Instance.NumList.m_Material_Gray;
    }
    public void EnabledOutCard(bool isEnabled = true)
    {
        if (m_outCard == null)
        {
            return;
        }
        Image img = m_outCard.GetComponent<Image>();

        if (isEnabled)
        {
            img.material = null;
            m_outCard.GetComponent<BaseValue>().BaseBool = true;
        }
        else
        {
            m_outCard.GetComponent<BaseValue>().BaseBool = false;
            if (Global.Instance != null &&
            Global.Instance.NumList != null &&
            Global.Instance.NumList.m_Material_Gray != null)
            {
                img.material = Global.Instance.NumList.m_Material_Gray;
                if (!m_BtnFirst[1])
                {
                    m_BtnFirst[1] = true;
                    Invoke("ResetMaterial_1", 0.2f);
                }
            }

        }
    }
    public void EnabledPrompt(bool isEnabled = true)
    {
        if (m_prompt == null)
        {
            return;
        }
        Image img = m_prompt.GetComponent<Image>();
        if (isEnabled)
        {
            img.material = null;
            m_prompt.GetComponent<BaseValue>().BaseBool = true;
        }
        else
        {
            m_prompt.GetComponent<BaseValue>().BaseBool = false;
            if (Global.Instance.NumList.m_Material_Gray != null)
            {
                img.material = Global.Instance.NumList.m_Material_Gray;
                if (!m_BtnFirst[2])
                {
                    m_BtnFirst[2] = true;
                    Invoke("ResetMaterial_2", 0.2f);
                }
            }
        }
    }

    /// <summary>
    /// NoCard and OutCard each show a single button at the hint button's slot. Any other type
    /// restores all three buttons at their saved positions.
    /// </summary>
    public void ShowOnlyBtn(BtnType_GDY type)
    {
        if (type == BtnType_GDY.NoCard)
        {
            m_noCard.SetActive(true);
            m_prompt.SetActive(false);
            m_outCard.SetActive(false);
            m_noCard.transform.localPosition = m_Pos_Prompt;
            m_noCard_Big.SetActive(true);
        }
        else if (type == BtnType_GDY.OutCard)
        {
            m_noCard.SetActive(false);
            m_prompt.SetActive(false);
            m_outCard.SetActive(true);
            m_outCard.transform.localPosition = m_Pos_Prompt;
        }
        else
        {
            m_noCard.SetActive(true);
            m_noCard_Big.SetActive(false);
            m_prompt.SetActive(true);
            m_outCard.SetActive(true);
            m_outCard.transform.localPosition = m_Pos_OutCard;
            m_noCard.transform.localPosition = m_Pos_NoCard;
        }
    }


    /// <summary>
    /// Hides the "can't beat" icon, which also re-enables the hint button.
    /// </summary>
    public void Reset()
    {
        CloseSendPanel();
        CloseStartPanel();
        GDY_UI_Main.Instance.m_cardMoudle.hideDontCard();
    }

    public void SetBtn(bool bmatch)
    {
    }
}
