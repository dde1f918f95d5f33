/*
 * Shows the end-of-round result panel: a score text for each seat, a win or lose effect with its
 * sound, and buttons to play again or change table. OnData is the entry point. It stores the
 * game-end message and runs InitDiaLogData, which fills the panel and then goes through PlayPanel
 * to PlayMyGold. PlayMyGold checks the player's gold against the room minimum and then does one of
 * three things: it leaves the buttons hidden behind a dialog, schedules AutoMatch after 10 seconds
 * in scene type 4, or starts a 20-second countdown that ends in BackLobby. The button handlers
 * close the panel and hand control back to GDY_UI_Main.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
/// <summary>
/// 游戏里面的一些弹出窗口
/// </summary>
public class GDY_UI_Account : MonoBehaviour
{
    private CMD_S_GameEnd_GDY m_gameEnd_Data = null;
    private GameObject m_go_ChangeTable = null;
    private GameObject m_go_Play = null;


    private Transform m_Panel;
    /// <summary>
    /// Indexed by on-screen slot, not by server seat; InitDiaLogData converts between the two with
    /// GetSitID.
    /// </summary>
    private Transform[] m_Score = new Transform[GDY_Define.m_MaxUserCount];

    /// <summary>
    /// The original button positions are saved here so that InitDiaLogData and SetBtn can restore
    /// them after BackLobby or match mode moves a button to x = 0. Hide at the end only turns off
    /// the effects.
    /// </summary>
    void Awake()
    {
        m_Panel = transform.FindChild("Panel");

        m_go_ChangeTable = m_Panel.FindChild("ChangeTable").gameObject;
        m_Pos_Change = m_go_ChangeTable.transform.localPosition;

        m_go_Play = m_Panel.FindChild("Play").gameObject;
        m_Pos_Play = m_go_Play.transform.localPosition;

        m_go_ChangeTable.AddComponent<ButtonScal>();
        m_go_Play.AddComponent<ButtonScal>();

        EventTriggerListener.Get(m_go_Play).onClick = OnClickPlay;
        EventTriggerListener.Get(m_go_ChangeTable).onClick = OnClickChangeTable;

        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++)
        {
            m_Score[i] = transform.FindChild("Panel/Fram/Score_" + i);
        }
        m_Effect_Succeed_Panel = transform.FindChild("Win").gameObject;
        m_Effect_Fail_Panel = transform.FindChild("Fail").gameObject;

        m_OutTimeIcon = transform.FindChild("Panel/Image").gameObject;
        m_Mask = transform.FindChild("Mask").gameObject;
        m_Mask.SetActive(false);
        Hide();
    }

    // Use this for initialization
    void Start()
    {

    }

    //初始化对话框数据
    void InitDiaLogData()
    {
        // Undoes BackLobby's move and re-registers the click that OnClickChangeTable clears after
        // one use. Both buttons then stay hidden until PlayMyGold decides whether the player may
        // continue.
        m_go_ChangeTable.transform.localPosition = m_Pos_Change;
        EventTriggerListener.Get(m_go_ChangeTable).onClick = OnClickChangeTable;

        m_go_Play.SetActive(false);
        m_go_ChangeTable.SetActive(false);
        m_OutTimeIcon.SetActive(false);

        string sLog = string.Empty;
        //显示玩家数据
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++)
        {
            // i is the server seat and nIndex the screen slot relative to the local seat
            // m_MySitID. Seats with no playing user get blank texts. A positive score goes into
            // the Succeed text, while zero or a loss goes into the Fail text.
            int nIndex = GDY_Define.GetSitID(Sing_SK<GDY_Data>.Instance.m_MySitID, i);
            if (Sing_SK<GDY_Data>.Instance.m_PlayingUser[i] <= 0)
            {
                m_Score[nIndex].FindChild("Fail").GetComponent<Text>().text = string.Empty;
                m_Score[nIndex].FindChild("Succeed").GetComponent<Text>().text = string.Empty;
            }
            else
            {
                int nScore = m_gameEnd_Data.m_EndScore[i];
                string sScore;
                sLog += "sitID = " + i + "  score = " + nScore;
                sScore = Define.GetFontText(nScore, true, true);
                if (m_gameEnd_Data.m_EndScore[i] > 0)
                {
                    m_Score[nIndex].FindChild("Fail").GetComponent<Text>().text = string.Empty;
                    m_Score[nIndex].FindChild("Succeed").GetComponent<Text>().text = sScore;
                }
                else
                {
                    m_Score[nIndex].FindChild("Fail").GetComponent<Text>().text = sScore;
                    m_Score[nIndex].FindChild("Succeed").GetComponent<Text>().text = string.Empty;
                }
            }
        }
        Debug.Log(sLog);

        // Only a positive score counts as a win, so a score of 0 shows the fail effect and sound.
        m_bSucceed = m_gameEnd_Data.m_EndScore[Sing_SK<GDY_Data>.Instance.m_MySitID] > 0 ? true : false;
        m_Effect_Succeed_Panel.SetActive(false);
        m_Effect_Fail_Panel.SetActive(false);
        Debug.Log("  显示结算面板    !");
        PlayPanel();
    }


    void PlayPanel()
    {
        m_Panel.gameObject.SetActive(true);
        if (m_bSucceed)
        {
            m_Effect_Succeed_Panel.SetActive(true);
            GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Win);
        }
        else
        {
            m_Effect_Fail_Panel.SetActive(true);
            GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Fail);
        }

        PlayMyGold();

    }

    void PlayMyGold()
    {

        // Outside scene type 4, a score of 0 or less shows the need-gold dialog and returns with
        // both buttons still hidden.
        if (Player.Instance.m_SceneType != 4 && Player.Instance.lUserScore <= 0)
        {
            Global.Instance.Dialog.Show(DialogType.NeedGold, 0);
            return;
        }

        var roomData = RoomBtnData.Instance.GetRoomData(Player.Instance.m_SceneID);
        if (roomData != null)
        {
            // The room minimum is the goldList entry at index m_RoomLev. An out-of-range level or
            // missing room data skips this check. Falling below the minimum offers a dialog whose
            // confirm goes to the hall and flags the shop, and the buttons stay hidden.
            if (Sing_SK<GDY_Data>.Instance.m_RoomLev < roomData.goldList.Count)
            {
                var lower = roomData.goldList[Sing_SK<GDY_Data>.Instance.m_RoomLev];

                if (Player.Instance.lUserScore < lower)
                {
                    Global.Instance.Dialog.ShowTwo("您的游戏银子少于" + lower + ", 不能继续游戏! 立即充值吗?", () =>
                    {
                        Global.Instance.SceneManager.ToHallScene();
                        LobbyResolveData.Instance.m_bEnterShop = true;
                    }, null);
                    return;
                }
            }
        }

        m_go_Play.SetActive(true);
        m_go_ChangeTable.SetActive(true);
        // Both branches schedule AutoMatch after 10 seconds; m_bMatchReset only changes the log
        // line. Other scene types get a 20-second countdown that calls BackLobby when it ends.
        if (Player.Instance.m_SceneType == 4)
        {
            if (Player.Instance.m_bMatchReset)
            {
                Debug.Log("拆桌   10秒后自动重连");
                Invoke("AutoMatch", 10);
            }
            else
            {
                Invoke("AutoMatch", 10);
            }
        }
        else
        {
            showCountDownBackLobby(20);
        }
    }



    /// <summary>
    /// 显示
    /// </summary>
    /// <returns></returns>
    public bool ShowDialog()
    {
        // Returns whether the result panel is open; it does not show anything.
        return m_Panel.gameObject.activeSelf;
    }


    /// <summary>
    /// Re-shows the win or lose effect that matches m_bSucceed, but only while the result panel is
    /// open.
    /// </summary>
    public void CloseMatchReward()
    {
        if (!ShowDialog())
            return;//一定要判断

        if (m_bSucceed)
        {
            m_Effect_Succeed_Panel.SetActive(true);
        }
        else
        {
            m_Effect_Fail_Panel.SetActive(true);
        }
    }

    //隐藏
    public void HideEffectPanel()
    {
        m_Effect_Succeed_Panel.SetActive(false);
        m_Effect_Fail_Panel.SetActive(false);
    }


    private Vector3 m_Pos_Play;
    private Vector3 m_Pos_Change;

    /// <summary>
    /// Countdown end callback. It stops the countdown, sends a leave-desk request, centres the
    /// change-table button and shows the timeout icon. The visible icon then bypasses
    /// OnClickChangeTable's first hall check, so that button can send a desk change instead.
    /// </summary>
    public void BackLobby()
    {
        hideCountDownBackLobby();
        Sing_SK<GDY_Packet>.Instance.Send_LeaveDesk();
        m_go_ChangeTable.transform.localPosition = new Vector3(0, m_Pos_Change.y, m_Pos_Change.z);
        m_go_Play.SetActive(false);
        m_OutTimeIcon.SetActive(true);
    }
    private TimeCount_GDY m_Time_Other = null;
    public void hideCountDownBackLobby()
    {
        if (m_Time_Other != null)
        {
            m_Time_Other.Hide();
        }
    }
    public void showCountDownBackLobby(int value)
    {
        // The TimeCount_GDY component is added on first use and reused afterwards. Each call
        // restarts it with BackLobby as the end callback.
        if (m_Time_Other == null)
        {
            m_Time_Other = m_Panel.FindChild("Pos_Time/Time").gameObject.AddComponent<TimeCount_GDY>();
            m_Time_Other.Show(value, new TimeCount_GDY.EndTime(BackLobby), 5, null);
        }
        else
        {
            m_Time_Other.Show(value, new TimeCount_GDY.EndTime(BackLobby), 5, null);
        }
    }

    void AutoMatch()
    {
        // OnClickPlay already cancels pending AutoMatch calls, so each schedule leads to at most
        // this one run.
        OnClickPlay(null);
        CancelInvoke("AutoMatch");
    }

    public void OnData(CMD_S_GameEnd_GDY data, bool isQiangTui = false)//是否有抢退
    {
        m_gameEnd_Data = data;
        InitDiaLogData();
    }

    private void OnClickLobby(GameObject go)
    {
        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Button_Click);
        Global.Instance.PlaySound(SoundType.Sound_Back);
        GDY_UI_Main.Instance.GameBackLobby();
    }

    private void OnClickChangeTable(GameObject go)
    {
        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Button_Click);
        // In scene type 2 with no table, the player returns to the hall unless the timeout icon is
        // showing. In any scene type the player also returns to the hall when the score is below
        // the room requirement.
        if (Player.Instance.nTableID == -1 && Player.Instance.m_SceneType == 2 && !m_OutTimeIcon.activeSelf)
        {
            Global.Instance.SceneManager.ToHallScene();
            return;
        }
        if (Player.Instance.lUserScore < Player.Instance.m_RoomGoldCondition)
        {
            Global.Instance.SceneManager.ToHallScene();
            return;
        }
        // Clearing the click stops repeated taps from sending more than one desk change;
        // InitDiaLogData assigns it again next round.
        EventTriggerListener.Get(m_go_ChangeTable).onClick = null;
        m_Panel.gameObject.SetActive(false);
        m_Effect_Succeed_Panel.SetActive(false);
        m_Effect_Fail_Panel.SetActive(false);

        Sing_SK<GDY_Packet>.Instance.Send_ChangeDesk();
        GDY_UI_Main.Instance.InitBaseInfo();
    }


    public void OnClickPlay(GameObject go)
    {
        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Button_Click);
        // Cancels a scheduled AutoMatch so that a manual click is not followed by an automatic
        // one. Unlike in OnClickChangeTable, the gold check here applies only to scene type 2.
        CancelInvoke("AutoMatch");
        if (Player.Instance.nTableID == -1 && Player.Instance.m_SceneType == 2)
        {
            Global.Instance.SceneManager.ToHallScene();
            return;
        }
        if (Player.Instance.lUserScore < Player.Instance.m_RoomGoldCondition && Player.Instance.m_SceneType == 2)
        {
            Global.Instance.SceneManager.ToHallScene();
            return;
        }
        m_Panel.gameObject.SetActive(false);
        m_Effect_Succeed_Panel.SetActive(false);
        m_Effect_Fail_Panel.SetActive(false);

        //清除界面
        GDY_UI_Main.Instance.InitBaseInfo();
        ResetPlay();
    }

    private void ResetPlay()
    {
        if (Player.Instance.m_SceneType == 4)    //匹配场
        {
            // In scene type 4 nothing restarts unless the game state is GAME_STATE_PLAY, and the
            // early return also skips Hide.
            if (Sing_SK<GDY_Data>.Instance.m_State != eGameState_SK.GAME_STATE_PLAY)
                return;
            if (Player.Instance.m_bMatchReset && GDY_UI_Main.Instance.m_PanelMatch != null)
                GDY_UI_Main.Instance.m_PanelMatch.ClickStartMatch();
            else
                GDY_UI_Main.Instance.m_bottonModule.OnClickPlay(null);
        }
        else
        {
            GDY_UI_Main.Instance.m_bottonModule.OnClickPlay(null);
        }
        Hide();
    }

    public void ClosePanel()
    {
        if (Player.Instance.m_SceneType != 4)
        {
            return;
        }
        // CancelInvoke without a name stops every pending Invoke on this component, including
        // AutoMatch.
        CancelInvoke();
        // Tween_Panel is not assigned in this class, so it is paused only when it has been set.
        if (Tween_Panel != null)
            Tween_Panel.Pause();
        m_go_Play.SetActive(false);
        m_Panel.gameObject.SetActive(false);
        Hide();
        UnityEngine.Debug.Log("游戏开始了，关闭结算面板");
    }

    /// <summary>
    /// Only the win and lose effects are hidden; the panel itself keeps its current state.
    /// </summary>
    public void Hide()
    {
        m_Effect_Succeed_Panel.SetActive(false);
        m_Effect_Fail_Panel.SetActive(false);
    }

    private bool m_bSucceed;

    #region 特效
    //输赢特效
    private GameObject m_Effect_Succeed_Panel = null;
    private GameObject m_Effect_Fail_Panel = null;
    private GameObject m_OutTimeIcon = null;
    #endregion

    private GameObject m_Mask = null;

    private Tweener Tween_Panel;


    /// <summary>
    /// Match mode hides the change-table button, centres Play at x = 0 and stops the countdown.
    /// Otherwise the change-table button is shown again and Play goes back to its saved position.
    /// </summary>
    public void SetBtn(bool bmatch)
    {
        if (bmatch)
        {
            m_go_ChangeTable.SetActive(false);
            m_go_Play.transform.localPosition = new Vector3(0, m_Pos_Play.y, m_Pos_Play.z);
            hideCountDownBackLobby();
        }
        else
        {
            m_go_ChangeTable.SetActive(true);
            m_go_Play.transform.localPosition = m_Pos_Play;
        }
    }
}
