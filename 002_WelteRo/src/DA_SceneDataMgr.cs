/*
 * Keeps the client-side state of one card table and drives play from it. That state covers seats,
 * the local hand, the current turn's cards, dispatch counters, prompt candidates and a list of
 * countdown timers. Update is called with the frame's elapsed time. It paces the dealing animation
 * by queuing one dispatch timer per card, then ticks each timer that still has time left and
 * routes both ticks and expirations through OnTimerMessage. Player actions (play, pass, take, show
 * an A, fan, trust) check the shared turn fields through the Verdict methods, change the local
 * hand, drive the UI manager and build outgoing commands. ResetData clears turn, dispatch and
 * prompt state before a new hand.
 */
using System;
using System.Collections.Generic;
using DRAVOLIN.DaA;
using UnityEngine;
/// <summary>
/// Other code reaches this object through Singleton&lt;DA_SceneDataMgr&gt;.Instance, and a few
/// methods here read their own fields through that instance too, so those reads only match this
/// object's fields when this object is that instance.
/// </summary>
public class DA_SceneDataMgr : Singleton<DA_SceneDataMgr> {
    /// <summary>
    /// Set only through the wMeChairID property. DispatchUserCard reads it to decide how many of
    /// the dealt cards belong to the local player, while most other methods find the local seat
    /// with DA_SceneRuntime.GetMeChairID() or Player.Instance.nSeatID instead.
    /// </summary>
    int m_wMeChairID;//我的椅子ID
    /// <summary>
    /// -1 or INVALID_CHAIR means it is nobody's turn here. OnMessageOutCard and OnMessagePassCard
    /// set it to INVALID_CHAIR after sending, so their own guard turns away a second click until
    /// new turn data arrives.
    /// </summary>
    short m_wCurrentUser;//当前用户
    /// <summary>
    /// Once true, later dispatch ticks stop offering the show-A buttons and hide that frame
    /// instead. Set by each show-A handler and by OnMessageFan.
    /// </summary>
    bool m_bSelectShowA;//亮A状态
    bool m_bMingDa = false;//明打
    bool m_bDuDa = false;//独打
    int m_lCellScore;//房间积分
    int m_nDuBase;//独打基数
    short m_wWinCount = 0;//完成句话
    /// <summary>
    /// Indexed by chair ID; a null entry is an empty seat. ResetData, the sit-down handlers and
    /// ClearOtherPlayer all fill or clear slots by chair.
    /// </summary>
    Player_Data[] m_PlayerList = new Player_Data[DA_GameDefin.GAME_PLAYER];//用户列表

    bool[] m_bAutoStatus = new bool[DA_GameDefin.GAME_PLAYER];//托管状态
    short[] m_wWinOrder = new short[DA_GameDefin.GAME_PLAYER];//头科玩家

    /// <summary>
    /// One slot longer than MAX_COUNT. Only the first m_cbHandCardCount[own chair] bytes are
    /// meaningful, and the take path in OnMessageOutCard appends turn cards after them.
    /// </summary>
    byte[] m_cbHandCardData = new byte[DA_GameDefin.MAX_COUNT + 1];//手牌数据
    byte[] m_cbHandCardCount = new byte[DA_GameDefin.GAME_PLAYER];//扑克数目

    /// <summary>
    /// Holds two chair IDs, or INVALID_CHAIR when unset. VerdictUserID sorts chairs into two sides
    /// by these slots, and OnMessageShowCiA writes the local seat into slot 1.
    /// </summary>
    short[] m_wDaAWeiZi = new short[2];//大A玩家

    byte m_cbDaACard;//大A牌数据
    /// <summary>
    /// Stays TYPE_ERROR until turn data is set through the property. VerdictTakeCard and
    /// OnMessageOutCard only allow taking when it is 7, 8 or 12.
    /// </summary>
    byte m_cbTurnCardType = DA_GameDefin.TYPE_ERROR;//出牌类型
    byte[] m_cbTurnCardData = new byte[DA_GameDefin.MAX_COUNT + 1];//出牌数据
    /// <summary>
    /// 0 means the local player may lead with any valid type. A nonzero value means a play must
    /// beat the first m_cbTurnCardCount bytes of m_cbTurnCardData.
    /// </summary>
    byte m_cbTurnCardCount = 0;//出牌数量
    short m_wTurnWiner;//胜者
    bool m_bStustee;//用户托管
    /// <summary>
    /// Counts out-card timeouts on the local turn. The third one switches on trust instead of
    /// auto-playing, and the count then starts again from 0.
    /// </summary>
    byte m_wTimeOutCount = 0;
    /// <summary>
    /// The chair the next dealt card goes to, or -1 when no dealing is running. Update moves it
    /// round the table one chair per card.
    /// </summary>
    int m_wCurSendCardUser;//他当前发牌的用户是谁
    /// <summary>
    /// Cards still to animate in the current deal. DispatchUserCard sets it to 108 and Update
    /// lowers it by one per pacing step. It is a byte, so it counts from 0 to 255.
    /// </summary>
    public byte m_cbRemantFullCardCount = 0;//发牌总计剩余张数
    byte m_GameStatus = DA_GameDefin.GAME_STATUS_FREE;//游戏状态

    /// <summary>
    /// Per chair, dealt cards not yet shown. This array and m_cbDispatchCardCount move in opposite
    /// directions by one on each expired dispatch timer.
    /// </summary>
    byte[] m_cbRemnantCardCount = new byte[DA_GameDefin.GAME_PLAYER];//剩余牌数
    byte[] m_cbDispatchCardCount = new byte[DA_GameDefin.GAME_PLAYER];//发牌数量
    /// <summary>
    /// The local player's dealt cards, copied from the deal message. The first
    /// m_cbDispatchCardCount[own chair] of them are shown and kept sorted during the animation.
    /// </summary>
    byte[] m_cbDispatchCardData = new byte[DA_GameDefin.MAX_COUNT + 1];//发牌数据

    DA_GameLogic m_GameLogic = new DA_GameLogic();//游戏逻辑
    /// <summary>
    /// Index of the next prompt to show. OnMessageOutPrompt wraps it to 0 when it passes the end of
    /// m_PromptList.
    /// </summary>
    byte m_cbCurPromptIdx = 0;//当前提示的索引
    /// <summary>
    /// Seconds until the next dealing step. 0 pauses pacing. DispatchUserCard and
    /// MatchDispatchUserCard set it to 0.01 to start, and Update re-arms it at 0.1 after each step.
    /// </summary>
    float m_DispatchElapse = 0.0f;
    List<DA_PromptCard> m_PromptList = new List<DA_PromptCard>();//提示列表

    /// <summary>
    /// Countdown timers keyed by event ID plus chair. SetGameTimer appends, KillGameTimer removes
    /// the first entry matching both keys, and Update ticks and expires them.
    /// </summary>
    List<DA_Timer> m_TimeList = new List<DA_Timer>();//定时器列表

    List<DA_tagScoreInfo> m_ClearingList = new List<DA_tagScoreInfo>();//玩家结果列表

    int m_cbWinType = 0;//玩家胜利类型

    #region  ---------------接收用户服务器信息-------------------

    public bool isTakeCard = false;
    /// <summary>
    /// Held only for the takeCardData property; nothing in this class reads it.
    /// </summary>
    CMD_S_TakeCard_DA _takeCard = new CMD_S_TakeCard_DA();


    #endregion
    //默认构造函数
    public DA_SceneDataMgr() {
        // Starts in the free state with no current user. Unlike ResetData, it does not touch
        // players, timers or the UI.
        m_GameStatus = DA_GameDefin.GAME_STATUS_FREE;
        m_wCurrentUser = -1;
    }

