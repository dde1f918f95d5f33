/*
 * Drives the in-game UI of a five-seat card table as a singleton: it builds and tears down
 * per-seat player views, passes game events to them, and redraws button frames and waiting
 * indicators from its own flags plus state held by DA_SceneDataMgr. Player views live in a
 * five-slot array indexed by the view seat that DA_SceneRuntime.SwitchChairID returns for a chair
 * id. Init shows the game window and grabs the card-back template, while Update and the redraw
 * methods do nothing until GameMainUI is assigned from outside. Several panels load asynchronously
 * on first use and are cached in fields, and their callbacks drop late or duplicate loads.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using ProtoBuf;
using DG.Tweening;
using DRAVOLIN.DaA;
using DRAVOLIN.UI;

public class DA_SceneUIMgr : Singleton<DA_SceneUIMgr>
{

    //------------------成员变量
    #region 界面成员变量
    private DA_SceneGameUI m_GameMainUI;                                //游戏主界面
    /// <summary>
    /// Unlike most UI parts here, this one is not created by the manager; it is assigned through
    /// SceneClearingUI and may stay null, which Update checks for.
    /// </summary>
    private DA_SceneClearingUI m_SceneClearingUI;                       //结算界面
    private DA_SceneStartUI m_StartUI = new DA_SceneStartUI();          //准备界面
    /// <summary>
    /// Indexed by view seat (the result of SwitchChairID), not by chair id; a null slot means no
    /// view exists for that seat yet.
    /// </summary>
    private DA_ScenePlayerUI[] m_PlayerUIList = new DA_ScenePlayerUI[5];//玩家语音
    private DA_SceneCardMgrUI m_SceneCardMgrUI = new DA_SceneCardMgrUI();//手牌管理
    private DA_SceneTopUI m_SceneTopUI = new DA_SceneTopUI();           //顶层界面
    private DA_SceneAnteUI m_SceneAnteUI = new DA_SceneAnteUI();        //底注管理
    private DA_SceneRecoderAppUI m_SceneRecordAppUI = new DA_SceneRecoderAppUI();//记牌器
    private GameMatch m_PanelMatch;  //比赛看板
    private MatchReward m_MtchReward;//比赛奖励
    //特效管理对象
    private List<DA_SceneEffect> m_EffectList = new List<DA_SceneEffect>();
    //技能动画/可先之类特效UI
    private DA_SceneSkillAnimUI m_SceneSkillUIMgr = new DA_SceneSkillAnimUI();

    /// <summary>
    /// The three wait flags are read in DrawGameView in a fixed priority: show-A first, then fan-A,
    /// then second-A, so only one waiting indicator group is active per redraw.
    /// </summary>
    private bool m_bIsWaitShowA = false;            //等到甩牌动画
    private bool m_bIsWaitShowCiA = false;          //等到次A动画
    private bool m_bIsWaitFan = false;              //等待翻A动画

    /// <summary>
    /// Template for the flying card-back effect; OnCreateSendCardEffect clones it per dealt card
    /// and also toggles its own visibility.
    /// </summary>
    GameObject m_CardBgObj = null;                  //牌背发牌3D动画对象
    GameObject m_ChatDlg = null;                    //聊天对象
    GameObject m_TimeCountObj = null;               //超时
    public GameObject m_AudioController = null;     //声音控制器

    /// <summary>
    /// Created lazily by SetShowPiPeiAnim; stays null until the first load completes.
    /// </summary>
    GameObject m_PiPeiAnimObj = null;               //个人配牌动画
    #endregion

    //--------------------游戏逻辑成员
    //控制逻辑变量

    private bool m_bIsActiveShowBtn = false;        //是否激活甩A按钮
    /// <summary>
    /// Button flags are only stored by their setters; they take effect on the next DrawGameView,
    /// unlike the wait flags whose setters redraw at once.
    /// </summary>
    private bool m_bIsActiveShowCiABtn = false;     //是否激活次A按钮
    private bool m_bISsActiveShowFanABtn = false;   //是否激活反A按钮
    private bool m_bIsActiveOutCardBtn = false;     //激活是否出牌

    /// <summary>
    /// 0xFF is the value RestGameFrame restores; SetDaAColor overwrites it with the colour of the
    /// last single-seat call.
    /// </summary>
    private byte m_cbDaAColor = 0xFF;               //大A部分
    /// <summary>
    /// One-shot request: DrawGameView calls MatchDispatchUserCard once and clears this flag.
    /// </summary>
    private bool m_bIsDisptchUserCard = false;      //赢牌动画

    //---------------------方法
    public DA_SceneUIMgr()
    {
        // Slots already start as null; this loop only makes the empty state explicit.
        for (byte i = 0; i < 5; i++)
        {
            m_PlayerUIList[i] = null;
        }
    }
    /// <summary>
    /// Returns all wait, button and dispatch flags to their idle values so the next redraw shows no
    /// waiting indicator or action frame; it does not touch the player views or loaded panels.
    /// </summary>
    public void RestGameFrame()
    {
        m_bIsWaitShowA = false;
        m_bIsWaitFan = false;
        m_bIsWaitShowCiA = false;

        m_bIsActiveShowBtn = false;
        m_bIsActiveShowCiABtn = false;
        m_bISsActiveShowFanABtn = false;
        m_bIsActiveOutCardBtn = false;

        m_bIsDisptchUserCard = false;

        m_cbDaAColor = 0xFF;
    }
    public void Init()
    {
        // The start UI is initialised before the game window is shown; the window's panels are
        // then read by index, so panel 0 child 0 is the pull-down click target and panel 1 child 0
        // the card-back template.
        m_StartUI.Init();

        UGUIManager.Instance.ShowUI(UGUIFrameID.ID_UIGameWnd_DA, null);
        m_CardBgObj = UGUIManager.Instance._Pannels[1].GetChild(0).gameObject;

        EventTriggerListener.Get(UGUIManager.Instance._Pannels[0].GetChild(0).gameObject).onClick = OnPullDown;

        if (null == m_AudioController)
        {
            // The sound prefab is loaded only once; music starts inside the callback so it plays
            // only after the controller exists, and on later Init calls it is replayed directly.
            Loader.Instance.LoadPrefab("DaDaA", "Sound_DA", (item) =>
            {
                if (item == null) return;

                item.transform.SetParent(Global.Instance.transform, false);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;

                m_AudioController = item;

                Singleton<DA_SceneSoundPlay>.Instance.PlayMusic_DA();
            }, null, true);
        }
        else
            Singleton<DA_SceneSoundPlay>.Instance.PlayMusic_DA();

        // The match board is loaded only in this scene type; the callback ignores a second load if
        // a board is already cached.
        if (Player.Instance.m_SceneType == (int)KKGameType.TYPE_DOUDIZHULMATCH)
        {//加载比赛看板

            Loader.Instance.LoadPrefab("DaDaA", "UI/Panel_Match", (matchItem) =>
            {
                if (null == matchItem || null != m_PanelMatch)
                {
                    return;
                }

                matchItem.transform.SetParent(UGUIManager.Instance._Pannels[3].GetChild(0), false);
                matchItem.transform.localPosition = Vector3.zero;
                matchItem.transform.localScale = Vector3.one;

                matchItem.AddComponent<GameMatch>();
                m_PanelMatch = matchItem.GetComponent<GameMatch>();

            }, null, true);
        }

        //不再个人房间用广播
        if (!Player.Instance.personalRoomData.IsInPersonalRoom())
        {
            // 广播
            Loader.Instance.LoadPrefab(Define.PathName_Common, "Com/Broadcastor", (broad) =>
            {
                broad.transform.SetParent(UGUIManager.Instance._Pannels[0].GetChild(8), false);
                broad.transform.localScale = Vector3.one;
                broad.transform.localPosition = Vector3.zero;
                broad.SetActive(true);
                broad.AddComponent<BrodcastorView>();
            }, null, true);
        }
    }
    /// <summary>
    /// Per-frame tick; does nothing until GameMainUI is set, then advances each sub-UI, expires
    /// finished effects and ticks every existing player view.
    /// </summary>
    public void Update(float deltaTime)
    {
        if (null == m_GameMainUI)
        {
            return;
        }

        m_StartUI.MyUpdate(deltaTime);
        m_SceneTopUI.Update(deltaTime);
        if (null != m_SceneClearingUI) m_SceneClearingUI.UpdateTimer(deltaTime);

        m_SceneSkillUIMgr.Update(deltaTime);

        m_SceneRecordAppUI.Update(deltaTime);

        if (m_EffectList.Count > 0)
        {
            // The index advances only when an effect is kept, so removing one does not skip the
            // effect that slides into its slot. Example: with effects [a,b] and a finished, a is
            // shut down and removed, then b is checked at index 0.
            for (byte i = 0; i < m_EffectList.Count; )
            {
                DA_SceneEffect _effect = m_EffectList[i];
                if (!_effect.Update(deltaTime))
                {
                    _effect.ShutDown();
                    Utility.ListRemoveAt<DA_SceneEffect>(m_EffectList, i);
                }
                else
                {
                    i++;
                }
            }
        }

        for (byte i = 0; i < m_PlayerUIList.Length; i++)
        {
            if (m_PlayerUIList[i] == null) continue;

            m_PlayerUIList[i].Update(deltaTime);
        }
    }
    /// <summary>
    /// Full redraw entry point, also called by the wait-flag setters; once the game has left the
    /// free status the start window is hidden.
    /// </summary>
    public void UpdateGameView()
    {
        if (null == m_GameMainUI)
        {
            return;
        }
        DrawGameView();

        m_SceneTopUI.UpdateGameView();
        m_SceneAnteUI.UpdateGameView();

        if (Singleton<DA_SceneDataMgr>.Instance.GameStatus != DA_GAME_STATUS.GAME_SCENE_FREE)
        {
            m_StartUI.OnShowWindow(false);
        }
    }
    /// <summary>
    /// Rebuilds the table view from current flags and data: creates missing player views, runs any
    /// pending card dispatch, redraws the hand, then shows the waiting indicator and action frames.
    /// </summary>
    public void DrawGameView()
    {
        for (byte i = 0; i < m_PlayerUIList.Length; i++)
        {
            // Data slot i maps to view slot wViwChairID; a view is created only when player data
            // exists and that view slot is still empty, so repeated redraws do not duplicate
            // views.
            Int16 wViwChairID = (Int16)DA_SceneRuntime.SwitchChairID(i);
            if (null != Singleton<DA_SceneDataMgr>.Instance.PlayerList[i] && null == m_PlayerUIList[wViwChairID])
            {
                DA_ScenePlayerUI playerUI = new DA_ScenePlayerUI();
                playerUI.Init(m_GameMainUI.UserParentTans[wViwChairID], wViwChairID, Singleton<DA_SceneDataMgr>.Instance.PlayerList[i].wChairID);
                Debug.Log(string.Format("wViwChairID: {0} wChairID: {1}  ----{2}--{3}", wViwChairID, i, Singleton<DA_SceneDataMgr>.Instance.PlayerList[i].wChairID, Player.Instance.nSeatID));
                m_PlayerUIList[wViwChairID] = playerUI;
            }
        }
        if (m_bIsDisptchUserCard)
        {
            Singleton<DA_SceneDataMgr>.Instance.MatchDispatchUserCard();
            m_bIsDisptchUserCard = false;
        }
        m_SceneCardMgrUI.DrawCardControl();

        if (m_bIsWaitShowA)
        {//甩牌等待
            m_GameMainUI.WaiteShowObj[1].SetActive(true);

            // The suit choice frame needs both the local button flag and the data manager's
            // bSelectShowA; suit buttons are enabled only for suits with a nonzero count in the
            // hand analysis, slots 0 to 3 matching Diamond, Clubs, Hert and Spade in that order.
            if (m_bIsActiveShowBtn && Singleton<DA_SceneDataMgr>.Instance.bSelectShowA)
            {
                Int32 meChairID = DA_SceneRuntime.GetMeChairID();

                m_GameMainUI.ActiveShowCardFrame(true, false, false, false, false);
                tagDistributing_DA Distributing = new tagDistributing_DA();
                Singleton<DA_SceneDataMgr>.Instance.GameLogic.AnalysebDistributing(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData, Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[meChairID], ref Distributing);
                if (Distributing.cbDistributing[0].Distributing[0] > 0)
                    m_GameMainUI.EnableWindow(DA_BUTTON_TYPE.BT_Diamond);
                if (Distributing.cbDistributing[0].Distributing[1] > 0)
                    m_GameMainUI.EnableWindow(DA_BUTTON_TYPE.BT_Clubs);
                if (Distributing.cbDistributing[0].Distributing[2] > 0)
                    m_GameMainUI.EnableWindow(DA_BUTTON_TYPE.BT_Hert);
                if (Distributing.cbDistributing[0].Distributing[3] > 0)
                    m_GameMainUI.EnableWindow(DA_BUTTON_TYPE.BT_Spade);
            }
        }
        else if (m_bIsWaitFan)
        {
            m_GameMainUI.WaiteShowObj[1].SetActive(false);
            m_GameMainUI.WaiteShowObj[2].SetActive(true);
            if (m_bISsActiveShowFanABtn)
                m_GameMainUI.ActiveFanDaAFrame(true);
        }
        else if (m_bIsWaitShowCiA)
        {
            m_GameMainUI.WaiteShowObj[1].SetActive(false);
            m_GameMainUI.WaiteShowObj[2].SetActive(false);
            m_GameMainUI.WaiteShowObj[3].SetActive(true);
            if (m_bIsActiveShowCiABtn)
                m_GameMainUI.ActiveShowCiAFrame(true);
        }
        else
        {
            // No wait state: indicators 1 to 3 are hidden; indicator 0 is never touched here.
            for (byte i = 1; i < 4; i++)
                m_GameMainUI.WaiteShowObj[i].SetActive(false);
        }

        // The out-card frame is shown only when its flag is set and it is the local player's turn.
        if (m_bIsActiveOutCardBtn && Singleton<DA_SceneDataMgr>.Instance.wMeChairID == Singleton<DA_SceneDataMgr>.Instance.wCurrentUser)
        {
            // When no card can be played, the operate timer for this player is killed and the
            // method returns early, which also skips the pairing-animation check below.
            if (!Singleton<DA_SceneDataMgr>.Instance.IsCanOutCard())
            {
                Singleton<DA_SceneDataMgr>.Instance.KillGameTimer((int)DA_TimeDefine.IDI_OPERATE_CARD, Singleton<DA_SceneDataMgr>.Instance.wMeChairID);
                return;
            }


            bool bActivePass = false;
            bool bActiveChaiai = Singleton<DA_SceneDataMgr>.Instance.VerdictPassCard();

            // Pass is enabled when either VerdictOutCard or VerdictTakeCard holds; the third frame
            // argument comes from VerdictPassCard.
            if (Singleton<DA_SceneDataMgr>.Instance.VerdictOutCard() || Singleton<DA_SceneDataMgr>.Instance.VerdictTakeCard()) bActivePass = true;
            m_GameMainUI.ActiveOutCardFrame(true, bActivePass, bActiveChaiai);
        }

        if (Player.Instance.m_SceneType == (int)KKGameType.TYPE_PERSONALROOM) return;

        TableUserSetShowPiPei();
    }
    /// <summary>
    /// Only in table scenes and while the game status is not past free: the pairing animation shows
    /// while fewer than four table users are present. Example: 3 users shows it, 4 hides it.
    /// </summary>
    public void TableUserSetShowPiPei()
    {//是否需要显示个人配牌
        if (Player.Instance.m_SceneType != (int)KKGameType.TYPE_TABLE) return;

        if (Singleton<DA_SceneDataMgr>.Instance.GameStatus > DA_GAME_STATUS.GAME_SCENE_FREE) return;

        if (Player.Instance.m_TableUserList.Count < 4)
        {
            SetShowPiPeiAnim(true);
        }
        else
        {
            SetShowPiPeiAnim(false);
        }
    }
    /// <summary>
    /// Creates the view for a single newly arrived chair with the same mapping and empty-slot check
    /// as DrawGameView, then refreshes the pairing animation outside personal rooms.
    /// </summary>
    public void OnCreatUser(Int16 wChairID)
    {
        if (null == m_GameMainUI)
        {
            return;
        }

        Int16 wViwChairID = (Int16)DA_SceneRuntime.SwitchChairID(wChairID);
        if (null != Singleton<DA_SceneDataMgr>.Instance.PlayerList[wChairID] && null == m_PlayerUIList[wViwChairID])
        {//只是本座位没有用户数据，本座位还可能进入
            DA_ScenePlayerUI playerUI = new DA_ScenePlayerUI();
            playerUI.Init(m_GameMainUI.UserParentTans[wViwChairID], wViwChairID, wChairID);

            m_PlayerUIList[wViwChairID] = playerUI;
            Debug.Log(string.Format("wViwChairID: {0} wChairID: {1}", wViwChairID, wChairID));
        }

        if (Player.Instance.m_SceneType == (int)KKGameType.TYPE_PERSONALROOM) return;

        TableUserSetShowPiPei();
    }
    /// <summary>
    /// Spawns one flying card-back clone per dealt card: it starts at the template's anchored
    /// position and moves over lifeTime to the anchored position of panel 0 child (view seat + 1).
    /// Non-zero view seats also shrink to 0.4 scale. The clone is added to m_EffectList, where
    /// Update shuts it down once its Update returns false.
    /// </summary>
    public void OnCreateSendCardEffect(int wChairID, float lifeTime, byte cbRemantFullCardCount)
    {
        if (null == m_CardBgObj)
        {
            return;
        }

        int viewChairID = DA_SceneRuntime.SwitchChairID(wChairID);
        RectTransform rectTransform = UGUIManager.Instance._Pannels[0].GetChild(viewChairID + 1).GetComponent<RectTransform>();
        Vector3 targetPos = new Vector3(rectTransform.anchoredPosition.x, rectTransform.anchoredPosition.y, 0f);

        DA_SceneEffect effect = new DA_SceneEffect();
        effect.m_BaseObject = UnityEngine.Object.Instantiate(m_CardBgObj);
        effect.m_LifeTime = lifeTime;
        effect.m_BaseObject.transform.SetParent(UGUIManager.Instance._Pannels[0], false);
        effect.m_BaseObject.transform.localPosition = Vector3.zero;
        effect.m_BaseObject.transform.localScale = Vector3.one;
        effect.m_BaseObject.GetComponent<RectTransform>().anchoredPosition = m_CardBgObj.GetComponent<RectTransform>().anchoredPosition;

        effect.m_BaseObject.transform.DOLocalMove(targetPos, lifeTime);

        if (viewChairID != 0)
            effect.m_BaseObject.transform.DOScale(0.4f, lifeTime);

        m_EffectList.Add(effect);

        // The template's visibility changes only at these two counts; any other value leaves it as
        // it is.
        if (cbRemantFullCardCount == 107)
        {
            m_CardBgObj.SetActive(true);
        }
        if (cbRemantFullCardCount == 0)
        {
            m_CardBgObj.SetActive(false);
        }
    }
    /// <summary>
    /// Tapping the background lowers all raised cards; only when it is the local player's turn (and
    /// a current user is set, not -1) is the left-hit message passed to the data manager.
    /// </summary>
    void OnPullDown(GameObject go)
    {
        m_SceneCardMgrUI.ResetAllYPos();
        if (-1 != Singleton<DA_SceneDataMgr>.Instance.wCurrentUser && Singleton<DA_SceneDataMgr>.Instance.wCurrentUser == DA_SceneRuntime.GetMeChairID())
        {
            Singleton<DA_SceneDataMgr>.Instance.OnMessageLeftHitCard();
        }
    }
    public void SendLastCard(byte cbCardData)
    {
        m_SceneCardMgrUI.SetLastCard(cbCardData);
    }
    /// <summary>
    /// Tears down the view for a leaving chair and frees its slot so OnCreatUser or DrawGameView
    /// can rebuild it; the pairing check then sees the new user count.
    /// </summary>
    public void ShutDownUser(Int16 wChairID)
    {
        if (null == m_GameMainUI)
        {
            return;
        }

        Int16 wViwChairID = (Int16)DA_SceneRuntime.SwitchChairID(wChairID);
        if (null != m_PlayerUIList[wViwChairID])
        {
            m_PlayerUIList[wViwChairID].ShutDown();
            m_PlayerUIList[wViwChairID] = null;
        }

        TableUserSetShowPiPei();
    }
    public void OnUserReady(int mChairID, int mUserID)
    {
        int wViwChairID = DA_SceneRuntime.SwitchChairID(mChairID);
         Debug.Log(string.Format("玩家{0}准备了", wViwChairID));
        if (m_PlayerUIList[wViwChairID] != null)
        {
             Debug.Log("sddddddd");
            m_PlayerUIList[wViwChairID].OnUserReady();
        }
    }
    /// <summary>
    /// Tells every existing player view the game started, hides the start window and pairing
    /// animation and plays the ready sound; it always returns true.
    /// </summary>
    public bool OnSubGameStart()
    {
        for (byte i = 0; i < m_PlayerUIList.Length; i++)
        {
            if (m_PlayerUIList[i] != null)
            {
                m_PlayerUIList[i].OnGameStart();
            }
        }
        m_StartUI.OnShowWindow(false);

        SetShowPiPeiAnim(false);

        Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_Ready);

        return true;
    }
    public void SetDispatchUserCard()
    {
        m_bIsDisptchUserCard = true;
    }
    /// <summary>
    /// The three wait setters store the flag and redraw at once, so the indicator changes in the
    /// same call.
    /// </summary>
    public void SetWaitShowA(bool bWait)
    {
        m_bIsWaitShowA = bWait;
        UpdateGameView();
    }
    public void SetWaitShowCiA(bool bWait)
    {
        m_bIsWaitShowCiA = bWait;
        UpdateGameView();
    }
    public void SetWaitFanA(bool bWait)
    {
        m_bIsWaitFan = bWait;
        UpdateGameView();
    }
    public void SetShowABtn(bool bCmdShow)
    {
        m_bIsActiveShowBtn = bCmdShow;
    }
    public void SetShowFanABtn(bool bCmdShow)
    {
        m_bISsActiveShowFanABtn = bCmdShow;
    }
    public void SetShowCiABtn(bool bCmdShow)
    {
        m_bIsActiveShowCiABtn = bCmdShow;
    }
    public void SetOutCardBtn(bool bCmdShow)
    {
        m_bIsActiveOutCardBtn = bCmdShow;
    }
    public void SetDaBuGuoTip(bool bCmdShow)
    {
        m_GameMainUI.SetDaBuGuoTip(bCmdShow);
    }
    /// <summary>
    /// A chair id of -1 clears the win order on every existing view; otherwise the given value is
    /// used directly as the slot index.
    /// </summary>
    public void SetUserWinOrder(int wChairID, Int16 wWinOrder)
    {
        if (wChairID == -1)
        {
            for (byte i = 0; i < 5; i++)
            {
                if (null != m_PlayerUIList[i])
                {
                    m_PlayerUIList[i].SetWinOrder(0, false);
                }
            }
        }
        else if (null != m_PlayerUIList[wChairID])
            m_PlayerUIList[wChairID].SetWinOrder(wWinOrder, true);
    }
    /// <summary>
    /// -1 resets every view with 0xFF; otherwise the chair is mapped to its view seat and only that
    /// view gets the card.
    /// </summary>
    public void SetUserShowA(Int16 wChairID, byte cbCardData, bool bMing)
    {
        if (wChairID == -1)
        {
            for (byte i = 0; i < 5; i++)
            {
                if (null != m_PlayerUIList[i])
                {
                    m_PlayerUIList[i].OnUserEventShowA(0xFF);
                }
            }
        }
        else
        {
            Int32 indxChairID = DA_SceneRuntime.SwitchChairID(wChairID);
            if (null != m_PlayerUIList[indxChairID])
            {
                m_PlayerUIList[indxChairID].OnUserEventShowA(cbCardData);
            }
        }
    }
    /// <summary>
    /// -1 clears the shown colour on all views without changing m_cbDaAColor; a single chair stores
    /// the colour and updates only its own view.
    /// </summary>
    public void SetDaAColor(byte cbColor, int wChairID)
    {
        if (wChairID == -1)
        {
            for (byte i = 0; i < 5; i++)
            {
                if (null != m_PlayerUIList[i])
                {
                    m_PlayerUIList[i].SetShowCardColor(0, false);
                }
            }
        }
        else
        {
            Int32 indxChairID = DA_SceneRuntime.SwitchChairID(wChairID);
            m_cbDaAColor = cbColor;
            if (null != m_PlayerUIList[indxChairID])
            {
                m_PlayerUIList[indxChairID].SetShowCardColor(cbColor);
            }
        }
    }
    /// <summary>
    /// Enabling auto play shows the long-trust tip; disabling it also sets the top UI trust mask
    /// and hides the tip.
    /// </summary>
    public void SetUserAutoStatus(bool bCmdShow)
    {
        m_GameMainUI.SetCancelTrust(bCmdShow);
        if (!bCmdShow)
        {
            m_SceneTopUI.SetTrustMask();
            m_StartUI.SetLongTimeTrustTips(false);
        }
        else
        {
            m_StartUI.SetLongTimeTrustTips(true);
        }
    }
    public void PlayRoleAnimation(int wChairID, AnimationType type)
    {
        Int32 indxChairID = DA_SceneRuntime.SwitchChairID(wChairID);
        if (null != m_PlayerUIList[indxChairID])
        {
            m_PlayerUIList[indxChairID].PlayRoleAnim(type);
        }
    }
    /// <summary>
    /// Loads the chat prefab on first use and caches it; later calls only reactivate the cached
    /// object.
    /// </summary>
    public void ShowChatDlg()//聊天界面显示
    {
        if (m_ChatDlg == null)
        {
            Loader.Instance.LoadPrefab(Define.PathName_Common, "Com/Chat", (item) =>
            {
                m_ChatDlg = item;
                m_ChatDlg.transform.SetParent(UGUIManager.Instance._Pannels[3]);
                m_ChatDlg.transform.SetAsFirstSibling();
                m_ChatDlg.transform.localScale = Vector3.one;
                m_ChatDlg.transform.localPosition = Vector3.zero;
                m_ChatDlg.SetActive(true);
                m_ChatDlg.AddComponent<Chator>();
            }, null, true);
        }
        else
        {
            m_ChatDlg.SetActive(true);
        }
    }
    /// <summary>
    /// Does nothing in the match scene. On first call the prefab is loaded; when it arrives after
    /// the game has left the free status it is kept hidden whatever bCmdShow was, and it is dropped
    /// if GameMainUI is gone or another load already finished.
    /// </summary>
    public void SetShowPiPeiAnim(bool bCmdShow)
    {
        if (Player.Instance.m_SceneType == (int)KKGameType.TYPE_DOUDIZHULMATCH) return;

        Debug.Log("<size=20>SetShowPiPeiAnim </size>" + bCmdShow);

        if (null == m_PiPeiAnimObj)
        {
            Loader.Instance.LoadPrefab(Define.PathName_Common, "UI_Effect/pipei", (item) =>
            {
                if (null == item) return;

                if (null != m_PiPeiAnimObj || null == m_GameMainUI) return;

                m_PiPeiAnimObj = item;
                m_PiPeiAnimObj.transform.SetParent(m_GameMainUI.BaseTrans, false);
                m_PiPeiAnimObj.transform.localPosition = Vector3.zero;
                m_PiPeiAnimObj.transform.localScale = Vector3.one;
                if (Singleton<DA_SceneDataMgr>.Instance.GameStatus != DA_GAME_STATUS.GAME_SCENE_FREE)
                {
                    m_PiPeiAnimObj.SetActive(false);
                }
                else
                {
                    m_PiPeiAnimObj.SetActive(bCmdShow);
                }

            }, null, true);
        }
        else
        {
            m_PiPeiAnimObj.SetActive(bCmdShow);
        }
    }
    /// <summary>
    /// Blocks the record panel with a dialog while CalCardTime is zero or negative.
    /// </summary>
    public void OnShowMessageRecordApp()
    {
        if (Player.Instance.CalCardTime <= 0)
        {
            Global.Instance.Dialog.ShowOne("当前没有记牌器或者记牌器已到期，无法使用", null);
            return;
        }

        m_SceneRecordAppUI.OpenRecordCardApp();
    }
    /// <summary>
    /// Showing loads the countdown prefab on first use, parented under the out-card frame; the text
    /// set there uses nElapse captured at request time. Hiding never triggers a load and only
    /// deactivates an existing object.
    /// </summary>
    public void SetWaitTimeCount(int nElapse, bool bCmdShow)
    {
        if (bCmdShow)
        {
            if (null == m_TimeCountObj)
            {
                Loader.Instance.LoadPrefab("DaDaA", "UI/TimeCount", (item) =>
                {
                    if (null != m_TimeCountObj || null == item || null == Singleton<DA_SceneUIMgr>.Instance.GameMainUI)
                    {
                        return;
                    }

                    m_TimeCountObj = item;
                    m_TimeCountObj.transform.SetParent(Singleton<DA_SceneUIMgr>.Instance.GameMainUI.BaseTrans.GetChild((int)(GameFramTag.FRME_OPER_OUTCARD)));
                    m_TimeCountObj.transform.localPosition = Vector3.zero;
                    m_TimeCountObj.transform.localScale = Vector3.one;

                    m_TimeCountObj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = nElapse.ToString();

                    m_TimeCountObj.SetActive(bCmdShow);

                }, null, true);
            }
            else
            {
                m_TimeCountObj.SetActive(bCmdShow);
                m_TimeCountObj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = nElapse.ToString();
            }
        }
        else
        {
            if (null != m_TimeCountObj)
                m_TimeCountObj.SetActive(bCmdShow);
        }
    }
    /// <summary>
    /// Plays the take-card effect at the source seat and moves the destination view to the child
    /// node slot that matches the source. That slot index is the source's position among the four
    /// seats other than the destination: the source index when the destination is higher, otherwise
    /// one less. Example: source 3, destination 1 gives slot 2; source 1, destination 4 gives slot
    /// 1.
    /// </summary>
    public void PlayTakeCardAnim(int scrChairID, int desChairID)
    {
        Int32 scrViewID = DA_SceneRuntime.SwitchChairID(scrChairID);
        Int32 desViewID = DA_SceneRuntime.SwitchChairID(desChairID);

        if (null != m_PlayerUIList[scrViewID])
        {
            m_SceneSkillUIMgr.PlayTakeCardEft(m_PlayerUIList[scrViewID].TakeCardNode);

            Vector2 vec2 = m_PlayerUIList[scrViewID].TakeCardNode.GetComponent<RectTransform>().anchoredPosition;

            if (scrViewID == 0)
            {
                vec2 = m_PlayerUIList[desViewID].TakeCardChileNode[0];
            }
            else if (scrViewID == 1)
            {
                Int32 scrIndex = 0;
                if (desViewID != 0)
                {
                    scrIndex = scrViewID;
                }
                vec2 = m_PlayerUIList[desViewID].TakeCardChileNode[scrIndex];
            }
            else if (scrViewID == 2)
            {
                Int32 scrIndex = 0;
                if (desViewID > 2)
                {
                    scrIndex = scrViewID;
                }
                else
                {
                    scrIndex = scrViewID - 1;
                }
                vec2 = m_PlayerUIList[desViewID].TakeCardChileNode[scrIndex];
            }
            else if (scrViewID == 3)
            {
                Int32 scrIndex = 0;
                if (desViewID > 3)
                {
                    scrIndex = scrViewID;
                }
                else
                {
                    scrIndex = scrViewID - 1;
                }
                vec2 = m_PlayerUIList[desViewID].TakeCardChileNode[scrIndex];
            }
            else
            {
                vec2 = m_PlayerUIList[desViewID].TakeCardChileNode[scrViewID - 1];
            }

            Debug.Log(string.Format("取牌【{0}---{1}】 移动位置： {2}", scrViewID, desViewID, vec2));

            // The destination seat is raised in draw order before its animation starts so it
            // renders above the other seats.
            Singleton<DA_SceneUIMgr>.Instance.SetPlayUISibling(desViewID);
            m_PlayerUIList[desViewID].OnEventTakeCard(new Vector3(vec2.x, vec2.y, 0));
        }
    }
    /// <summary>
    /// Plays the card-type effect on the player's effect node for 1.5 seconds; nothing happens when
    /// that seat has no view.
    /// </summary>
    public void PlayOutCardAnim(byte type, int wChairID)
    {
        Int32 indxChairID = DA_SceneRuntime.SwitchChairID(wChairID);

        if (null != m_PlayerUIList[indxChairID])
        {
            m_SceneSkillUIMgr.PlayCardTypeEffect(m_PlayerUIList[indxChairID].EftNode, type, 1.5f, false);
        }
    }
    public void UpdateUserScore()
    {
        for (byte i = 0; i < m_PlayerUIList.Length; i++)
        {
            if (null != m_PlayerUIList[i])
            {
                m_PlayerUIList[i].UpdateUserScore();
            }
        }
    }
    /// <summary>
    /// Ignored until the match board has been loaded by Init.
    /// </summary>
    public void SetMatchOrder(tagOrderData orderData)
    {
        if (null != m_PanelMatch)
        {
            m_PanelMatch.UpdateScore(orderData.lScore);
        }
    }
    /// <summary>
    /// Loads the reward panel on first use and opens it in the load callback; later calls reopen
    /// the cached panel directly.
    /// </summary>
    public void ShowMatchReward()
    {
        if (null == m_MtchReward)
        {
            Loader.Instance.LoadPrefab("Lobby", "MatchRewardPanel", (item) =>
            {
                if (null == item || null != m_MtchReward)
                {
                    return;
                }

                item.transform.SetParent(UGUIManager.Instance._Pannels[3], false);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;

                item.AddComponent<MatchReward>();
                m_MtchReward = item.GetComponent<MatchReward>();
                m_MtchReward.OpenEndMatch();

            }, null, true);
        }
        else
        {
            m_MtchReward.OpenEndMatch();
        }
        Debug.Log("比赛获得奖品");
    }
    /// <summary>
    /// Shuts down and frees every player view except slot 0.
    /// </summary>
    public void OnClearOtherPlayer()
    {
        for (byte i = 1; i < m_PlayerUIList.Length; i++)
        {
            if (m_PlayerUIList[i] != null)
            {
                m_PlayerUIList[i].ShutDown();
                m_PlayerUIList[i] = null;
            }
        }
    }
    /// <summary>
    /// Shuts down all five player views and removes all hand cards; loaded panels and flags are
    /// left as they are.
    /// </summary>
    public void OnDestroy()
    {
        for (byte i = 0; i < 5; i++)
        {
            if (m_PlayerUIList[i] != null)
            {
                m_PlayerUIList[i].ShutDown();
                m_PlayerUIList[i] = null;
            }
        }
        m_SceneCardMgrUI.RemoveAllCard();
    }
    /// <summary>
    /// Indexes outside 0 to 4 and empty slots are ignored; the seat's parent transform is moved to
    /// sibling index 10 so it draws above the other seats.
    /// </summary>
    public void SetPlayUISibling(int indx)
    {
        if (indx >= 5) return;
        if (indx < 0) return;
        if (m_PlayerUIList[indx] == null || m_PlayerUIList[indx].BaseObj == null) return;
        m_PlayerUIList[indx].BaseObj.transform.parent.SetSiblingIndex(10);
    }
    /// <summary>
    /// Puts each existing seat's parent back at sibling index equal to its slot, undoing
    /// SetPlayUISibling.
    /// </summary>
    public void SetPlayUISiblingDefault()
    {
        for (int i = 0; i < 5; i++)
        {
            if (m_PlayerUIList[i] == null) continue;
            m_PlayerUIList[i].BaseObj.transform.parent.SetSiblingIndex(i);
        }
    }

    #region 外部调用接口功能
    /// <summary>
    /// Setting this enables Update, UpdateGameView, OnCreatUser and ShutDownUser, which all return
    /// early while it is null.
    /// </summary>
    public DA_SceneGameUI GameMainUI
    {
        get { return m_GameMainUI; }
        set { m_GameMainUI = value; }
    }
    public DA_SceneClearingUI SceneClearingUI
    {
        get { return m_SceneClearingUI; }
        set { m_SceneClearingUI = value; }
    }
    public DA_SceneStartUI StartUI
    {
        get { return m_StartUI; }
        set { m_StartUI = value; }
    }
    public DA_SceneCardMgrUI SceneCardMgrUI
    {
        get { return m_SceneCardMgrUI; }
        set { m_SceneCardMgrUI = value; }
    }
    public DA_ScenePlayerUI[] PlayerUIList
    {
        get { return m_PlayerUIList; }
    }
    public DA_SceneTopUI SceneTopUI
    {
        get { return m_SceneTopUI; }
    }
    public DA_SceneRecoderAppUI SceneRecoderAppUI
    {
        get { return m_SceneRecordAppUI; }
    }
    public DA_SceneSkillAnimUI SceneSkillUIMgr
    {
        get { return m_SceneSkillUIMgr; }
    }
    public DA_SceneAnteUI SceneAnteUI
    {
        get { return m_SceneAnteUI; }
    }

    public GameMatch PanelMatch { get { return m_PanelMatch; } }       //比赛看板

    public MatchReward MtchReward { get { return m_MtchReward; } }      //比赛奖励

    #endregion
}
