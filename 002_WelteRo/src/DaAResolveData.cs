/*
 * Turns the server's messages for a five-seat card game into updates of two shared singletons:
 * DA_SceneDataMgr, which holds the game state in arrays indexed by server seat, and DA_SceneUIMgr,
 * whose PlayerUIList slots are indexed by DA_SceneRuntime.SwitchChairID. OnGameSceneMessage
 * rebuilds a whole table from a status snapshot. OnGameMessage routes each in-game message by
 * number to a private OnSub handler, which first parses a CMD_S struct from the buffer. GameStatus
 * moves through 100, 102, 103, 105 and 106 during dealing, showing and play, and returns to 0 at
 * game end. A timer started in one phase is killed by the handler of the next phase.
 */
using UnityEngine;
using Assets.Scripts.Common.NetWork;
using DRAVOLIN.DaA;

/// <summary>
/// 打A游戏解析数据类
/// </summary>
//客户端核心
public class DaAResolveData : Singleton<DaAResolveData>, Assets.Scripts.Common.NetWork.ClientKernel
{
    #region 核心端接口

    //返回游戏模块名称
    public string OnReturnModulName()
    {
        // The module name, relative path and scene name all return the same literal.
        return "DaDaA";
    }

    //返回游戏模块路径
    public string OnReturnRelativeFilePath()
    {
        return "DaDaA";
    }

    //返回游戏名称
    public string OnReturnSceneName()
    {
        return "DaDaA";
    }