    /// <summary>
    /// 重置场景数据
    /// </summary>
    public void ResetData() {
        m_GameStatus = DA_GameDefin.GAME_STATUS_FREE; //游戏状态
        m_wCurrentUser = -1; //当前玩家

        // Dropping the timers here means no countdown from the previous hand can fire into the new
        // one.
        m_TimeList.Clear(); //清空计数时间
        m_cbCurPromptIdx = 0;//当前提示的索引
        m_PromptList.Clear();//清空提示数据

        m_bSelectShowA = false;//清除选择亮A界面

        m_bStustee = false;//清除用户托管

        m_lCellScore = 0;//房间积分
        m_nDuBase = DA_GameDefin.DUDA_INIT_BASE;//独打基数
        m_bMingDa = false;//明打
        m_bDuDa = false;//独打
        // Resets the logic's main A value along with the other per-hand fields, so card
        // comparisons in the new hand do not keep the old setting.
        m_GameLogic.SetMainDaAValue(0xFF);

        m_wWinCount = 0;//完成回合
        for (byte i = 0; i < DA_GameDefin.GAME_PLAYER; i++) {
            m_wWinOrder[i] = 0;//头科玩家
            m_bAutoStatus[i] = false;//托管状态
        }

        // Zeroing the arrays in place keeps the same array objects, so any code holding them
        // through the properties sees the cleared data.
        DA_SceneRuntime.ZeroMemory(m_cbHandCardData); //手牌数据
        DA_SceneRuntime.ZeroMemory(m_cbHandCardCount); //扑克数目

        m_DispatchElapse = 0; //发牌计数器
        // -1 matches the check in Update that keeps the dealing chair from advancing when no deal
        // is set up.
        m_wCurSendCardUser = -1;//当前发牌用户
        m_cbRemantFullCardCount = 0;//总计剩下的发牌张数
        DA_SceneRuntime.ZeroMemory(m_cbRemnantCardCount);//剩余牌数
        DA_SceneRuntime.ZeroMemory(m_cbDispatchCardCount);//发牌数量
        DA_SceneRuntime.ZeroMemory(m_cbDispatchCardData);//发牌数据

        m_cbTurnCardCount = 0; //出牌数量
        m_cbTurnCardType = DA_GameDefin.TYPE_ERROR;//出牌类型
        DA_SceneRuntime.ZeroMemory(m_cbTurnCardData); //出牌数据

        m_cbDaACard = DA_GameDefin.INVALID_BYTE;//大A牌数据
        // Both slots go back to INVALID_CHAIR, so VerdictUserID puts every valid chair on the same
        // side until new values arrive.
        m_wDaAWeiZi[0] = (short)DA_GameDefin.INVALID_CHAIR; //第一次发牌玩家
        m_wDaAWeiZi[1] = (short)DA_GameDefin.INVALID_CHAIR; //第二次发牌玩家

        m_wTimeOutCount = 0;//出牌超时计数

        // Recreates the local player's entry first. The loop below then fills in the other
        // occupants of the table.
        OnMyselfSitDown();//采用默认方式创建自己
        // A seat whose entry already carries the same user ID is kept as it is. Any other listed
        // user gets a fresh Player_Data written to its chair, and the UI is asked to build its
        // seat.
        foreach (KeyValuePair<int, tagUserInfoHead> pair in Player.Instance.m_TableUserList) {
            if (PlayerList[pair.Value.wChairID] != null && PlayerList[pair.Value.wChairID].dwUserID == pair.Value.dwUserID)
                continue;
            Player_Data user = new Player_Data();
            user.InitData(pair.Value);
            PlayerList[pair.Value.wChairID] = user;
            Singleton<DA_SceneUIMgr>.Instance.OnCreatUser(pair.Value.wChairID);
        }
    }

    /// <summary>
    /// 玩家自己坐下
    /// </summary>
    public void OnMyselfSitDown() {
        // Always replaces whatever entry sits at Player.Instance.nSeatID, even if that seat was
        // filled, and asks the UI to build it.
        Player_Data user = new Player_Data();
        user.InitMySelfData();
        PlayerList[Player.Instance.nSeatID] = user;
        Singleton<DA_SceneUIMgr>.Instance.OnCreatUser((short)Player.Instance.nSeatID);
    }

    /// <summary>
    /// 用户坐下
    /// </summary>
    /// <param name="userInfo"></param>
    public void OnUserSitDown(tagUserInfoHead userInfo) {
        Debug.Log(string.Format("----用户加入：{0} -- {1}---{2}", userInfo.dwUserID, userInfo.wChairID, userInfo.szNickName));
        // A user ID already present in any seat is ignored, even at a different chair, so a
        // repeated sit-down for a seated user changes nothing. Otherwise the entry at the given
        // chair is overwritten.
        for (byte i = 0; i < PlayerList.Length; i++) {
            if (PlayerList[i] != null && PlayerList[i].dwUserID == userInfo.dwUserID)
                return;
        }
        Player_Data user = new Player_Data();;
        user.InitData(userInfo);
        PlayerList[userInfo.wChairID] = user;
        Singleton<DA_SceneUIMgr>.Instance.OnCreatUser(userInfo.wChairID);
    }

    /// <summary>
    /// 用户离开
    /// </summary>
    /// <param name="wChairID"></param>
    /// <param name="wUserID"></param>
    public void OnUserStandUp(int wChairID, int wUserID) {
        Debug.Log(string.Format("玩家起身 wChairID: {0} wUserID: {1}", wChairID, wUserID));
        // Removal only happens while the table is free. During a hand the leaving user's entry and
        // UI stay in place.
        if (m_GameStatus == DA_GameDefin.GAME_STATUS_FREE) {
            for (byte i = 0; i < PlayerList.Length; ++i) {
                if (PlayerList[i] != null && PlayerList[i].dwUserID == wUserID) {
                    // Passes the chair stored in the entry, not the one in the message, and clears
                    // every seat holding that user ID.
                    Singleton<DA_SceneUIMgr>.Instance.ShutDownUser(PlayerList[i].wChairID);
                    PlayerList[i] = null;
                }
            }
        }
    }

    /// <summary>
    /// 用户准备
    /// </summary>
    /// <param name="mChairID"></param>
    /// <param name="mUserID"></param>
    public void OnUserReady(int mChairID, int mUserID) {
        // The local seat is skipped here because OnMessageStart marks its own ready state. For
        // anyone else it marks them ready and kills that chair's start-game timer; the kill only
        // matches a timer set with the same chair.
        if (PlayerList[mChairID] != null && mChairID != Player.Instance.nSeatID) {
            PlayerList[mChairID].State = DA_GameDefin.US_READY;
            Singleton<DA_SceneUIMgr>.Instance.OnUserReady(mChairID, mUserID);
            KillGameTimer(DA_GameDefin.IDI_START_GAME, mChairID);
        }
    }

    /// <summary>
    /// 每帧更新
    /// </summary>
    /// <param name="detalTime"></param>
    public void Update(float detalTime) {
        // Each pacing step queues one IDI_DISPATCH_CARD timer for the current chair. The card is
        // counted in OnTimerMessage when that timer expires, TIME_DISPATCH seconds later. The
        // first step comes 0.01 s after the deal starts and later ones every 0.1 s, so 108 cards
        // take about 10.7 s plus TIME_DISPATCH.
        if (m_cbRemantFullCardCount > 0 && m_DispatchElapse > 0) {
            m_DispatchElapse -= detalTime;
            if (m_DispatchElapse <= 0) {
                m_DispatchElapse = 0.1f;
                m_cbRemantFullCardCount--;
                Debug.Log(string.Format("总共剩余：{0} 当前：{1}", m_cbRemantFullCardCount, m_wCurSendCardUser));
                DA_Timer timer = new DA_Timer();
                timer.m_EventID = DA_GameDefin.IDI_DISPATCH_CARD;
                timer.m_uElapse = DA_GameDefin.TIME_DISPATCH;
                timer.m_wChairID = m_wCurSendCardUser;
                m_TimeList.Add(timer);
                // The UI is given the count left after this card, so its effect can tell when the
                // last one is being shown.
                Singleton<DA_SceneUIMgr>.Instance.OnCreateSendCardEffect(m_wCurSendCardUser, DA_GameDefin.TIME_DISPATCH, m_cbRemantFullCardCount);

                // Moves to the next chair, wrapping from GAME_PLAYER - 1 back to 0. It only moves
                // while cards remain, so after the last card it still points at the chair that
                // received it.
                if (m_wCurSendCardUser != -1 && m_cbRemantFullCardCount > 0) {
                    int label = m_wCurSendCardUser;
                    m_wCurSendCardUser = (label + 1) % DA_GameDefin.GAME_PLAYER;
                }

                // Stops pacing once every card has been queued. Timers already queued still run
                // out on their own.
                if (m_cbRemantFullCardCount == 0) {
                    m_DispatchElapse = 0f;
                }
            }
        }

        // An expired timer is removed before its handler runs, and the index is not advanced
        // because the next entry has slid into its place. The handler gets exactly 0 rather than
        // the small negative leftover, which the == 0 and <= 0 checks in OnTimerMessage depend on.
        byte i = 0;
        while (i < m_TimeList.Count) {
            if (m_TimeList[i].m_uElapse > 0) {
                DA_Timer timer = m_TimeList[i];
                // The entry is copied out, lowered and written back into the list, so the stored
                // timer carries the new remaining time.
                timer.m_uElapse -= detalTime;
                m_TimeList[i] = timer;

                // Anything at or below 0.001 s counts as expired, so float rounding cannot leave a
                // timer just above zero for an extra frame.
                if (m_TimeList[i].m_uElapse <= 0.001) {
                    Utility.ListRemoveAt(m_TimeList, i);
                    OnTimerMessage(timer.m_EventID, 0f, timer.m_wChairID);
                    continue;
                } else
                    OnTimerMessage(m_TimeList[i].m_EventID, m_TimeList[i].m_uElapse, m_TimeList[i].m_wChairID);
            }
            i++;
        }
    }

    /// <summary>
    /// 发送发牌
    /// </summary>
    /// <param name="cbCardData"></param>
    /// <param name="cbCardCount"></param>
    /// <param name="wHeader"></param>
    public void DispatchUserCard(byte[] cbCardData, byte[] cbCardCount, short wHeader) {
        // The total is fixed at 108 steps whatever cbCardCount holds. wHeader is the first chair
        // to be dealt to.
        m_cbRemantFullCardCount = 108;//发牌总计剩余张数
        m_wCurSendCardUser = wHeader;

        // Every chair starts with all its cards still to show and none shown.
        for (byte i = 0; i < DA_GameDefin.GAME_PLAYER; i++) {
            //拷贝每个玩家手牌数据
            m_cbRemnantCardCount[i] = cbCardCount[i];//剩余牌数
            m_cbDispatchCardCount[i] = 0;//发牌数量
        }
        // Only the local player's cards are copied, using the count at m_wMeChairID, so that field
        // must already hold the local chair. cbCardData must hold those cards from index 0.
        for (byte i = 0; i < cbCardCount[m_wMeChairID]; i++) {
            m_cbDispatchCardData[i] = cbCardData[i];
        }

        // With the main UI present, dealing starts on the next Update. In a match without it,
        // pacing stays paused until MatchDispatchUserCard is called. In any other case
        // m_DispatchElapse keeps whatever value it had.
        if (Singleton<DA_SceneUIMgr>.Instance.GameMainUI != null) {
            m_DispatchElapse = 0.01f;
        }
        else if (Player.Instance.m_SceneType == GameConstData.SCENE_MATCH) {
            m_DispatchElapse = 0f;
            Singleton<DA_SceneUIMgr>.Instance.SetDispatchUserCard();
        }
    }

    public void MatchDispatchUserCard() {
        // Starts the pacing that DispatchUserCard held back in match scenes.
        m_DispatchElapse = 0.01f;
    }