    //框架消息
    public bool OnGameSceneMessage(byte cbGameStatus, ByteBuffer buf, byte[] buffer)
    {

        // cbGameStatus selects the snapshot layout. 0 only resets, 100 parses a
        // CMD_S_StatusCall_DA for the deal and show phases, and 101 parses a CMD_S_StatusPlay_DA
        // for play in progress. Any other value does nothing, and the method returns true in every
        // case.
        switch (cbGameStatus)
        {
            case 0:
                {
                    // Clears data and UI and leaves GameStatus at 0, the same value OnSubGameEnd
                    // sets when a hand ends.
                    Singleton<DA_SceneDataMgr>.Instance.ResetData();
                    Singleton<DA_SceneUIMgr>.Instance.RestGameFrame();
                    Singleton<DA_SceneDataMgr>.Instance.GameStatus = 0;
                    break;
                }
            case 100:	//叫庄状态
                {
                    // The struct is parsed from buf before any reset, and its fields feed the rest
                    // of this case.
                    CMD_S_StatusCall_DA pStatusCall = new CMD_S_StatusCall_DA(buf);
                    Singleton<DA_SceneDataMgr>.Instance.ResetData();
                    Singleton<DA_SceneUIMgr>.Instance.RestGameFrame();
                    Singleton<DA_SceneDataMgr>.Instance.ResetData();
                    Singleton<DA_SceneUIMgr>.Instance.SceneRecoderAppUI.ResetRecordCardAppData();
                    // StartUI is hidden only when GameMainUI exists, so a snapshot that arrives
                    // before the main UI is built leaves the start window as it is.
                    if (Singleton<DA_SceneUIMgr>.Instance.GameMainUI != null)
                    {
                        Singleton<DA_SceneUIMgr>.Instance.StartUI.OnShowWindow(false);
                    }

                    // The local seat is stored before anything below indexes cbHandCardCount by
                    // myChairID.
                    int myChairID = DA_SceneRuntime.GetMeChairID();
                    Singleton<DA_SceneDataMgr>.Instance.wMeChairID = myChairID;
                    // GameStatus takes the snapshot's own value, and the replayed sub-status
                    // handlers below set that same number again.
                    Singleton<DA_SceneDataMgr>.Instance.GameStatus = pStatusCall.cbGameStatus;
                    Singleton<DA_SceneDataMgr>.Instance.lCellScore = pStatusCall.lCellScore;

                    //比赛特殊处理
                    if (Player.Instance.m_SceneType == (int)SceneType.SceneMatch && NetworkManager.rc_Num == 0)
                    {
                        // In a match scene with rc_Num at 0, the snapshot is handled as a fresh
                        // deal. OnMatchSubStart fills the hand from the struct, and the early
                        // return skips restoring the show positions, the big A card and the
                        // sub-status below.
                        Debug.Log("比赛");
                        OnMatchSubStart(pStatusCall);
                        return true;
                    }


                    //赋值
                    Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0] = pStatusCall.wDaAPos[0];
                    Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[1] = pStatusCall.wDaAPos[1];

                    //大A牌值
                    if (pStatusCall.cbDaACard != 0)
                    {
                        // A nonzero card is written both to the data field and to
                        // GameLogic.SetMainDaAValue, as every show handler does.
                        Singleton<DA_SceneDataMgr>.Instance.cbDaACard = pStatusCall.cbDaACard;
                        Singleton<DA_SceneDataMgr>.Instance.GameLogic.SetMainDaAValue(pStatusCall.cbDaACard);
                    }
                    else
                    {
                        // A card of 0 from the server is stored as 255. OnSubShowACard tests for
                        // 255 to tell a first show from a second one, so after this restore the
                        // next show message takes its first-show branch.
                        Singleton<DA_SceneDataMgr>.Instance.cbDaACard = 255;
                        Singleton<DA_SceneDataMgr>.Instance.GameLogic.SetMainDaAValue(255);
                    }


                    //玩家数据 
                    for (int i = 0; i < 5; i++)
                    {
                        // Server seat i indexes the data arrays, and the converted chairID indexes
                        // PlayerUIList. Missing UI slots are skipped.
                        Singleton<DA_SceneDataMgr>.Instance.bAutoStatus[i] = pStatusCall.bAutoStatus[i];
                        Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[i] = pStatusCall.cbHandCardCount[i];
                        int chairID = DA_SceneRuntime.SwitchChairID(i);
                        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chairID] != null)
                        {
                            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chairID].OnEventAuto(pStatusCall.bAutoStatus[i]);
                            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chairID].SetHandCardCount(pStatusCall.cbHandCardCount[i], false);
                        }


                    }

                    // All 26 hand slots are copied, but only the first cbHandCardCount[myChairID]
                    // of them are sorted and handed to the card UI.
                    for (byte i = 0; i < 26; i++)
                    {
                        Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i] = pStatusCall.cbHandCardData[i];
                    }
                    // The hand is sorted before SetCardData, so the card UI receives it in sorted
                    // order.
                    Singleton<DA_SceneDataMgr>.Instance.GameLogic.SortCardList(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData, Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[myChairID], 0);
                    Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.SetCardData(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData, Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[myChairID]);




                    // The sub-status replays the handler of its phase: 105 runs OnSubWaitShowCiA,
                    // 102 runs OnSubWaitShowA, and 103 runs OnSubWaitFanA, while 100 only shows
                    // the wait marker. None of these handlers reads its buffer argument, so the
                    // snapshot is not parsed again. They do read cbHandCardData and cbDaACard,
                    // which is why the hand and the card are restored above first.
                    if (pStatusCall.cbGameStatus == 105)
                    {
                        OnSubWaitShowCiA(buf);

                        Singleton<DA_SceneDataMgr>.Instance.bMingDa = pStatusCall.m_bMingDa;

                        // Equal positions mean one seat holds both shows. That sets bDuDa with
                        // nDuBase 16. Unequal positions clear bDuDa and leave nDuBase as it was.
                        if (pStatusCall.wDaAPos[0] == pStatusCall.wDaAPos[1])
                        {
                            Singleton<DA_SceneDataMgr>.Instance.bDuDa = true;
                            Singleton<DA_SceneDataMgr>.Instance.nDuBase = 16;
                        }
                        else
                        {
                            Singleton<DA_SceneDataMgr>.Instance.bDuDa = false;
                        }
                    }
                    else if (pStatusCall.cbGameStatus == 102)
                    {
                        OnSubWaitShowA(buf);
                    }
                    else if (pStatusCall.cbGameStatus == 103)
                    {
                        OnSubWaitFanA(buf);
                    }
                    else if (pStatusCall.cbGameStatus == 100)
                    {
                        Singleton<DA_SceneUIMgr>.Instance.SetWaitShowA(true);
                    }

                    break;
                }
            case 101:	//游戏状态
                {
                    //解析数据
                    CMD_S_StatusPlay_DA pStatusPlay = new CMD_S_StatusPlay_DA(buf);
                    // Case 101 restores play after a reconnect. Here the seat is stored before
                    // ResetData, whereas case 100 stores it after.
                    Debug.Log("用户断线重连");
                    int MechairID = DA_SceneRuntime.GetMeChairID();
                    Singleton<DA_SceneDataMgr>.Instance.wMeChairID = MechairID;
                    Singleton<DA_SceneDataMgr>.Instance.ResetData();
                    Singleton<DA_SceneUIMgr>.Instance.RestGameFrame();
                    if (Singleton<DA_SceneUIMgr>.Instance.GameMainUI != null)
                    {
                        Singleton<DA_SceneUIMgr>.Instance.StartUI.OnShowWindow(false);
                    }
                    Singleton<DA_SceneUIMgr>.Instance.SceneRecoderAppUI.SetOffLineState(true);


                    // GameStatus is forced to 106, the play value OnSubBeginOutCard also sets,
                    // whatever status the snapshot carries.
                    Singleton<DA_SceneDataMgr>.Instance.GameStatus = 106;
                    Singleton<DA_SceneDataMgr>.Instance.wCurrentUser = pStatusPlay.wCurrentUser;
                    Singleton<DA_SceneDataMgr>.Instance.lCellScore = pStatusPlay.lCellScore;
                    Singleton<DA_SceneDataMgr>.Instance.cbDaACard = pStatusPlay.cbDaACard;
                    //大A的位置
                    Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0] = pStatusPlay.wDaAPos[0];
                    Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[1] = pStatusPlay.wDaAPos[1];
                    Singleton<DA_SceneDataMgr>.Instance.GameLogic.SetMainDaAValue(pStatusPlay.cbDaACard);

                    // Positions equal to -1 are skipped. The value from GetCardColor is shifted
                    // right four bits before the byte cast, so a color value of 0x30 is passed on
                    // as 3.
                    if (Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0] != -1)
                    {
                        Singleton<DA_SceneUIMgr>.Instance.SetDaAColor((byte)(Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardColor(pStatusPlay.cbDaACard) >> 4), Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0]);
                    }
                    if (Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[1] != -1)
                    {
                        Singleton<DA_SceneUIMgr>.Instance.SetDaAColor((byte)(Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardColor(pStatusPlay.cbDaACard) >> 4), Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[1]);
                    }

                    //玩家数据 
                    for (byte i = 0; i < 5; i++)
                    {
                        Singleton<DA_SceneDataMgr>.Instance.bAutoStatus[i] = pStatusPlay.bAutoStatus[i];
                        Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[i] = pStatusPlay.cbHandCardCount[i];
                        // wWinOrder lists finished seats in finishing order. Only the first
                        // wWinCount entries are used when the win order is shown at the end of
                        // this case.
                        Singleton<DA_SceneDataMgr>.Instance.wWinOrder[i] = pStatusPlay.wWinOrder[i];
                    }
                    Singleton<DA_SceneDataMgr>.Instance.wWinCount = pStatusPlay.wWinCount;


                    //明打暗打处理
                    Debug.Log("<color=red>-------------------------------------------</color>");
                    Singleton<DA_SceneDataMgr>.Instance.bMingDa = pStatusPlay.bMingDa;

                    // In open play, equal positions give nDuBase 16. In hidden play, both
                    // positions must differ from -1 and be equal, which gives nDuBase 8. For
                    // example, positions 2 and 2 with bMingDa false give bDuDa true and base 8,
                    // while positions 2 and -1 give bDuDa false.
                    if (Singleton<DA_SceneDataMgr>.Instance.bMingDa)
                    {


                        if (pStatusPlay.wDaAPos[0] == pStatusPlay.wDaAPos[1])
                        {
                            Singleton<DA_SceneDataMgr>.Instance.bDuDa = true;
                            Singleton<DA_SceneDataMgr>.Instance.nDuBase = 16;
                        }
                        else
                        {
                            Singleton<DA_SceneDataMgr>.Instance.bDuDa = false;
                        }
                    }
                    else
                    {
                        if (pStatusPlay.wDaAPos[0] != -1 && pStatusPlay.wDaAPos[1] != -1)
                        {
                            if (pStatusPlay.wDaAPos[0] == pStatusPlay.wDaAPos[1])
                            {
                                Singleton<DA_SceneDataMgr>.Instance.bDuDa = true;
                                Singleton<DA_SceneDataMgr>.Instance.nDuBase = 8;
                            }
                            else
                            {
                                Singleton<DA_SceneDataMgr>.Instance.bDuDa = false;
                            }
                        }
                        else
                        {
                            Singleton<DA_SceneDataMgr>.Instance.bDuDa = false;
                        }
                    }

                    // The ante view is refreshed only after bMingDa, bDuDa and nDuBase have been
                    // restored.
                    Singleton<DA_SceneUIMgr>.Instance.SceneAnteUI.UpdateGameView();
                    //信息数据 
                    Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount = pStatusPlay.cbTurnCardCount;
                    Singleton<DA_SceneDataMgr>.Instance.cbTurnCardType = pStatusPlay.cbTurnCardType;
                    Singleton<DA_SceneDataMgr>.Instance.wTurnWiner = pStatusPlay.wTurnWiner;
                    Debug.Log("上次出牌玩家：" + Singleton<DA_SceneDataMgr>.Instance.wTurnWiner);
                    // Turn cards and hand cards are copied in one 26-slot loop.
                    for (byte i = 0; i < 26; i++)
                    {
                        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardData[i] = pStatusPlay.cbTurnCardData[i];
                        Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i] = pStatusPlay.cbHandCardData[i];
                    }

                    // The last player's cards are drawn again on their UI slot. Their hand count
                    // is set only when wTurnWiner is not -1 and is below 5, because it indexes
                    // cbHandCardCount.
                    int chair = DA_SceneRuntime.SwitchChairID(pStatusPlay.wTurnWiner);
                    if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair] != null)
                    {
                        Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair].OnEventOutCard(Singleton<DA_SceneDataMgr>.Instance.cbTurnCardData, Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount);
                        if (pStatusPlay.wTurnWiner != -1 && pStatusPlay.wTurnWiner < 5)
                        {
                            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair].SetHandCardCount(Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[pStatusPlay.wTurnWiner], false);
                        }
                    }
                    Singleton<DA_SceneDataMgr>.Instance.GameLogic.SortCardList(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData, Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[MechairID], 0);
                    Debug.Log("自己的手牌数：" + Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[MechairID]);
                    Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.SetCardData(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData, Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[MechairID]);

                    //发牌
                    if (Singleton<DA_SceneUIMgr>.Instance.GameMainUI != null)
                    {
                        // DrawCardControl is called only when the card UI holds a different number
                        // of cards than the restored count.
                        if (Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.HandCardList.Count != Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[MechairID])
                        {
                            Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.DrawCardControl();
                        }
                        Debug.Log("断线重连发牌");
                    }


                    int chair2 = DA_SceneRuntime.SwitchChairID(pStatusPlay.wCurrentUser);
                    // When wCurrentUser is -1, no buttons or timers are set for anyone.
                    if (pStatusPlay.wCurrentUser != -1)
                    {
                        if (Singleton<DA_SceneDataMgr>.Instance.wCurrentUser == MechairID)
                        {
                            // In bStustee mode the local player gets the auto status and a
                            // 2-second timer 105 instead of the 20-second turn timer.
                            if (Singleton<DA_SceneDataMgr>.Instance.bStustee)
                            {
                                Singleton<DA_SceneUIMgr>.Instance.SetUserAutoStatus(true);
                                Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(105, 2, MechairID);
                            }
                            else
                            {
                                // bCanOutCard stays true when GameMainUI is missing. That fallback
                                // path shows only the out-card button and still starts the
                                // 20-second timer.
                                bool bCanOutCard = true;
                                if (Singleton<DA_SceneUIMgr>.Instance.GameMainUI != null)
                                {
                                    bool bTakeCard = false;
                                    // Take is offered when VerdictOutCard or VerdictTakeCard is
                                    // true, and pass when VerdictPassCard is true. OnSubOutCard
                                    // and OnSubPassCard use the same three checks.
                                    bool bPassCard = Singleton<DA_SceneDataMgr>.Instance.VerdictPassCard();
                                    if (Singleton<DA_SceneDataMgr>.Instance.VerdictOutCard() || Singleton<DA_SceneDataMgr>.Instance.VerdictTakeCard())
                                    {
                                        bTakeCard = true;
                                    }
                                    Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(true, bTakeCard, bPassCard);
                                    // When the hand cannot beat the cards on the table, the 20
                                    // second turn timer is not started here; the seats below are
                                    // still restored.
                                    bCanOutCard = Singleton<DA_SceneDataMgr>.Instance.IsCanOutCard();
                                }
                                else
                                {
                                    Singleton<DA_SceneUIMgr>.Instance.SetOutCardBtn(true);
                                }

                                if (bCanOutCard)
                                {
                                    Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(100, 20, MechairID);
                                    if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair2] != null)
                                    {
                                        Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair2].ShowTimeCount(20);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Another seat on turn gets timer 100 under its server seat and a
                            // 20-second countdown on its UI slot.
                            Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(100, 20, Singleton<DA_SceneDataMgr>.Instance.wCurrentUser);
                            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair2] != null)
                            {
                                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair2].ShowTimeCount(20);
                            }
                        }
                    }

                    //其他设置
                    for (byte i = 0; i < 5; i++)
                    {
                        // Every seat's hand count is drawn again from the snapshot. A win order is
                        // placed only for entries below wWinCount that are not 255, on the UI slot
                        // of the seat stored there. With wWinCount 2, only indices 0 and 1 are
                        // shown.
                        int chair3 = DA_SceneRuntime.SwitchChairID(i);
                        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair3] != null)
                        {
                            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair3].SetHandCardCount(pStatusPlay.cbHandCardCount[i], false);
                        }
                        if (pStatusPlay.wWinOrder[i] != 255 && pStatusPlay.wWinCount > i)
                        {
                            int TempchairID = DA_SceneRuntime.SwitchChairID(pStatusPlay.wWinOrder[i]);
                            Singleton<DA_SceneUIMgr>.Instance.SetUserWinOrder(TempchairID, i);
                        }
                    }

                    break;
                }
        }
        return true;
    }

    //游戏消息
    public bool OnGameMessage(int subID, ByteBuffer buf, byte[] buffer, int wDataSize, ref bool reset)
    {
        // Each case returns its handler's result, and every handler called here returns true. A
        // subID not listed returns true without reading buf.
        switch (subID)
        {
            case 110:	//用户托管
                {
                    return OnSubUserAutomatism(buf);
                }
            case 100:	//游戏开始
                {
                    return OnSubGameStart(buf);
                }
            case 108:	//等待亮A
                {
                    return OnSubWaitShowA(buf);
                }
            case 109:	//等待反A
                {
                    return OnSubWaitFanA(buf);
                }
            case 111:	//等待亮次A
                {
                    return OnSubWaitShowCiA(buf);
                }
            case 101:	//用户亮A
                {
                    return OnSubShowACard(buf);
                }
            case 102:	//用户反A
                {
                    return OnSubShowFanACard(buf);
                }
            case 103:	//发最后一张牌
                {
                    return OnSubSendLastCard(buf);
                }
            case 117:	//开始出牌
                {
                    return OnSubBeginOutCard(buf);
                }
            case 104:	//用户出牌
                {
                    return OnSubOutCard(buf);
                }
            case 105:	//用户放弃
                {
                    return OnSubPassCard(buf);
                }
            case 118:	//用户取牌
                {
                    return OnSubTakeCard(buf);
                }
            case 107:	//游戏结束
                {
                    return OnSubGameEnd(buf);
                }
            case 119:	//用户断线
                {
                    return OnSubUserOffLine(buf);
                }
            case 120:	//用户重连
                {
                    return OnSubUserReConnect(buf);
                }
        }
        return true;
    }

    //用户状态
    public void OnUserFreeStatus(CMD_GR_UserStatus userInfo)
    {
        // A seat that stands up is passed to the data manager by chair and user id.
        Singleton<DA_SceneDataMgr>.Instance.OnUserStandUp(userInfo.wChairID, userInfo.dwUserID);
    }

    //用户进入
    public void OnOrtherUserJoin(tagUserInfoHead userinfo)
    {
        // The joining user's header is handed to the data manager unchanged.
        Singleton<DA_SceneDataMgr>.Instance.OnUserSitDown(userinfo);
    }

    public void OnUserReady(int mChairID, int mUserID)
    {
        // Ready state goes straight to the data manager by chair and user id.
        Singleton<DA_SceneDataMgr>.Instance.OnUserReady(mChairID, mUserID);
    }

    //比赛排名
    public void OnMatchOrderData(tagOrderData orderData)
    {
        // Updates the first PlayerList entry whose dwUserID matches and stops there. The UI score
        // refresh runs even when no seat matched.
        Singleton<DA_SceneUIMgr>.Instance.SetMatchOrder(orderData);
        for (byte i = 0; i < 5; i++)
        {
            if (Singleton<DA_SceneDataMgr>.Instance.PlayerList[i] != null && Singleton<DA_SceneDataMgr>.Instance.PlayerList[i].dwUserID == orderData.dwUserID)
            {
                Singleton<DA_SceneDataMgr>.Instance.PlayerList[i].lScore = orderData.lScore;
                break;
            }
        }

        Singleton<DA_SceneUIMgr>.Instance.UpdateUserScore();
    }

    public GameMatch OnGetMatchPanel()
    {
        // Returns PanelMatch, or null when it has not been created.
        if (Singleton<DA_SceneUIMgr>.Instance.PanelMatch == null)
        {
            return null;
        }

        return Singleton<DA_SceneUIMgr>.Instance.PanelMatch;
    }

    //显示结算面板
    public void OnShowMatchReward()
    {
        // Passes straight through to the UI manager.
        Singleton<DA_SceneUIMgr>.Instance.ShowMatchReward();
    }

    public void UpdateUserScore(CMD_GR_UserScore UserScore)
    {
        // Same search as OnMatchOrderData, but the score is read from the nested UserScore record.
        for (byte i = 0; i < 5; i++)
        {
            if (Singleton<DA_SceneDataMgr>.Instance.PlayerList[i] != null && Singleton<DA_SceneDataMgr>.Instance.PlayerList[i].dwUserID == UserScore.dwUserID)
            {
                Singleton<DA_SceneDataMgr>.Instance.PlayerList[i].lScore = UserScore.UserScore.lScore;
                break;
            }
        }

        Singleton<DA_SceneUIMgr>.Instance.UpdateUserScore();
    }

    #endregion

    #region 处理消息

    bool OnSubGameStart(ByteBuffer buffer)
    {
        // ResetData runs before any field is written, so the values set after it are the ones left
        // in place. GameStatus 100 and the data manager's OnSubGameStart follow before the card
        // fields are filled.
        CMD_S_GameStart_DA GameStart = new CMD_S_GameStart_DA(buffer);
        Singleton<DA_SceneDataMgr>.Instance.ResetData();

        Singleton<DA_SceneUIMgr>.Instance.SceneRecoderAppUI.ResetRecordCardAppData();      //手记

        // The seat comes from Player.Instance.nSeatID here, while the scene restores use
        // DA_SceneRuntime.GetMeChairID.
        Singleton<DA_SceneDataMgr>.Instance.wMeChairID = Player.Instance.nSeatID;
        Singleton<DA_SceneDataMgr>.Instance.GameStatus = 100;
        Singleton<DA_SceneDataMgr>.Instance.OnSubGameStart();
        // The card-record button is hidden for the deal and show phases, and OnSubBeginOutCard
        // shows it again.
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.SetRecordCardBtn(false);

        Singleton<DA_SceneDataMgr>.Instance.lCellScore = GameStart.lCellScore;
        Singleton<DA_SceneDataMgr>.Instance.wTimeOutCount = 0;
        Singleton<DA_SceneDataMgr>.Instance.wCurrentUser = GameStart.wCurrentUser;

        //初始化数据
        Singleton<DA_SceneDataMgr>.Instance.cbDaACard = 255;
        Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0] = 255;
        Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[1] = 255;
        Singleton<DA_SceneDataMgr>.Instance.bSelectShowA = false;
        Singleton<DA_SceneDataMgr>.Instance.GameLogic.SetMainDaAValue(255);
        Singleton<DA_SceneUIMgr>.Instance.SceneAnteUI.UpdateGameAnteInfo(false, false);
        Singleton<DA_SceneDataMgr>.Instance.wWinCount = 0;
        for (byte i = 0; i < 5; i++)
        {
            Singleton<DA_SceneDataMgr>.Instance.wWinOrder[i] = 0;
        }
        int myChairID = Player.Instance.nSeatID;
        Singleton<DA_SceneUIMgr>.Instance.SetDaAColor(255, -1);
        Singleton<DA_SceneUIMgr>.Instance.SetUserShowA(-1, 255, false);
        Singleton<DA_SceneUIMgr>.Instance.SetUserWinOrder(-1, 0);
        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount = 0;
        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardType = 0;

        // Both 26-slot arrays are zeroed before the deal is copied in.
        for (byte i = 0; i < 26; i++)
        {
            Singleton<DA_SceneDataMgr>.Instance.cbTurnCardData[i] = 0;
            Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i] = 0;
        }
        for (byte i = 0; i < 5; i++)
        {
            Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[i] = GameStart.cbHandCardCount[i];
            Debug.Log(string.Format("初始牌数：{0} ---{1}", i, GameStart.cbHandCardCount[i]));
            int chairID = DA_SceneRuntime.SwitchChairID(i);

            // UI slots start at a count of 0, while the data counts already hold the dealt numbers
            // from the struct.
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chairID].SetHandCardCount(0, false);
        }

        for (byte i = 0; i < GameStart.cbHandCardCount[Player.Instance.nSeatID]; i++)
        {
            Debug.Log(string.Format("自己的牌{0}", GameStart.cbCardData[i]));
        }

        // The hand is copied into cbHandCardData, and the struct's own array goes to
        // DispatchUserCard. Sorting comes last and works on cbHandCardData by the local seat's
        // count.
        DA_SceneRuntime.Instance.CopyMemory(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData, GameStart.cbCardData, 26);
        Singleton<DA_SceneDataMgr>.Instance.DispatchUserCard(GameStart.cbCardData, GameStart.cbHandCardCount, GameStart.wHeader);
        //排序数据
        Singleton<DA_SceneDataMgr>.Instance.GameLogic.SortCardList(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData, Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[myChairID], 0);
        return true;


    }

    bool OnSubWaitShowA(ByteBuffer buffer)
    {
        // Enters status 102 and starts timer 102 for 5 seconds with seat -1. OnSubWaitFanA and
        // OnSubSendLastCard kill that timer.
        Singleton<DA_SceneDataMgr>.Instance.GameStatus = 102;
        Singleton<DA_SceneUIMgr>.Instance.SetWaitShowA(true);
        Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(102, 5, -1);
        return true;
    }

    bool OnSubWaitFanA(ByteBuffer buffer)
    {

        // Leaves the show-A wait: clears the shown A markers, hides the show frame and the wait
        // marker, and kills timer 102 before the fan-A wait is set up.
        Singleton<DA_SceneUIMgr>.Instance.SetUserShowA(-1, 255, false);
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveShowCardFrame(false, false, false, false, false);

        //隐藏等待与倒计时
        Singleton<DA_SceneUIMgr>.Instance.SetWaitShowA(false);
        Singleton<DA_SceneUIMgr>.Instance.SetWaitTimeCount(0, false);
        Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(102, -1);

        int myChairID = Player.Instance.nSeatID;
        bool m_bHaveDaA = false;
        int index = 0;
        // Scans the local hand for a card of value 1 that is not cbDaACard and is followed by an
        // equal card. The test only compares neighbours, so it finds a pair only when equal cards
        // are adjacent, as they are after the sort at deal time. For example, two equal value-1
        // cards at slots 4 and 5 stop the scan at slot 4 and the fan frame is offered.
        for (byte i = 0; i < Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[myChairID]; i++)
        {
            if (Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardValue(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i]) == 1)
            {
                if (Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i] == Singleton<DA_SceneDataMgr>.Instance.cbDaACard)
                {
                    continue;
                }

                if (Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i + 1] == Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i])
                {
                    m_bHaveDaA = true;
                    break;

                }
            }
        }

        if (m_bHaveDaA)
        {
            Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveFanDaAFrame(true);
        }

        // Status 103 and a 5-second timer 104 follow, while the visible countdown is set to 6.
        Singleton<DA_SceneDataMgr>.Instance.GameStatus = 103;
        Singleton<DA_SceneUIMgr>.Instance.SetWaitFanA(true);
        Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(104, 5, -1);
        Singleton<DA_SceneUIMgr>.Instance.SetWaitTimeCount(6, true);

        return true;
    }

    bool OnSubWaitShowCiA(ByteBuffer buffer)
    {

        //切牌排列
        Singleton<DA_SceneDataMgr>.Instance.SortListCard();
        // The data list is sorted before the card UI sorts its own list.
        Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.SortList();

        Singleton<DA_SceneUIMgr>.Instance.SetUserShowA(-1, 255, false);

        int myChairID = Player.Instance.nSeatID;

        bool m_bHaveDaA = false;

        // If the local seat did not make the first show, one copy of cbDaACard in hand is enough.
        // If it did, a second copy is needed. For example, when the local seat equals
        // wDaAWeiZi[0], one copy gives cbcount 1 and no frame, while two copies give 2 and the
        // show frame.
        if (Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0] != myChairID)
        {
            for (byte i = 0; i < Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[myChairID]; i++)
            {
                if (Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i] == Singleton<DA_SceneDataMgr>.Instance.cbDaACard)
                {
                    m_bHaveDaA = true;
                    break;
                }
            }
        }
        else
        {
            byte cbcount = 0;
            for (byte i = 0; i < Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[myChairID]; i++)
            {
                if (Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i] == Singleton<DA_SceneDataMgr>.Instance.cbDaACard)
                {
                    cbcount += 1;
                    if (cbcount == 2)
                    {
                        m_bHaveDaA = true;
                        break;
                    }

                }
            }
        }



        // Status 105 with a 5-second timer 103, which OnSubBeginOutCard kills.
        Singleton<DA_SceneDataMgr>.Instance.GameStatus = 105;
        Singleton<DA_SceneUIMgr>.Instance.SetWaitShowCiA(true);
        Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(103, 5, -1);
        Singleton<DA_SceneUIMgr>.Instance.SetWaitTimeCount(6, true);

        if (m_bHaveDaA)
        {
            Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveShowCiAFrame(true);
        }

        return true;
    }

    bool OnSubSendLastCard(ByteBuffer buffer)
    {
        // Closes the fan and show frames and kills timers 102 and 104 left by the earlier waits.
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveFanDaAFrame(false);
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveShowCardFrame(false, false, false, false, false);

        //隐藏等待与倒计时
        Singleton<DA_SceneUIMgr>.Instance.SetWaitFanA(false);
        Singleton<DA_SceneUIMgr>.Instance.SetWaitShowA(false);
        Singleton<DA_SceneUIMgr>.Instance.SetWaitTimeCount(0, false);
        Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(102, -1);
        Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(104, -1);

        int myChairID = Player.Instance.nSeatID;
        CMD_S_Send_LastCard_DA pSendLastCard = new CMD_S_Send_LastCard_DA(buffer);
        // The last card goes into the slot just below the local count, so with a count of 26 it
        // lands at index 25. The count itself is not changed here, so it already includes this
        // card.
        Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[myChairID] - 1] = pSendLastCard.cbLastCard;
        Debug.Log("最后一张牌：" + pSendLastCard.cbLastCard);
        Singleton<DA_SceneUIMgr>.Instance.SendLastCard(pSendLastCard.cbLastCard);

        return true;
    }

    bool OnSubBeginOutCard(ByteBuffer buffer)
    {
        // Ends the second-A wait and kills its timer 103 before play starts.
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveShowCiAFrame(false);
        //隐藏等待与倒计时
        Singleton<DA_SceneUIMgr>.Instance.SetWaitShowCiA(false);
        Singleton<DA_SceneUIMgr>.Instance.SetWaitTimeCount(0, false);
        Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(103, -1);


        Singleton<DA_SceneUIMgr>.Instance.SetUserShowA(-1, 255, false);
        // Shows the record button again after game start hid it.
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.SetRecordCardBtn(true);      //手记
        Singleton<DA_SceneUIMgr>.Instance.UpdateGameView();
        //切牌排列
        Singleton<DA_SceneDataMgr>.Instance.SortListCard();
        Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.SortList();

        Singleton<DA_SceneDataMgr>.Instance.GameStatus = 106;
        CMD_S_BeginOutCardStruct_DA pBeginOutCard = new CMD_S_BeginOutCardStruct_DA(buffer);

        // The local seat from GetMeChairID is compared with the server's wCurrentUser.
        int myChairID = DA_SceneRuntime.GetMeChairID();
        int chair = DA_SceneRuntime.SwitchChairID(pBeginOutCard.wCurrentUser);

        Singleton<DA_SceneDataMgr>.Instance.wCurrentUser = pBeginOutCard.wCurrentUser;
        if (pBeginOutCard.wCurrentUser == myChairID)
        {

            // In bStustee mode the 2-second timer 105 starts, but there is no early return, unlike
            // OnSubOutCard, so the 20-second timer 100 below also starts.
            if (Singleton<DA_SceneDataMgr>.Instance.bStustee == true)
            {
                Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(105, 2, myChairID);
            }
            else
            {
                // The first lead offers take when VerdictOutCard is true and passes false for
                // pass, whereas later turns ask VerdictPassCard.
                bool bTakeCard = Singleton<DA_SceneDataMgr>.Instance.VerdictOutCard();
                Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(true, bTakeCard, false);
            }
        }

        if (pBeginOutCard.wCurrentUser != -1)
        {
            Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(100, 20, pBeginOutCard.wCurrentUser);
            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair].ShowTimeCount(20);
            }
        }
        // The recorder receives the local hand with the flag false, the same flag used for played
        // cards. Taken cards use true.
        Singleton<DA_SceneUIMgr>.Instance.SceneRecoderAppUI.UpdateCardData(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData, Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[myChairID], false);
        Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_BegingOutCard);

        //玩家状态处理
        Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(Singleton<DA_SceneDataMgr>.Instance.wCurrentUser, AnimationType.Think_0);

        return true;
    }

    bool OnSubOutCard(ByteBuffer buffer)
    {
        CMD_S_OutCard_DA OutCard = new CMD_S_OutCard_DA(buffer);

        int myChairID = DA_SceneRuntime.GetMeChairID();
        int chair = DA_SceneRuntime.SwitchChairID(OutCard.wOutCardUser);

        // A normal play clears the isTakeCard flag that OnSubTakeCard sets.
        Singleton<DA_SceneDataMgr>.Instance.isTakeCard = false;
        // Stops the turn timer 100 of the player who just played, keyed by their server seat.
        Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(100, OutCard.wOutCardUser);
        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair] != null)
        {
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair].ShutDownTimeCount();
        }

        if (OutCard.wOutCardUser == myChairID && Singleton<DA_SceneUIMgr>.Instance.GameMainUI != null)
        {
            Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(false, true, true);
        }

        Singleton<DA_SceneDataMgr>.Instance.ClearPromptList();

        //扣除扑克
        if (OutCard.wOutCardUser != myChairID)
        {
            // Only other seats' counts drop here, and the local seat's count is left as the data
            // manager holds it. For example, a seat with 10 cards that plays 3 drops to 7.
            Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[OutCard.wOutCardUser] -= OutCard.cbCardCount;
        }

        //游戏结束
        if (Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[OutCard.wOutCardUser] == 0)
        {
            // A seat that reaches 0 is appended to wWinOrder at wWinCount, which then grows by
            // one, so the first seat to empty gets order 0. A 10-second timer 110 starts for that
            // seat, and OnSubGameEnd kills timer 110 for every seat.
            short m_wWinCount = Singleton<DA_SceneDataMgr>.Instance.wWinCount;
            Singleton<DA_SceneDataMgr>.Instance.wWinOrder[m_wWinCount] = OutCard.wOutCardUser;
            Singleton<DA_SceneDataMgr>.Instance.wWinCount += 1;
            Singleton<DA_SceneUIMgr>.Instance.SetUserWinOrder(chair, m_wWinCount);
            Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(110, 10, (short)OutCard.wOutCardUser);

            if (OutCard.wOutCardUser == myChairID)
            {
                Singleton<DA_SceneUIMgr>.Instance.SetUserAutoStatus(false);
            }
        }

        //出牌玩家处理
        if (Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount == 0)
        {
            // A turn count of 0 here means the previous round was closed, as OnSubPassCard does
            // when cbTurnOver is 1. The cards still shown by other seats that have cards left are
            // therefore cleared before the new lead.
            for (byte i = 0; i < 5; i++)
            {
                if (i != OutCard.wOutCardUser && Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[i] > 0)
                {
                    int chairID = DA_SceneRuntime.SwitchChairID(i);
                    if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chairID] != null)
                    {
                        Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chairID].ClearOutCardData();
                    }
                }
            }
        }

        // The previous winner and card type are read before the fields below overwrite them,
        // because the hit and red-screen effects compare the old play with the new one.
        int lastWiner = Singleton<DA_SceneDataMgr>.Instance.wTurnWiner;
        int cardType = Singleton<DA_SceneDataMgr>.Instance.cbTurnCardType;

        //设置变量
        Singleton<DA_SceneDataMgr>.Instance.wCurrentUser = OutCard.wCurrentUser;
        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount = OutCard.cbCardCount;
        Singleton<DA_SceneDataMgr>.Instance.wTurnWiner = OutCard.wOutCardUser;
        for (int i = 0; i < OutCard.cbCardCount; i++)
        {
            Singleton<DA_SceneDataMgr>.Instance.cbTurnCardData[i] = OutCard.cbCardData[i];
        }
        // The new play's type from GameLogic is stored as cbTurnCardType.
        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardType = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardType(OutCard.cbCardData, OutCard.cbCardCount);

        // Drawing, sound and recorder updates run only for other seats. The local player's own
        // play is not drawn again here.
        if (OutCard.wOutCardUser != myChairID)
        {
            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair].OnEventOutCard(OutCard.cbCardData, OutCard.cbCardCount);
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair].SetHandCardCount(Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[OutCard.wOutCardUser], false);
            }

            //播放动画
            byte cbType = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardType(OutCard.cbCardData, OutCard.cbCardCount);
            // Types 5 and above get the special out-card animation. Types 7 and above also trigger
            // the red screen when the beaten player is the local one, and a hit reaction on the
            // previous winner when the old type was also 7 or more.
            if (cbType >= 5)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayOutCardAnim(cbType, OutCard.wOutCardUser);
                Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(OutCard.wOutCardUser, AnimationType.PlayCard_2);
            }
            else
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(OutCard.wOutCardUser, AnimationType.PlayCard);
            }

            if (lastWiner == myChairID)
            {
                if (cbType >= 7)
                {
                    Debug.Log("播放红屏特效***********************************");
                    Singleton<DA_SceneUIMgr>.Instance.SceneSkillUIMgr.PlayRedScreenEft();
                }
            }


            //播放音效
            Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_OutCard);
            Singleton<DA_SceneSoundPlay>.Instance.PlayOutCard(cbType, OutCard.cbCardData, OutCard.cbCardCount, OutCard.wOutCardUser);

            //被打玩家动作
            if (cardType >= 7 && cbType >= 7)
            {
                if (lastWiner == myChairID)
                {
                    Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(lastWiner, AnimationType.BeHit2);
                }
                else
                {
                    Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(lastWiner, AnimationType.BeHit);
                }
            }

            Singleton<DA_SceneUIMgr>.Instance.SceneRecoderAppUI.UpdateCardData(OutCard.cbCardData, OutCard.cbCardCount, false);
        }

        // When someone is on turn, their UI slot shows a 20-second countdown and clears its last
        // shown cards.
        if (Singleton<DA_SceneDataMgr>.Instance.wCurrentUser != -1)
        {
            int nextChair = DA_SceneRuntime.SwitchChairID(OutCard.wCurrentUser);
            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nextChair] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nextChair].ShowTimeCount(20);
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nextChair].ClearOutCardData();
            }
            if (OutCard.wCurrentUser == myChairID)
            {
                // In bStustee mode the local countdown is stopped and timer 105 runs for 2
                // seconds. The early return skips timer 100 and the think animation.
                if (Singleton<DA_SceneDataMgr>.Instance.bStustee)
                {

                    Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nextChair].ShutDownTimeCount();

                    Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(105, 2, myChairID);
                    return true;
                }
                else
                {
                    bool bTakeCard = false;
                    bool bPassCard = Singleton<DA_SceneDataMgr>.Instance.VerdictPassCard();
                    if (Singleton<DA_SceneDataMgr>.Instance.VerdictOutCard() || Singleton<DA_SceneDataMgr>.Instance.VerdictTakeCard())
                    {
                        bTakeCard = true;
                    }
                    Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(true, bTakeCard, bPassCard);
                    // If the hand cannot play, the method returns after the frame is shown, so
                    // neither the 20-second timer nor the think animation starts.
                    if (!Singleton<DA_SceneDataMgr>.Instance.IsCanOutCard())
                    {
                        return true;
                    }
                }
            }
        }

        // Reached for other players, and for the local player only when IsCanOutCard is true.
        if (Singleton<DA_SceneDataMgr>.Instance.wCurrentUser != -1)
        {
            Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(100, 20, OutCard.wCurrentUser);
            Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(Singleton<DA_SceneDataMgr>.Instance.wCurrentUser, AnimationType.Think_0);
        }

        return true;
    }

    bool OnSubPassCard(ByteBuffer buffer)
    {
        // Handles a pass the same way OnSubOutCard handles a play: it stops the passer's timer,
        // clears isTakeCard and the prompts, and moves the turn on, without touching hand counts.
        CMD_S_PassCard_DA PassCard = new CMD_S_PassCard_DA(buffer);
        Debug.Log("收到放弃消息");
        int mychairid = DA_SceneRuntime.GetMeChairID();

        int chair = DA_SceneRuntime.SwitchChairID(PassCard.wPassCardUser);

        Singleton<DA_SceneDataMgr>.Instance.isTakeCard = false;

        Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(100, PassCard.wPassCardUser);
        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair] != null)
        {
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair].ShutDownTimeCount();
        }


        //置效玩家图标
        if (PassCard.wPassCardUser == mychairid && Singleton<DA_SceneUIMgr>.Instance.GameMainUI != null)
        {
            Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(false, true, true);
        }


        //构造提示
        Singleton<DA_SceneDataMgr>.Instance.ClearPromptList();

        //设置变量
        Singleton<DA_SceneDataMgr>.Instance.wCurrentUser = PassCard.wCurrentUser;

        //放弃动画
        if (PassCard.wPassCardUser != mychairid)
        {
            // Pass visuals and sounds are played only for other seats.
            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair].OnEventPassCard();
            }


            Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_Pass);
            Singleton<DA_SceneSoundPlay>.Instance.PlaySingleSound(DA_SoundType.Sound_PassCard, PassCard.wPassCardUser);

            //玩家动画
            Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(PassCard.wPassCardUser, AnimationType.NotSend);
        }

        if (PassCard.wCurrentUser != -1)
        {
            int nextChair = DA_SceneRuntime.SwitchChairID(PassCard.wCurrentUser);
            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nextChair] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nextChair].ClearOutCardData();
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nextChair].ShowTimeCount(20);
            }
        }

        // cbTurnOver 1 closes the round by setting the turn count to 0, the winner to -1 and
        // zeroing the turn cards. The next OnSubOutCard reads that zero count to clear the other
        // seats' shown cards.
        if (PassCard.cbTurnOver == 1)
        {
            Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount = 0;
            Singleton<DA_SceneDataMgr>.Instance.wTurnWiner = -1;
            DA_SceneRuntime.ZeroMemory(Singleton<DA_SceneDataMgr>.Instance.cbTurnCardData);
        }

        // The local turn follows the same bStustee and IsCanOutCard rules as in OnSubOutCard.
        if (PassCard.wCurrentUser == mychairid)
        {
            if (Singleton<DA_SceneDataMgr>.Instance.bStustee)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[0].ShutDownTimeCount();
                Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(105, 2, mychairid);
                return true;
            }
            else
            {
                bool bTakeCard = false;
                bool bPassCard = Singleton<DA_SceneDataMgr>.Instance.VerdictPassCard();
                if (Singleton<DA_SceneDataMgr>.Instance.VerdictOutCard() || Singleton<DA_SceneDataMgr>.Instance.VerdictTakeCard())
                {
                    bTakeCard = true;
                }
                Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(true, bTakeCard, bPassCard);
                if (!Singleton<DA_SceneDataMgr>.Instance.IsCanOutCard())
                {
                    return true;
                }
            }
        }

        //设置时间
        if (Singleton<DA_SceneDataMgr>.Instance.wCurrentUser != -1)
        {
            Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(100, 20, PassCard.wCurrentUser);
            Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(Singleton<DA_SceneDataMgr>.Instance.wCurrentUser, AnimationType.Think_0);
        }

        return true;
    }

    bool OnSubTakeCard(ByteBuffer buffer)
    {
        // A take is a play that also moves cards into the player's hand. The turn fields are
        // replaced as for a normal play, but no turn timer is started here.
        CMD_S_TakeCard_DA pData = new CMD_S_TakeCard_DA(buffer);
        int myChairID = DA_SceneRuntime.GetMeChairID();

        int chair = DA_SceneRuntime.SwitchChairID(pData.wOutCardUser);
        int takechair = DA_SceneRuntime.SwitchChairID(pData.wTakeUser);


        // The whole take struct is kept on the data manager and isTakeCard is set. The next play
        // or pass clears the flag.
        Singleton<DA_SceneDataMgr>.Instance.takeCardData = pData;
        Singleton<DA_SceneDataMgr>.Instance.isTakeCard = true;


        Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(100, pData.wOutCardUser);
        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair] != null)
        {
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair].ShutDownTimeCount();
        }


        //置效玩家图标
        if (pData.wOutCardUser == myChairID && Singleton<DA_SceneUIMgr>.Instance.GameMainUI != null)
        {
            Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(false, true, true);
        }


        //构造提示
        Singleton<DA_SceneDataMgr>.Instance.ClearPromptList();

        //设置变量
        Singleton<DA_SceneDataMgr>.Instance.wCurrentUser = pData.wCurrentUser;
        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount = pData.cbCardCount;
        Singleton<DA_SceneDataMgr>.Instance.wTurnWiner = pData.wOutCardUser;
        // Copies exactly cbCardCount cards into cbTurnCardData, as the turn cards for the next
        // player to beat.
        DA_SceneRuntime.Instance.CopyMemory(Singleton<DA_SceneDataMgr>.Instance.cbTurnCardData, pData.cbCardData, pData.cbCardCount);
        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardType = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardType(pData.cbCardData, pData.cbCardCount);

        if (pData.wOutCardUser != myChairID)
        {
            // Played cards leave the seat's count and taken cards join it, so 10 cards with 3
            // played and 2 taken leaves 9.
            Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[pData.wOutCardUser] -= pData.cbCardCount;
            Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[pData.wOutCardUser] += pData.cbTakeCout;
            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair].OnEventOutCard(pData.cbCardData, pData.cbCardCount);
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair].SetHandCardCount(Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[pData.wOutCardUser], false);
            }

            //手记
            Singleton<DA_SceneUIMgr>.Instance.SceneRecoderAppUI.UpdateCardData(pData.cbCardData, pData.cbCardCount, false);
            Debug.Log("取的牌数：" + pData.cbTakeCout);
            // The recorder gets the played cards with false and the taken cards with true.
            Singleton<DA_SceneUIMgr>.Instance.SceneRecoderAppUI.UpdateCardData(pData.cbTakeData, pData.cbTakeCout, true);
            Debug.Log(string.Format("取牌的人：{0} 被取牌的人{1}", pData.wOutCardUser, pData.wTakeUser));
            byte cbType = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardType(pData.cbCardData, pData.cbCardCount);

            //播放声音
            Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_OutCard);

            //播放动画
            Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(pData.wCurrentUser, AnimationType.PlayCard);

            //播放取牌音效
            Singleton<DA_SceneSoundPlay>.Instance.PlaySingleSound(DA_SoundType.Sound_Qi, pData.wOutCardUser);
        }

        return true;
    }

    bool OnSubGameEnd(ByteBuffer buffer)
    {
        CMD_S_GameEnd_DA GameEnd = new CMD_S_GameEnd_DA(buffer);
        Singleton<DA_SceneUIMgr>.Instance.SetUserAutoStatus(false);
        // ClearingList is emptied and refilled with exactly five entries, in seat order 0 to 4.
        Singleton<DA_SceneDataMgr>.Instance.ClearingList.Clear();

        // Seats still holding cards are appended to wWinOrder after those that finished, in seat
        // order. For example, wWinCount 3 with seats 1 and 4 holding cards gives seat 1 order 3,
        // seat 4 order 4, and wWinCount 5. Timer 110 is killed for every seat either way.
        for (byte i = 0; i < 5; i++)
        {
            if (Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[i] != 0)
            {
                int chairID = DA_SceneRuntime.SwitchChairID(i);
                Singleton<DA_SceneUIMgr>.Instance.SetUserWinOrder(chairID, Singleton<DA_SceneDataMgr>.Instance.wWinCount);
                Singleton<DA_SceneDataMgr>.Instance.wWinOrder[Singleton<DA_SceneDataMgr>.Instance.wWinCount++] = i;
            }
            Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(110, (short)i);
        }

        //封装数据
        for (byte i = 0; i < 5; i++)
        {
            DA_tagScoreInfo ScoreInfo = new DA_tagScoreInfo();
            ScoreInfo.m_ChairID = i;

            ScoreInfo.m_GameScore = GameEnd.lGameScore[i];
            ScoreInfo.m_bTaoPoaFlag = GameEnd.bTaoPaoFlag[i];
            UnityEngine.Debug.Log("<color=green>-----------------" + ScoreInfo.m_bTaoPoaFlag + "-----------------</color>");
            // Seat i's position in the server's wWinOrder becomes its place. If the seat is not
            // found, m_wWinOrder keeps its default.
            for (byte m = 0; m < 5; m++)
            {
                if (i == GameEnd.wWinOrder[m])
                {
                    ScoreInfo.m_wWinOrder = m;
                    UnityEngine.Debug.Log(string.Format("结算名次： {0} ---椅子号： {1} ---- 分数： {2}", m, i, GameEnd.lGameScore[i]));
                    break;
                }
            }
            // The local seat takes its name and gender from Player and sets cbWinType. Types 1 to
            // 3 play the win sound and animation, types above 3 the loss ones, and 0 only the Ping
            // sound.
            if (i == Singleton<DA_SceneDataMgr>.Instance.wMeChairID)
            {
                ScoreInfo.m_StrUserName = Player.Instance.szNickName.ToString();
                ScoreInfo.m_nGender = Player.Instance.cbGender;
                ScoreInfo.m_bIsMySelf = true;
                Singleton<DA_SceneDataMgr>.Instance.cbWinType = GameEnd.wWinType[i];

                if (GameEnd.wWinType[i] <= 3 && GameEnd.wWinType[i] > 0)
                {
                    Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_Win);
                    Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(i, AnimationType.Succeed);
                }
                else if (GameEnd.wWinType[i] > 3)
                {
                    Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_Loss);
                    Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(i, AnimationType.Fail);
                }
                else
                {
                    Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_Ping);
                }
            }
            else
            {
                // Other seats take name and gender from the PlayerList entry whose wChairID
                // matches. If none matches, those fields stay unset.
                for (byte j = 0; j < 5; j++)
                {
                    if (Singleton<DA_SceneDataMgr>.Instance.PlayerList[j] != null)
                    {
                        var pUserInfo = Singleton<DA_SceneDataMgr>.Instance.PlayerList[j];
                        if (pUserInfo.wChairID == i)
                        {
                            ScoreInfo.m_nGender = pUserInfo.cbGender;
                            ScoreInfo.m_StrUserName = pUserInfo.StrNickName;
                            break;
                        }
                    }
                }
                ScoreInfo.m_bIsMySelf = false;
                // VerdictUserID decides the m_bPartner flag.
                if (Singleton<DA_SceneDataMgr>.Instance.VerdictUserID(i))
                {
                    ScoreInfo.m_bPartner = true;
                }
                else
                {
                    ScoreInfo.m_bPartner = false;
                }

                // Remaining cards are stored flat, 26 per seat, so seat i starts at i * 26 and
                // seat 2 reads from index 52.
                if (GameEnd.cbCardCount[i] > 0)
                {
                    int chairID = DA_SceneRuntime.SwitchChairID(i);

                    byte[] CardData = new byte[26];
                    int index = i * 26;
                    for (int j = 0; j < GameEnd.cbCardCount[i]; j++)
                    {
                        CardData[j] = GameEnd.cbCardData[j + index];

                        UnityEngine.Debug.Log(string.Format("玩家结束剩余牌:{0}", CardData[j]));
                    }

                    if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chairID] != null)
                    {
                        Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chairID].OnEventHandCard(CardData, GameEnd.cbCardCount[i]);
                    }
                }


                // Other seats get only the animation, and type 0 gets none.
                if (GameEnd.wWinType[i] <= 3 && GameEnd.wWinType[i] > 0)
                {
                    Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(i, AnimationType.Succeed);
                }
                else if (GameEnd.wWinType[i] > 3)
                {
                    Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(i, AnimationType.Fail);
                }

            }
            Singleton<DA_SceneDataMgr>.Instance.ClearingList.Add(ScoreInfo);
        }
        //调用函数
        if (Singleton<DA_SceneUIMgr>.Instance.SceneClearingUI == null)
        {
            // The clearing window is opened through UGUIManager when no SceneClearingUI exists
            // yet. Otherwise the existing one is shown again.
            SingletonMonoBehaviour<DRAVOLIN.UI.UGUIManager>.Instance.ShowUI(DRAVOLIN.UI.UGUIFrameID.ID_UIClearingWnd_DA, null);
        }
        else
        {
            Singleton<DA_SceneUIMgr>.Instance.SceneClearingUI.ShowClearingUI();
        }


        // Status returns to 0, the same value the scene status 0 restore sets.
        Singleton<DA_SceneDataMgr>.Instance.GameStatus = 0;

        // Here i indexes PlayerUIList directly, so all five UI slots are cleared.
        for (byte i = 0; i < 5; i++)
        {
            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[i] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[i].ClearUserStatus();
            }
        }

        return true;
    }

    bool OnSubShowFanACard(ByteBuffer buffer)
    {
        // A fan A sets both positions to the showing seat and sets open play and solo play with
        // nDuBase 16 in one step.
        CMD_S_FanA pShowAData = new CMD_S_FanA(buffer);

        Singleton<DA_SceneUIMgr>.Instance.SetUserShowA(-1, 255, false);

        Singleton<DA_SceneDataMgr>.Instance.cbDaACard = pShowAData.cbCardData;
        Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0] = pShowAData.wChairID;
        Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[1] = pShowAData.wChairID;
        Singleton<DA_SceneDataMgr>.Instance.bMingDa = true;
        Singleton<DA_SceneDataMgr>.Instance.bDuDa = true;
        Singleton<DA_SceneDataMgr>.Instance.nDuBase = 16;

        Singleton<DA_SceneDataMgr>.Instance.GameLogic.SetMainDaAValue(pShowAData.cbCardData);

        //切牌排列
        Singleton<DA_SceneDataMgr>.Instance.SortListCard();

        Singleton<DA_SceneUIMgr>.Instance.SceneAnteUI.UpdateGameAnteInfo(true, true);

        Singleton<DA_SceneDataMgr>.Instance.cbDaACard = pShowAData.cbCardData;

        // SetDaAColor is called first with seat -1, as at game start, and then with the fanning
        // seat and its color.
        Singleton<DA_SceneUIMgr>.Instance.SetDaAColor(0, -1);
        Singleton<DA_SceneUIMgr>.Instance.SetDaAColor(pShowAData.cbColorValue, pShowAData.wChairID);
        Singleton<DA_SceneUIMgr>.Instance.SetUserShowA(pShowAData.wChairID, pShowAData.cbCardData, true);

        //播放声音
        Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Soundk_Common_Fan);
        Singleton<DA_SceneSoundPlay>.Instance.PlaySingleSound(DA_SoundType.Sound_Show_DoubleA, pShowAData.wChairID);
        Debug.Log("播放反明打声音");
        return true;
    }

    bool OnSubShowACard(ByteBuffer buffer)
    {
        // Handles both the first and the second show of an A.
        CMD_S_ShowA_DA pShowAData = new CMD_S_ShowA_DA(buffer);
        bool isMing = false;
        Debug.Log("大A牌： " + Singleton<DA_SceneDataMgr>.Instance.cbDaACard);
        // cbDaACard still at 255 means this is the first show. The method overwrites it at the
        // end, so the next show takes the else branch.
        if (Singleton<DA_SceneDataMgr>.Instance.cbDaACard == 255)
        {
            Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0] = pShowAData.wChairID;
            // During status 100 the first show only sets bSelectShowA. In later phases the show
            // frame is hidden.
            if (Singleton<DA_SceneDataMgr>.Instance.GameStatus == 100)
            {
                Singleton<DA_SceneDataMgr>.Instance.bSelectShowA = true;
            }
            else
            {
                Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveShowCardFrame(false, false, false, false, false);
            }

            //播放亮A声音
            Singleton<DA_SceneSoundPlay>.Instance.PlaySingleSound(DA_SoundType.Sound_Show_A, pShowAData.wChairID);
            Debug.Log("播放量A声音");
        }
        else
        {
            // On the second show bMingDa becomes true unless play has started (status 106). The
            // same seat for both shows gives bDuDa, with nDuBase 16 when open and 8 when not. For
            // example, seats 3 and 3 in status 102 give base 16, while in status 106 with bMingDa
            // still false they give base 8.
            Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[1] = pShowAData.wChairID;
            isMing = true;
            if (Singleton<DA_SceneDataMgr>.Instance.GameStatus != 106)
            {
                Singleton<DA_SceneDataMgr>.Instance.bMingDa = true;
            }

            if (Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0] == Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[1])
            {
                Singleton<DA_SceneDataMgr>.Instance.bDuDa = true;
                if (Singleton<DA_SceneDataMgr>.Instance.bMingDa)
                {
                    Singleton<DA_SceneDataMgr>.Instance.nDuBase = 16;
                    Singleton<DA_SceneSoundPlay>.Instance.PlaySingleSound(DA_SoundType.Sound_Show_DoubleA, pShowAData.wChairID);
                    Debug.Log("播放量双大A声音");
                }
                else
                {
                    Singleton<DA_SceneDataMgr>.Instance.nDuBase = 8;
                }
            }
            else
            {
                if (Singleton<DA_SceneDataMgr>.Instance.bMingDa)
                {
                    Singleton<DA_SceneSoundPlay>.Instance.PlaySingleSound(DA_SoundType.Sound_Ming_Da, pShowAData.wChairID);
                    Debug.Log("播放明打声音");
                }
            }
            // The hidden-play sound plays whenever bMingDa is false at this point, whether or not
            // the seats match.
            if (!Singleton<DA_SceneDataMgr>.Instance.bMingDa)
            {
                Singleton<DA_SceneSoundPlay>.Instance.PlaySingleSound(DA_SoundType.Sound_An_Da, pShowAData.wChairID);
                Debug.Log("播放暗打声音");
            }
            Singleton<DA_SceneUIMgr>.Instance.SceneAnteUI.UpdateGameAnteInfo(Singleton<DA_SceneDataMgr>.Instance.bMingDa, Singleton<DA_SceneDataMgr>.Instance.bDuDa);
        }

        // isMing is true only on the second show.
        Singleton<DA_SceneUIMgr>.Instance.SetUserShowA(pShowAData.wChairID, pShowAData.cbCardData, isMing);
        Singleton<DA_SceneDataMgr>.Instance.GameLogic.SetMainDaAValue(pShowAData.cbCardData);

        //切牌排列
        Singleton<DA_SceneDataMgr>.Instance.SortListCard();

        Singleton<DA_SceneDataMgr>.Instance.cbDaACard = pShowAData.cbCardData;

        // The color comes from wColorVaue cast to a byte, while the reconnect restore derives it
        // from GetCardColor.
        Singleton<DA_SceneUIMgr>.Instance.SetDaAColor((byte)pShowAData.wColorVaue, pShowAData.wChairID);

        // bSelectShowA is set on every show, including a first show outside status 100.
        Singleton<DA_SceneDataMgr>.Instance.bSelectShowA = true;
        return true;
    }

    bool OnSubContinueGame(ByteBuffer buffer)
    {

        return true;
    }

    bool OnSubUserAutomatism(ByteBuffer buffer)
    {
        // Copies all five auto flags and refreshes each UI slot that exists.
        CMD_S_UserAutomatism_DA pAutomatism = new CMD_S_UserAutomatism_DA(buffer);

        for (byte i = 0; i < 5; i++)
        {
            Singleton<DA_SceneDataMgr>.Instance.bAutoStatus[i] = pAutomatism.bAutoStatus[i];

            int chair = DA_SceneRuntime.SwitchChairID(i);

            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chair].OnEventAuto(pAutomatism.bAutoStatus[i]);
            }
        }

        return true;
    }

    bool OnSubUserOffLine(ByteBuffer buffer)
    {
        // Marks the seat offline on its UI slot and leaves the data state untouched.
        CMD_S_UserConnectStatus_DA pApartUser = new CMD_S_UserConnectStatus_DA(buffer);
        int chairid = DA_SceneRuntime.SwitchChairID(pApartUser.wChairID);
        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chairid] != null)
        {
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chairid].OnEventUserOffline();
        }

        return true;
    }

    bool OnSubUserReConnect(ByteBuffer buffer)
    {
        CMD_S_UserConnectStatus_DA pApartUser = new CMD_S_UserConnectStatus_DA(buffer);
        int chairid = DA_SceneRuntime.SwitchChairID(pApartUser.wChairID);
        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chairid] != null)
        {
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chairid].OnEventUserReConnect();
        }
        // When the reconnecting chair is the local seat, BreakLine_Client is called on the network
        // manager.
        if (pApartUser.wChairID == Player.Instance.nSeatID)
        {
            Global.Instance.NetworkManager.BreakLine_Client();
        }
        return true;
    }

    //比赛开始
    bool OnMatchSubStart(CMD_S_StatusCall_DA pGameStart)
    {
        // Match version of OnSubGameStart, fed from the status-call snapshot. ResetData has
        // already run in case 100 of OnGameSceneMessage. The current user is set to -1, and UI
        // slots are null-checked.
        Singleton<DA_SceneDataMgr>.Instance.GameStatus = 100;
        Singleton<DA_SceneDataMgr>.Instance.OnSubGameStart();

        Singleton<DA_SceneDataMgr>.Instance.wTimeOutCount = 0;
        Singleton<DA_SceneDataMgr>.Instance.wCurrentUser = -1;

        //初始化数据
        Singleton<DA_SceneDataMgr>.Instance.cbDaACard = 255;
        Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0] = 255;
        Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[1] = 255;
        Singleton<DA_SceneDataMgr>.Instance.bSelectShowA = false;
        Singleton<DA_SceneDataMgr>.Instance.GameLogic.SetMainDaAValue(255);

        Singleton<DA_SceneDataMgr>.Instance.wWinCount = 0;
        for (byte i = 0; i < 5; i++)
        {
            Singleton<DA_SceneDataMgr>.Instance.wWinOrder[i] = 0;
        }
        int myChairID = Player.Instance.nSeatID;
        Singleton<DA_SceneDataMgr>.Instance.wMeChairID = myChairID;

        Singleton<DA_SceneUIMgr>.Instance.SetDaAColor(255, -1);
        Singleton<DA_SceneUIMgr>.Instance.SetUserShowA(-1, 255, false);
        Singleton<DA_SceneUIMgr>.Instance.SetUserWinOrder(-1, 0);
        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount = 0;
        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardType = 0;

        for (byte i = 0; i < 26; i++)
        {
            Singleton<DA_SceneDataMgr>.Instance.cbTurnCardData[i] = 0;
            Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i] = 0;
        }
        for (byte i = 0; i < 5; i++)
        {
            Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[i] = pGameStart.cbHandCardCount[i];
            Debug.Log(string.Format("初始牌数：{0} ---{1}", i, pGameStart.cbHandCardCount[i]));
            int chairID = DA_SceneRuntime.SwitchChairID(i);
            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chairID] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[chairID].SetHandCardCount(0, false);
            }
        }

        // Copies only as many cards as the local count, starting at index 0. The remaining slots
        // stay zero from the loop above.
        for (byte i = 0; i < pGameStart.cbHandCardCount[Player.Instance.nSeatID]; i++)
        {
            Debug.Log(string.Format("自己的牌{0}", pGameStart.cbHandCardData[i]));
            Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i] = pGameStart.cbHandCardData[i];
        }

        // The struct's array goes to DispatchUserCard, and then cbHandCardData is sorted by the
        // local count.
        Singleton<DA_SceneDataMgr>.Instance.DispatchUserCard(pGameStart.cbHandCardData, pGameStart.cbHandCardCount, pGameStart.wHeader);
        //排序数据
        Singleton<DA_SceneDataMgr>.Instance.GameLogic.SortCardList(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData, Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[myChairID], 0);

        return true;
    }

    #endregion
}