    /// <summary>
    /// 定时器消息
    /// </summary>
    /// <param name="nTimerID"></param>
    /// <param name="nElapse"></param>
    /// <param name="wChairID"></param>
    public void OnTimerMessage(byte nTimerID, float nElapse, int wChairID) {
        // Each timer ID is handled for both cases: ticks, where nElapse is above 0, and expiry,
        // where Update passes exactly 0.
        switch (nTimerID) {
            case DA_GameDefin.IDI_DISPATCH_CARD://发牌定时器
                {
                    // Dealing only acts on expiry. It moves one card for this chair from remaining
                    // to shown.
                    if (nElapse == 0) {
                        m_cbRemnantCardCount[wChairID]--;//剩余牌数
                        m_cbDispatchCardCount[wChairID]++;//发牌数量

                        Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_Dispatch);

                        if (m_cbRemnantCardCount[wChairID] >= 0) {
                            // For the local seat, the shown prefix of the dealt cards is re-sorted
                            // and redrawn, so the hand grows one sorted card at a time. Cards past
                            // that prefix stay in the order the deal message gave.
                            if (wChairID == Player.Instance.nSeatID) {
                                m_GameLogic.SortCardList(m_cbDispatchCardData, m_cbDispatchCardCount[wChairID], DA_GameDefin.ST_ORDER);
                                Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.SetCardData(m_cbDispatchCardData, m_cbDispatchCardCount[wChairID]);
                                // The show-card frame opens when the local player's first card
                                // appears.
                                if (m_cbDispatchCardCount[wChairID] == 1) {
                                    Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveShowCardFrame(true, false, false, false, false);
                                }
                                // Until a show-A choice is made, each new card re-analyses the
                                // shown cards. Any suit with a nonzero count in the first
                                // distribution row gets its button enabled and a sound. A button
                                // that is already interactable is left alone, so the sound plays
                                // once per suit.
                                if (!m_bSelectShowA) {
                                    tagDistributing_DA distributing = new tagDistributing_DA();
                                    m_GameLogic.AnalysebDistributing(m_cbDispatchCardData, m_cbDispatchCardCount[wChairID], ref distributing);
                                    if (distributing.cbDistributing[0].Distributing[DA_GameDefin.INDEX_Diamond] > 0) {
                                        bool enable = Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ButtonHandle[8].interactable;
                                        if (!enable) {
                                            Singleton<DA_SceneUIMgr>.Instance.GameMainUI.EnableWindow(DA_BUTTON_TYPE.BT_Diamond, true);
                                            Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_A);
                                        }
                                    }
                                    if (distributing.cbDistributing[0].Distributing[DA_GameDefin.INDEX_Clubs] > 0) {
                                        bool enable = Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ButtonHandle[6].interactable;
                                        if (!enable) {
                                            Singleton<DA_SceneUIMgr>.Instance.GameMainUI.EnableWindow(DA_BUTTON_TYPE.BT_Clubs, true);
                                            Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_A);
                                        }
                                    }
                                    if (distributing.cbDistributing[0].Distributing[DA_GameDefin.INDEX_Hert] > 0) {
                                        bool enable = Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ButtonHandle[5].interactable;
                                        if (!enable) {
                                            Singleton<DA_SceneUIMgr>.Instance.GameMainUI.EnableWindow(DA_BUTTON_TYPE.BT_Hert, true);
                                            Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_A);
                                        }
                                    }
                                    if (distributing.cbDistributing[0].Distributing[DA_GameDefin.INDEX_Spade] > 0) {
                                        bool enable = Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ButtonHandle[7].interactable;
                                        if (!enable) {
                                            Singleton<DA_SceneUIMgr>.Instance.GameMainUI.EnableWindow(DA_BUTTON_TYPE.BT_Spade, true);
                                            Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_A);
                                        }
                                    }
                                }
                                else {
                                    // After a show-A choice, every dealing tick keeps the
                                    // show-card frame hidden.
                                    Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveShowCardFrame(false, false, false, false, false);
                                }
                                Singleton<DA_SceneUIMgr>.Instance.UpdateGameView();
                            }
                            else {
                                // For other seats only the shown card count is drawn, at the UI
                                // slot that SwitchChairID maps the chair to.
                                int uiIdx = DA_SceneRuntime.SwitchChairID(wChairID);
                                if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[uiIdx] != null) {
                                    Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[uiIdx].SetHandCardCount(m_cbDispatchCardCount[wChairID], true);
                                }
                            }
                        }

                        // When the last queued card lands, pacing stops and the status is set to
                        // 102.
                        if (m_cbRemantFullCardCount == 0) {
                            m_DispatchElapse = 0f;
                            m_GameStatus = 102;
                        }
                    }
                }
                break;
            case DA_GameDefin.IDI_START_GAME://打牌定时器
                {
                    // The UI slot is computed before the chair is checked against INVALID_CHAIR.
                    int uiIdx = DA_SceneRuntime.SwitchChairID(wChairID);
                    if (nElapse > 0 && wChairID != DA_GameDefin.INVALID_CHAIR) {
                        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[uiIdx] != null) {
                            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[uiIdx].UpdateTimeCount((int)nElapse);
                        }
                        // In the last 5 seconds the local player also gets an effect window. If
                        // the timer expires on the local seat, the player leaves the desk through
                        // OnMessageLeaveDesk.
                        if (nElapse <= 5f && wChairID == Player.Instance.nSeatID) {
                            Singleton<DA_SceneUIMgr>.Instance.StartUI.OnShowEffectWindow(true);
                        }
                    }
                    else {
                        if (nElapse <= 0 && wChairID != DA_GameDefin.INVALID_CHAIR) {
                            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[uiIdx] != null) {
                                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[uiIdx].ShutDownTimeCount();
                            }
                            if (wChairID == Player.Instance.nSeatID) {
                                OnMessageLeaveDesk();
                            }
                        }
                    }
                }
                break;
            case DA_GameDefin.IDI_GAME_END://结算定时器
                {
                    // Expiry compares the chair with INVALID_BYTE rather than INVALID_CHAIR.
                    // Outside matches the player leaves the desk. In a match the client shows a
                    // loading dialog, sends a match sit-down and resets the clearing UI.
                    if (nElapse <= 0 && wChairID != DA_GameDefin.INVALID_BYTE) {
                        if (Player.Instance.m_SceneType != GameConstData.SCENE_MATCH) {
                            RoomResolveData.Instance.Send_LeaveDesk();
                            Singleton<DA_SceneUIMgr>.Instance.SceneClearingUI.OnLeaveDesk();
                        }
                        else {
                            Player.Instance.m_bMatchReset = false;
                            Global.Instance.Dialog.Show(DialogType.Loading, 1);
                            RoomResolveData.Instance.Send_SitDown_Match();
                            Singleton<DA_SceneUIMgr>.Instance.SceneClearingUI.ResetData();
                        }
                    }
                }
                break;
            case DA_GameDefin.IDI_OUT_CARD://出牌定时器
                {
                    int uiIdx = DA_SceneRuntime.SwitchChairID(wChairID);
                    if (nElapse > 0.0f && wChairID != DA_GameDefin.INVALID_CHAIR) {
                        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[uiIdx] != null) {
                            // Shows the whole seconds plus one, so 4.3 s left displays as 5. A
                            // chair that is no longer the current user has its countdown hidden on
                            // the next tick.
                            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[uiIdx].UpdateTimeCount((int)nElapse + 1);
                            if (wChairID != Singleton<DA_SceneDataMgr>.Instance.wCurrentUser) {
                                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[uiIdx].ShutDownTimeCount();
                            }
                        }
                    }
                    else {
                        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[uiIdx] != null) {
                            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[uiIdx].ShutDownTimeCount();
                        }
                        // In room scenes an expired out-card timer only hides the countdown and
                        // takes no action for the player.
                        if (Player.Instance.m_SceneType == GameConstData.SCENE_ROOM) {
                            return;
                        }
                        if (wChairID == Player.Instance.nSeatID && m_wCurrentUser == Player.Instance.nSeatID) {
                            // A timeout is counted when the hand holds more than 3 cards or at
                            // least as many as the turn. For example, 2 cards against a 3-card
                            // turn is not counted.
                            byte cbCardout = m_cbHandCardCount[wChairID];
                            if (cbCardout > 3 || cbCardout >= m_cbTurnCardCount) {
                                m_wTimeOutCount++;
                            }
                            // The third counted timeout resets the counter and toggles trust
                            // through OnMessageTrust. That path auto-plays when it turns trust on,
                            // so the direct AutomatismOutCard call is skipped.
                            if (m_wTimeOutCount >= 3) {
                                m_wTimeOutCount = 0;
                                OnMessageTrust();
                                return;
                            }
                            AutomatismOutCard();
                        }
                    }
                }
                break;
            case DA_GameDefin.IDI_PASS_OUT_CARD://放弃出牌定时器
                {
                    int uiIdx = DA_SceneRuntime.SwitchChairID(wChairID);
                    // On expiry OnMessagePassCard sends a pass, but only if the local player still
                    // holds the turn. Ticks show seconds plus one, as for the out-card timer.
                    if (wChairID != DA_GameDefin.INVALID_CHAIR && nElapse <= 0) {
                        OnMessagePassCard();
                    }
                    else {
                        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[uiIdx] != null)
                            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[uiIdx].UpdateTimeCount((int)nElapse + 1);
                    }
                }
                break;
            case DA_GameDefin.IDI_STUSTEE_CARD://托管出牌定时器
                {
                    int uiIdx = DA_SceneRuntime.SwitchChairID(wChairID);
                    // Auto-play only fires when this chair is both the local seat and the current
                    // user. The countdown is hidden in either case.
                    if (nElapse <= 0) {
                        if (wChairID == DA_SceneRuntime.GetMeChairID() && wChairID == Singleton<DA_SceneDataMgr>.Instance.wCurrentUser) {
                            AutomatismOutCard();
                        }
                        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[uiIdx] != null) {
                            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[uiIdx].ShutDownTimeCount();
                        }
                    }
                }
                break;
            case DA_GameDefin.IDI_WAIT_SUBGAMEOVER://等待服务器数据
                {
                    // Above 0.01 s the wait counter shows seconds plus one; at expiry it is
                    // hidden. Timer ID 104 below behaves the same way.
                    if (nElapse > 0.01f) {
                        Singleton<DA_SceneUIMgr>.Instance.SetWaitTimeCount((int)(nElapse) + 1, true);
                    }
                    else {
                        Singleton<DA_SceneUIMgr>.Instance.SetWaitTimeCount((int)(nElapse), false);
                    }
                }
                break;
            case DA_GameDefin.IDI_WAIT_CLEARINGUI://清空等待玩家数据
                {
                    if (nElapse > 0.01f) {
                        Singleton<DA_SceneUIMgr>.Instance.SetWaitTimeCount((int)nElapse + 1, true);
                    }
                    else {
                        Singleton<DA_SceneUIMgr>.Instance.SetWaitTimeCount((int)nElapse, false);
                    }
                }
                break;
            case 104:
                {
                    if (nElapse > 0.01f) {
                        Singleton<DA_SceneUIMgr>.Instance.SetWaitTimeCount((int)nElapse + 1, true);
                    }
                    else {
                        Singleton<DA_SceneUIMgr>.Instance.SetWaitTimeCount((int)nElapse, false);
                    }
                }
                break;
            case DA_GameDefin.IDI_HIDE_CAED:
                // On expiry the played cards shown for that chair are cleared. A chair of -1 is
                // ignored.
                if (nElapse < 0.01f) {
                    if (wChairID != -1) {
                        int uiIdx = DA_SceneRuntime.SwitchChairID(wChairID);
                        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[uiIdx] != null) {
                            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[uiIdx].ClearOutCardData();
                        }
                    }
                }
                break;
            default: break;
        }
    }

    /// <summary>
    /// 设置定时器
    /// </summary>
    /// <param name="nEventID"></param>
    /// <param name="nElapse"></param>
    public void SetGameTimer(byte nEventID, int nElapse,int wChairID = DA_GameDefin.INVALID_CHAIR) {
        // Appends without looking for an existing timer with the same event and chair, so calling
        // it twice queues two entries and both fire. The int seconds are stored as the timer's
        // remaining time.
        DA_Timer timer = new DA_Timer();
        timer.m_EventID = nEventID;
        timer.m_uElapse = nElapse;
        timer.m_wChairID = wChairID;
        m_TimeList.Add(timer);
    }
    /// <summary>
    /// 移除定时器
    /// </summary>
    /// <param name="nEventID"></param>
    public void KillGameTimer(byte nEventID, int wChairID = DA_GameDefin.INVALID_CHAIR) {
        // Removes only the first entry matching both the event and the chair. With the default
        // chair it only matches timers that were also set with INVALID_CHAIR.
        for (byte i = 0; i < m_TimeList.Count; i++) {
            if (m_TimeList[i].m_EventID == nEventID) {
                if (m_TimeList[i].m_wChairID == wChairID) {
                    Utility.ListRemoveAt(m_TimeList, i);
                    Debug.Log(string.Format("移除定时器{0} ---{1}", nEventID, wChairID));
                    return;
                }
            }
        }
    }
    /// <summary>
    /// 出牌判断
    /// </summary>
    /// <returns></returns>
    public bool VerdictOutCard() {
        //系统禁牌
        if (m_GameStatus != DA_GameDefin.GAME_STATUS_PLAY)
            return false;
        //多一次判断
        if (m_wCurrentUser != DA_SceneRuntime.GetMeChairID())
            return false;

        // GetShootCard fills this 26-byte buffer with the cards the player has raised and returns
        // how many it wrote.
        byte[] cbCardData = new byte[26];
        byte cbCardCount = Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.GetShootCard(cbCardData);

        Debug.Log(string.Format("出牌判断牌弹起：{0}", cbCardCount));

        if (cbCardCount > 0) {
            // The cards are sorted before GetCardType, because type detection and CompareCard
            // below are given sorted cards here and in every other caller in this class.
            m_GameLogic.SortCardList(cbCardData, cbCardCount, DA_GameDefin.ST_ORDER);//牌数强制排序
            if (m_GameLogic.GetCardType(cbCardData, cbCardCount) == 0) {
                return false;
            }
            //有牌是，要比较
            if (m_cbTurnCardCount == 0) {
                return true;
            }
            else {
                return m_GameLogic.CompareCard(m_cbTurnCardData, cbCardData, m_cbTurnCardCount, cbCardCount);
            }
        }

        return false;
    }
    /// <summary>
    /// 放弃判断
    /// </summary>
    /// <returns></returns>
    public bool VerdictPassCard() {
        // Passing is only offered when there is a turn to answer. A leader cannot pass.
        if (m_cbTurnCardCount == 0) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 拿牌判断
    /// </summary>
    /// <returns></returns>
    public bool VerdictTakeCard() {
        //系统禁牌
        if (m_GameStatus != DA_GameDefin.GAME_STATUS_PLAY) {
            return false;
        }
        //多一次判断
        if (m_wCurrentUser != DA_SceneRuntime.GetMeChairID()) {
            return false;
        }
        //锁死拿牌开启
        if (m_cbTurnCardType != 7 && m_cbTurnCardType != 8 &&
                m_cbTurnCardType != 12) {
            return false;
        }

        // Taking is also allowed when the raised cards are of type 2, 7 or 8, all are counted in
        // distribution row 3 at index 5, and there is exactly one card fewer than the turn holds.
        // For example, against a 3-card turn, 2 such cards qualify. OnMessageOutCard repeats this
        // test, so the two must be changed together.
        byte[] cbCardData = new byte[26];
        byte cbCardCount = Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.GetShootCard(cbCardData);
        Debug.Log(string.Format("取牌判断弹起：{0}", cbCardCount));
        if (cbCardCount > 0) {
            m_GameLogic.SortCardList(cbCardData, cbCardCount, DA_GameDefin.ST_ORDER);//牌数强制排序
            byte cbCheckCardType = m_GameLogic.GetCardType(cbCardData, cbCardCount);
            if (cbCheckCardType != 2 && cbCheckCardType != 7 && cbCheckCardType != 8) {
                return false;
            }

            //上轮大A出牌需要是自己相同花色的A出牌
            tagDistributing_DA Distributing = new tagDistributing_DA();
            m_GameLogic.AnalysebDistributing(cbCardData, cbCardCount, ref Distributing);
            if (Distributing.cbDistributing[3].Distributing[5] != cbCardCount) {
                return false;
            }
            if (cbCardCount != (m_cbTurnCardCount - 1)) {
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 能不能出牌
    /// </summary>
    public bool IsCanOutCard() {
        // This works as a query with side effects. When SearchOutCard finds no answer, it also
        // opens the frame with only pass enabled, starts the pass countdown and timer for the
        // local chair, and shows the cannot-beat tip.
        int label = DA_SceneRuntime.GetMeChairID();
        tagOutCardResult_DA sResult = new tagOutCardResult_DA(); //出牌变量
        if (!m_GameLogic.SearchOutCard(m_cbHandCardData, m_cbHandCardCount[label], m_cbTurnCardData, m_cbTurnCardCount, ref sResult, true)) {//不能出牌
            //弹出放弃时间
            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[0] != null)
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[0].ShowTimeCount(DA_GameDefin.TIME_PASS_OUT_CARD);
            Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(true, false, true);
            SetGameTimer(DA_GameDefin.IDI_PASS_OUT_CARD, DA_GameDefin.TIME_PASS_OUT_CARD, label);
            Singleton<DA_SceneUIMgr>.Instance.SetDaBuGuoTip(true);
            Debug.Log(string.Format("<color=red>[能不能出牌] IsCanOutCard = {0} </color>", 0));
            return false;
        }
        else {
            Debug.Log(string.Format("<color=red>[能不能出牌] IsCanOutCard = {0} </color>", 1));
            return true;
        }
    }

    /// <summary>
    /// 排序手牌
    /// </summary>
    public void SortListCard() {
        // Sorts the local hand's data and then the UI's card list, so both stay in the same order.
        m_GameLogic.SortCardList(m_cbHandCardData, m_cbHandCardCount[DA_SceneRuntime.GetMeChairID()], DA_GameDefin.ST_ORDER);
        Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.SortList();
    }

    /// <summary>
    /// 自动出牌
    /// </summary>
    /// <returns></returns>
    public bool AutomatismOutCard() {
        //系统禁牌
        if (m_GameStatus != DA_GameDefin.GAME_STATUS_PLAY) 
            return false;
        
        //多一次判断
        if (m_wCurrentUser != DA_SceneRuntime.GetMeChairID()) 
            return false;
        

        Debug.Log("超时出牌");

        // If the play button is already active and trust is off, whatever is raised is played as
        // it is.
        if (Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ButtonHandle[4].interactable && !m_bStustee) {
            //交出手牌
            OnMessageOutCard();
            return true;
        }

        int label = DA_SceneRuntime.GetMeChairID();
        // When leading or trusted, the first SearchOutCard result is raised and played. A result
        // whose type is TYPE_ERROR is passed instead.
        if (m_cbTurnCardCount == 0 || m_bStustee) {
            tagOutCardResult_DA sResult = new tagOutCardResult_DA();

            for (byte i = 0; i < m_cbTurnCardCount; i++) {
                Debug.Log(string.Format("对家出牌：........{0}", m_GameLogic.GetCardValue(m_cbTurnCardData[i])));
            }

            m_GameLogic.SearchOutCard(m_cbHandCardData, m_cbHandCardCount[label], m_cbTurnCardData, m_cbTurnCardCount, ref sResult, true);

            byte sss = m_GameLogic.GetCardType(sResult.cbResultCard, sResult.cbCardCount);

            for (byte i = 0; i < sResult.cbCardCount; i++) {
                Debug.Log(string.Format("找到我方出牌：..{0}......{1}", m_GameLogic.GetCardValue(sResult.cbResultCard[i]), m_GameLogic.GetCardLogicValue(sResult.cbResultCard[i])));
            }
            if (sResult.cbCardCount > 0) {
                if (sss == DA_GameDefin.TYPE_ERROR) {
                    Debug.Log(string.Format("打牌出现异常{0}{1}", sss, m_cbTurnCardType));
                    //实施PASS
                    OnMessagePassCard();
                    return true;
                }
                // The play button is enabled first because OnMessageOutCard returns early while it
                // is not interactable.
                Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ButtonHandle[4].interactable = true;
                Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.ResetAllYPos();
                Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.SetShootCard(sResult.cbResultCard, sResult.cbCardCount);
                OnMessageOutCard();
                return true;
            }
        }
        // With no playable result, the player passes only if there is a turn to answer. A leader
        // with nothing found sends nothing, yet the method still returns true.
        if (m_cbTurnCardCount > 0) {
            OnMessagePassCard();
        }
        return true;
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    /// <returns></returns>
    public bool OnSubGameStart() {
        // Every occupied seat is marked playing. The UI start is skipped in match scenes.
        for (byte i = 0; i < PlayerList.Length; i++) {
            if (PlayerList[i] != null) {
                PlayerList[i].State = DA_GameDefin.US_PLAYING;
            }
        }

        if (Player.Instance.m_SceneType != GameConstData.SCENE_MATCH) {
            Singleton<DA_SceneUIMgr>.Instance.OnSubGameStart();
        }
        return true;
    }
    /// <summary>
    /// 准备开始
    /// </summary>
    public void OnMessageStart() {
        RoomResolveData.Instance.Send_Ready();
        // Sends ready, cancels the local start countdown, marks the seat ready, and then clears
        // the hand and each seat's played cards for the next hand.
        KillGameTimer(DA_GameDefin.IDI_START_GAME, Player.Instance.nSeatID);
        //状态变为准备
        PlayerList[Player.Instance.nSeatID].State = DA_GameDefin.US_READY;
        Singleton<DA_SceneUIMgr>.Instance.OnUserReady(Player.Instance.nSeatID, Player.Instance.dwUserID);
        //移除界面出牌区牌数据
        Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.RemoveAllCard();

        //清除出牌数据
        for (byte i = 0; i < DA_GameDefin.GAME_PLAYER; i++) {
            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[i] != null) {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[i].ClearOutCardData();
            }
        }
    }

    /// <summary>
    /// 点击离开房间消息
    /// </summary>
    public void OnMessageLeaveDesk() {
        //发送退出桌子消息
        RoomResolveData.Instance.Send_LeaveDesk();
        //重置ui
        Singleton<DA_SceneUIMgr>.Instance.StartUI.OnMessageLeaveDesk();
        Singleton<DA_SceneUIMgr>.Instance.SetShowPiPeiAnim(false);

        // The data entries of other players are cleared before the UI removes their seats, and
        // slot 0 is then reset to an idle local seat.
        ClearOtherPlayer();

        Singleton<DA_SceneUIMgr>.Instance.OnClearOtherPlayer();

        Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[0].ClearOutCardData();
        Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.RemoveAllCard();
        //状态变为等待
        Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[0].PlayRoleAnim(AnimationType.Idle_2);
        Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[0].ClearUserInfo();
        Singleton<DA_SceneUIMgr>.Instance.SceneRecoderAppUI.ShutDownRecoredApp();

    }
    /// <summary>
    /// 点击换桌
    /// </summary>
    public void OnMessageSwitchTable() {
        RoomResolveData.Instance.Send_ChangeDesk();

        // Timers are dropped so no countdown fires after the client has left for the hall.
        m_TimeList.Clear();
        //延时切换场景
        Global.Instance.SceneManager.m_CurSence = SceneEnum.Scene_Hall;
    }

    /// <summary>
    /// 点击出牌消息
    /// </summary>
    public void OnMessageOutCard() {
        // Plays only on the local turn and only while the play button is active. The out-card
        // timer is killed and the frame hidden before the raised cards are read.
        if (m_wCurrentUser != DA_SceneRuntime.GetMeChairID()) {
            return;
        }
        if (!Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ButtonHandle[4].interactable) {
            return;
        }

        KillGameTimer(DA_GameDefin.IDI_OUT_CARD, Player.Instance.nSeatID);

        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[0] != null)
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[0].ShutDownTimeCount();

        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(false, false, false);

        byte[] cbCardData = new byte[26];
        byte cbCardCount = Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.GetShootCard(cbCardData);
        if (cbCardCount == 0)
            return;
        m_GameLogic.SortCardList(cbCardData, cbCardCount, DA_GameDefin.ST_ORDER);

        int label = Player.Instance.nSeatID;

        // The count from before removal is kept because RemoveCard must scan the whole old hand.
        // For example, 20 cards minus 3 played leaves 17, but RemoveCard still scans 20 slots; the
        // remaining 17 are then re-sorted.
        byte cbHandCardCount = m_cbHandCardCount[label];
        m_cbHandCardCount[label] -= cbCardCount;
        m_GameLogic.RemoveCard(cbCardData, cbCardCount, m_cbHandCardData, cbHandCardCount);
        m_GameLogic.SortCardList(m_cbHandCardData, m_cbHandCardCount[label], DA_GameDefin.ST_ORDER);
        Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.RemoveCardItem(cbCardData, cbCardCount);
        Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[0].OnEventOutCard(cbCardData, cbCardCount);

        byte mmm = m_GameLogic.GetCardType(cbCardData, cbCardCount);
        Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_OutCard);
        Singleton<DA_SceneSoundPlay>.Instance.PlayOutCard(mmm, cbCardData, cbCardCount, label);
        //播放出牌动画
        if (mmm >= 5) {
            Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(label, AnimationType.PlayCard_2);
        }
        else {
            Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(label, AnimationType.PlayCard);
        }
        //特殊拿牌
        if (m_cbTurnCardCount != 0) {
            if (m_cbTurnCardType == 8 || m_cbTurnCardType == 7 || m_cbTurnCardType == 12) {
                tagDistributing_DA Distributing = new tagDistributing_DA();
                m_GameLogic.AnalysebDistributing(cbCardData, cbCardCount, ref Distributing);
                //上轮大A出牌需要是自己相同花色的A出牌
                if (Distributing.cbDistributing[3].Distributing[5] == cbCardCount && cbCardCount == (m_cbTurnCardCount - 1)) {
                    for (byte i = 0; i < m_cbTurnCardCount; i++) {
                        m_cbHandCardData[m_cbHandCardCount[label]++] = m_cbTurnCardData[i];
                    }
                    m_GameLogic.SortCardList(m_cbHandCardData, m_cbHandCardCount[label], DA_GameDefin.ST_ORDER);
                    Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.ResetAllYPos();
                    Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.SetCardData(m_cbHandCardData, m_cbHandCardCount[label]);
                    Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.DrawCardControl();
                    Singleton<DA_SceneUIMgr>.Instance.PlayTakeCardAnim(label, m_wTurnWiner);
                    Singleton<DA_SceneSoundPlay>.Instance.PlaySingleSound(DA_SoundType.Sound_Qi, label);
                    //发送消息
                    CMD_C_TakeCard _cmd = new CMD_C_TakeCard();
                    _cmd.cbCardCount = cbCardCount;
                    DA_SceneRuntime.Instance.CopyMemory(_cmd.cbCardData, cbCardData, cbCardCount);
                    _cmd.Init(DA_GameDefin.MDM_GF_GAME, DA_GameDefin.SUB_C_TAKE_CARD);
                    return;
                }
            }
        }

        //出牌
        if (mmm >= 5) {
            Singleton<DA_SceneUIMgr>.Instance.PlayOutCardAnim(mmm, label);
        }
        // When both the turn and this play are of type 7 or higher, the turn's winner plays a hit
        // animation.
        if(m_cbTurnCardType >= 7 && mmm >= 7) {
            Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(m_wTurnWiner, AnimationType.BeHit);
        }
        //发送消息
        CMD_C_OutCard_DA _cmdOut = new CMD_C_OutCard_DA();
        _cmdOut.cbCardCount = cbCardCount;
        DA_SceneRuntime.Instance.CopyMemory(_cmdOut.cbCardData, cbCardData, cbCardCount);
        _cmdOut.Init(DA_GameDefin.MDM_GF_GAME, DA_GameDefin.SUB_C_OUT_CARD);
        // Clearing the current user after the play command is built stops a second play or pass
        // until new turn data arrives.
        m_wCurrentUser = DA_GameDefin.INVALID_CHAIR;
        Debug.Log("发送打牌消息");
    }

    /// <summary>
    /// 点击出牌提示消息
    /// </summary>
    public void OnMessageOutPrompt() {
        int label = DA_SceneRuntime.GetMeChairID();
        tagOutCardResult_DA sResult = new tagOutCardResult_DA(); //出牌变量

        bool bSuccess = false;
        //添加提示
        if (m_PromptList.Count == 0) {
            bSuccess = m_GameLogic.SearchTakeCard(m_cbHandCardData, m_cbHandCardCount[label], m_cbTurnCardData, m_cbTurnCardCount, ref sResult);
            if (bSuccess) {
                DA_PromptCard pItem = new DA_PromptCard();
                pItem.m_CardPromptCount = sResult.cbCardCount;
                pItem.m_CardPromptData = new byte[26];
                DA_SceneRuntime.Instance.CopyMemory(pItem.m_CardPromptData, sResult.cbResultCard, sResult.cbCardCount);
                m_PromptList.Add(pItem);
            }

            bSuccess = m_GameLogic.SearchOutCard(m_cbHandCardData, m_cbHandCardCount[label], m_cbTurnCardData, m_cbTurnCardCount, ref sResult, false);
            if (bSuccess) {
                DA_PromptCard pItem = new DA_PromptCard();
                pItem.m_CardPromptCount = sResult.cbCardCount;
                pItem.m_CardPromptData = new byte[26];
                DA_SceneRuntime.Instance.CopyMemory(pItem.m_CardPromptData, sResult.cbResultCard, sResult.cbCardCount);
                m_PromptList.Add(pItem);

                // Each search beats the previous result, so the list climbs from the smallest
                // answer upward. The loop ends as soon as SearchOutCard finds nothing stronger.
                do {
                    byte[] cbChangeCardData = new byte[26];
                    byte cbChangeCardCount = sResult.cbCardCount;
                    DA_SceneRuntime.Instance.CopyMemory(cbChangeCardData, sResult.cbResultCard, sResult.cbCardCount);
                    bSuccess = m_GameLogic.SearchOutCard(m_cbHandCardData, m_cbHandCardCount[label], cbChangeCardData, cbChangeCardCount, ref sResult, false);
                    if (bSuccess) {
                        DA_PromptCard Item = new DA_PromptCard();
                        Item.m_CardPromptCount = sResult.cbCardCount;
                        Item.m_CardPromptData = new byte[26];
                        DA_SceneRuntime.Instance.CopyMemory(Item.m_CardPromptData, sResult.cbResultCard, sResult.cbCardCount);
                        m_PromptList.Add(Item);
                    }
                } while (bSuccess);
            }
        }

        //设置扑克
        if (m_PromptList.Count > 0) {
            // Clicks step through the list and wrap, so with 3 candidates successive clicks show
            // 0, 1, 2, 0.
            if (m_cbCurPromptIdx >= m_PromptList.Count)
                m_cbCurPromptIdx = 0;
            Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.ResetAllYPos();
            Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.SetShootCard(m_PromptList[m_cbCurPromptIdx].m_CardPromptData, m_PromptList[m_cbCurPromptIdx].m_CardPromptCount);
            bool showPlayCard = false;
            // The play button is enabled only if the raised prompt passes as a play or a take.
            if (VerdictOutCard() || VerdictTakeCard())
                showPlayCard = true;
            Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveSingleCardOut(showPlayCard);

            m_cbCurPromptIdx++;
        }
        else {
            //表示没有能压过别人的牌了
            KillGameTimer(DA_GameDefin.IDI_PASS_OUT_CARD, label);
            OnMessagePassCard();
            Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.ResetAllYPos();
        }
    }

    /// <summary>
    /// 点击消息放弃
    /// </summary>
    public void OnMessagePassCard() {
        // Only the current local player can pass. The frame, countdowns and tip are cleared before
        // the head-only pass message goes out.
        if (m_wCurrentUser != DA_SceneRuntime.GetMeChairID()) 
            return;
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(false, true, true);
        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[0] != null) {
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[0].ShutDownTimeCount();
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[0].OnEventPassCard();
        }
        KillGameTimer(DA_GameDefin.IDI_OUT_CARD, DA_SceneRuntime.GetMeChairID());
        KillGameTimer(DA_GameDefin.IDI_PASS_OUT_CARD, DA_SceneRuntime.GetMeChairID());
        Singleton<DA_SceneUIMgr>.Instance.SetDaBuGuoTip(false);

        Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.ResetAllYPos();

        RoomResolveData.Instance.OnlySendHead(DA_GameDefin.MDM_GF_GAME, DA_GameDefin.SUB_C_PASS_CARD);

        Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_Pass);
        Singleton<DA_SceneSoundPlay>.Instance.PlaySingleSound(DA_SoundType.Sound_PassCard, DA_SceneRuntime.GetMeChairID());

        //玩家动画
        Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(DA_SceneRuntime.GetMeChairID(), AnimationType.NotSend);
        Debug.Log("发送放弃消息");
        m_wCurrentUser = DA_GameDefin.INVALID_CHAIR;
    }

    /// <summary>
    /// 左手牌打出去消息
    /// </summary>
    public void OnMessageLeftHitCard() {
        // Recomputes the button states after a click. showPass holds whether a play or a take is
        // valid and is passed as the play button's state; the pass button follows VerdictPassCard.
        if (m_wCurrentUser == DA_GameDefin.INVALID_CHAIR) {
            return;
        }
        bool showTakeCard = VerdictTakeCard();
        bool showPlayCard = VerdictOutCard();
        bool showPass = false;
        if (showTakeCard || showPlayCard) {
            showPass = true;
        }
        Debug.Log(string.Format("出牌按纽状态： {0}", showPass));
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(true, showPass, VerdictPassCard());
    }
    /// <summary>
    /// 选择亮红桃A
    /// </summary>
    public bool OnMessageShowHeartsA() {
        // Each show-A handler sends MakeCardData(0, n): hearts use 2, spades 3, clubs 1 and
        // diamonds 0. Setting m_bSelectShowA stops the dealing ticks from offering these buttons
        // again.
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.EnableWindow(DA_BUTTON_TYPE.BT_Hert, false);
        m_bSelectShowA = true;
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveShowCardFrame(false, false, false, false, false);

        CDM_C_LiangCard _cmd = new CDM_C_LiangCard();
        _cmd.cbCardValue = m_GameLogic.MakeCardData(0, 2);
        _cmd.Init(DA_GameDefin.MDM_GF_GAME, DA_GameDefin.SUB_C_LIANG_CARD);
        Debug.Log("亮红桃A");
        return true;
    }
    /// <summary>
    /// 选择亮黑桃A
    /// </summary>
    public bool OnMessageShowSpadeA() {
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.EnableWindow(DA_BUTTON_TYPE.BT_Spade, false);
        m_bSelectShowA = true;
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveShowCardFrame(false, false, false, false, false);
        CDM_C_LiangCard _cmd = new CDM_C_LiangCard();
        _cmd.cbCardValue = m_GameLogic.MakeCardData(0, 3);
        _cmd.Init(DA_GameDefin.MDM_GF_GAME, DA_GameDefin.SUB_C_LIANG_CARD);
        Debug.Log("亮黑桃A");
        return true;
    }
    /// <summary>
    /// 选择亮草花A
    /// </summary>
    public bool OnMessageShowClubsA() {
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.EnableWindow(DA_BUTTON_TYPE.BT_Clubs, false);
        m_bSelectShowA = true;
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveShowCardFrame(false, false, false, false, false);
        CDM_C_LiangCard _cmd = new CDM_C_LiangCard();
        _cmd.cbCardValue = m_GameLogic.MakeCardData(0, 1);
        _cmd.Init(DA_GameDefin.MDM_GF_GAME, DA_GameDefin.SUB_C_LIANG_CARD);
        Debug.Log("亮草花A");
        return true;
    }
    /// <summary>
    /// 选择亮方块A
    /// </summary>
    public bool OnMessageDiamondA() {
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.EnableWindow(DA_BUTTON_TYPE.BT_Diamond, false);
        m_bSelectShowA = true;
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveShowCardFrame(false, false, false, false, false);
        CDM_C_LiangCard _cmd = new CDM_C_LiangCard();
        _cmd.cbCardValue = m_GameLogic.MakeCardData(0, 0);
        _cmd.Init(DA_GameDefin.MDM_GF_GAME, DA_GameDefin.SUB_C_LIANG_CARD);
        Debug.Log("亮方块A");
        return true;
    }

    /// <summary>
    /// 点击反
    /// </summary>
    public void OnMessageFan() {
        Debug.Log("收到点击反消息");
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveFanDaAFrame(false);
        int label = Player.Instance.nSeatID;
        tagDistributing_DA Distributing = new tagDistributing_DA();
        m_GameLogic.AnalysebDistributing(m_cbHandCardData, m_cbHandCardCount[label], ref Distributing);
        // Shifting the color right by 4 gives the same 0 to 3 index used by MakeCardData. The
        // first other suit with a count of 2 in distribution row 0 is chosen. For example, if the
        // old color is 2 and suit 0 counts 0 while suit 1 counts 2, MakeCardData(0, 1) is sent.
        // With no match 0 is sent.
        byte cbOldColor = (byte)(m_GameLogic.GetCardColor(m_cbDaACard) >> 4);
        byte cbNewCard = 0;
        Debug.Log(string.Format("原来老的花色：{0}", cbOldColor));
        for (byte i = 0; i < 4; i++) {
            if (i == cbOldColor) {
                continue;
            }
            if (Distributing.cbDistributing[0].Distributing[i] == 2) {
                cbNewCard = m_GameLogic.MakeCardData(0, i);
                break;
            }
        }
        m_bSelectShowA = true;
        CMD_C_FanCard _cmd = new CMD_C_FanCard();
        _cmd.cbCardValue = cbNewCard;
        _cmd.Init(DA_GameDefin.MDM_GF_GAME, DA_GameDefin.SUB_C_FAN_CARD);

        Debug.Log("发送点击反消息 : " + cbNewCard);
    }

    /// <summary>
    /// 不反消息
    /// </summary>
    public void OnMessagePassFan() {
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveFanDaAFrame(false);
        RoomResolveData.Instance.OnlySendHead(DA_GameDefin.MDM_GF_GAME, DA_GameDefin.SUB_C_PASS_FAN_CARD);
    }
    /// <summary>
    /// 点击反显示刺
    /// </summary>
    public bool OnMessageShowCiA() {
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveShowCiAFrame(false);
        // Records the local seat as the second of the two chairs in m_wDaAWeiZi, then sends
        // m_cbDaACard with the show-card sub-command.
        m_wDaAWeiZi[1] = (short)Player.Instance.nSeatID;
        //网络发送
        CDM_C_LiangCard _cmd = new CDM_C_LiangCard();
        _cmd.cbCardValue = m_cbDaACard;
        _cmd.Init(DA_GameDefin.MDM_GF_GAME, DA_GameDefin.SUB_C_SHOW_CARD);
        return true;
    }
    /// <summary>
    /// 不点反显示刺
    /// </summary>
    /// <returns></returns>
    public void OnMessagePassShowCiA() {
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveShowCiAFrame(false);
        RoomResolveData.Instance.OnlySendHead(DA_GameDefin.MDM_GF_GAME, DA_GameDefin.SUB_C_PASS_SHOW_CARD);
    }

    /// <summary>
    /// 返回游戏大厅
    /// </summary>
    public void OnMessageBackHall() {
        // Leaving for the hall is only allowed while the table is free. Otherwise a dialog
        // refuses.
        if (Singleton<DA_SceneDataMgr>.Instance.GameStatus == DA_GameDefin.GAME_STATUS_FREE) {
            ExitGame();
        }
        else
            Global.Instance.Dialog.ShowOne("游戏中不能退出！！！");
    }

    /// <summary>
    /// 其他设置
    /// </summary>
    public void OnMessageRule() {
        Global.Instance.Dialog.Show(DialogType.GameRule, 7);
    }
    /// <summary>
    /// 托管状态
    /// </summary>
    public void OnMessageTrust() {
        int label = DA_SceneRuntime.GetMeChairID();
        // With an empty hand, trust is not toggled and the indicator is forced off.
        if (m_cbHandCardCount[label] == 0) {
            Singleton<DA_SceneUIMgr>.Instance.SetUserAutoStatus(false);
            return;
        }
        m_bStustee = !m_bStustee;
        // Toggling in either direction cancels the local pass countdown.
        KillGameTimer(DA_GameDefin.IDI_PASS_OUT_CARD, label);
        Singleton<DA_SceneUIMgr>.Instance.SetUserAutoStatus(m_bStustee);
        if (!m_bStustee) {
            // Turning trust off cancels the trust timer and, on the local turn, rebuilds the
            // buttons. If a play exists, the out-card countdown restarts. If not, IsCanOutCard has
            // already started the pass countdown.
            KillGameTimer(DA_GameDefin.IDI_STUSTEE_CARD, label);
            if (m_wCurrentUser == label) {
                bool showPlayCard = false;
                bool showPass = VerdictPassCard();
                if (VerdictOutCard() || VerdictTakeCard()) {
                    showPlayCard = true;
                }
                Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(true, showPlayCard, showPass);
                if (Singleton<DA_SceneDataMgr>.Instance.IsCanOutCard()) {
                    Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[0].ShowTimeCount(DA_GameDefin.TIME_OUT_CARD);
                    Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(DA_GameDefin.IDI_OUT_CARD, DA_GameDefin.TIME_OUT_CARD, label);
                }
            }
        }
        else {
            // Turning trust on during the local turn plays at once.
            if (m_wCurrentUser == label) {
                //系统出牌
                AutomatismOutCard();
                Debug.Log("托管回来自动出牌");
            }
        }
        // The new trust state is reported as 1 or 0 every time it toggles.
        CMD_C_Automatism_DA _cmd = new CMD_C_Automatism_DA();
        _cmd.bAutomatism = (byte)(m_bStustee ? 1 : 0);
        _cmd.Init(DA_GameDefin.MDM_GF_GAME, DA_GameDefin.SUB_C_AUTOMATISM);
    }
    /// <summary>
    /// 系统设置
    /// </summary>
    public void OnMessageSetting() {
        Global.Instance.Dialog.Show(DialogType.GameSet, 1);
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    void ExitGame() {
        RoomResolveData.Instance.Send_LeaveDesk();
        Global.Instance.SceneManager.ToHallScene();
        m_TimeList.Clear();
        // Beyond leaving the desk and clearing timers, this also drops the runtime instance.
        DA_SceneRuntime.Instance = null;
    }

    /// <summary>
    /// 强制退出游戏
    /// </summary>
    void ForcedExitGame() {
        // Sends an exit-game message instead of a leave, and clears timers, but leaves the runtime
        // instance set.
        RoomResolveData.Instance.Send_ExitGame();
        Global.Instance.SceneManager.ToHallScene();
        m_TimeList.Clear();
    }

    public bool VerdictUserID(int wChairID) {
        // Reports whether a chair is on the same side as the local player, by membership in
        // m_wDaAWeiZi. With slots {1, 3} and the local chair 1, chair 3 gives true and chair 2
        // false. With the local chair 0, chair 2 gives true and chair 3 false.
        int selfID = DA_SceneRuntime.GetMeChairID();
        if (selfID == m_wDaAWeiZi[0] || selfID == m_wDaAWeiZi[1]) {
            if (wChairID == m_wDaAWeiZi[0] || wChairID == m_wDaAWeiZi[1]) {
                return true;
            }
            return false;
        }
        else {
            if (wChairID == m_wDaAWeiZi[0] || wChairID == m_wDaAWeiZi[1]) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 清除其余玩家信息
    /// </summary>
    public void ClearOtherPlayer() {
        // Keeps the entry holding the local user ID at whatever chair it sits and clears every
        // other seat.
        for (byte i = 0; i < PlayerList.Length; i++) {
            if (PlayerList[i] != null && PlayerList[i].dwUserID == Player.Instance.dwUserID) {
                continue;
            }
            PlayerList[i] = null;
        }
    }

    /// <summary>
    /// 清空提示数据
    /// </summary>
    public void ClearPromptList() {
        m_PromptList.Clear();
        m_cbCurPromptIdx = 0;
    }

    public void ShutDown() {
        // Drops all timers and seat entries without touching the UI.
        m_TimeList.Clear();
        for (byte i = 0; i < PlayerList.Length; i++) {
            PlayerList[i] = null;
        }
    }

    /// <summary>
    /// The array and list properties hand out and replace the live objects. Assigning a new array
    /// means later ResetData and dealing writes go into the new one.
    /// </summary>
    public Player_Data[] PlayerList {
        get { return m_PlayerList; }
        set { m_PlayerList = value; }
    }

    public int wMeChairID {
        get { return m_wMeChairID; }
        set { m_wMeChairID = value; }
    }

    public short wCurrentUser {
        get { return m_wCurrentUser; }
        set { m_wCurrentUser = value; }
    }

    public bool[] bAutoStatus {
        get { return m_bAutoStatus; }
        set { m_bAutoStatus = value; }
    }

    public byte[] cbHandCardCount {
        get { return m_cbHandCardCount; }
        set { m_cbHandCardCount = value; }
    }

    public byte[] cbHandCardData {
        get { return m_cbHandCardData; }
        set { m_cbHandCardData = value; }
    }

    public byte cbDaACard {
        get { return m_cbDaACard; }
        set { m_cbDaACard = value; }
    }

    public short[] wDaAWeiZi {
        get { return m_wDaAWeiZi; }
        set { m_wDaAWeiZi = value; }
    }

    public byte cbTurnCardType {
        get { return m_cbTurnCardType; }
        set { m_cbTurnCardType = value; }
    }

    public byte[] cbTurnCardData {
        get { return m_cbTurnCardData; }
        set { m_cbTurnCardData = value; }
    }

    public byte cbTurnCardCount {
        get { return m_cbTurnCardCount; }
        set { m_cbTurnCardCount = value; }
    }

    public short wTurnWiner {
        get { return m_wTurnWiner; }
        set { m_wTurnWiner = value; }
    }

    public bool bStustee {
        get { return m_bStustee; }
        set {
            m_bStustee = value;
        }
    }

    public short wWinCount {
        get { return m_wWinCount; }
        set { m_wWinCount = value; }
    }

    public short[] wWinOrder {
        get { return m_wWinOrder; }
        set { m_wWinOrder = value; }
    }

    public byte wTimeOutCount {
        get { return m_wTimeOutCount; }
        set { m_wTimeOutCount = value; }
    }

    public byte[] cbRemnantCardCount {
        get { return m_cbRemnantCardCount; }
        set { m_cbRemnantCardCount = value; }
    }

    public byte[] cbDispatchCardCount {
        get { return m_cbDispatchCardCount; }
        set { m_cbDispatchCardCount = value; }
    }

    public byte[] cbDispatchCardData {
        get { return m_cbDispatchCardData; }
        set { m_cbDispatchCardData = value; }
    }

    public byte GameStatus {
        get { return m_GameStatus; }
        set { m_GameStatus = value; }
    }

    public DA_GameLogic GameLogic {
        get { return m_GameLogic; }
        set { m_GameLogic = value; }
    }

    public bool bSelectShowA {
        get { return m_bSelectShowA; }
        set { m_bSelectShowA = value; }
    }

    public int lCellScore {
        get { return m_lCellScore; }
        set { m_lCellScore = value; }
    }

    public int nDuBase {
        get { return m_nDuBase; }
        set { m_nDuBase = value; }
    }

    public List<DA_tagScoreInfo> ClearingList {
        get { return m_ClearingList; }
        set { m_ClearingList = value; }
    }

    public int cbWinType {
        get { return m_cbWinType; }
        set { m_cbWinType = value; }
    }

    public bool bMingDa {
        get { return m_bMingDa; }
        set { m_bMingDa = value; }
    }

    public bool bDuDa {
        get { return m_bDuDa; }
        set { m_bDuDa = value; }
    }
    public CMD_S_TakeCard_DA takeCardData {
        get { return _takeCard; }
        set { _takeCard = value; }
    }
}
