/*
 * Receives the server's messages for one card-game table and turns each into changes to the shared
 * table data (DA_SceneDataMgr), the table view (DA_SceneUIMgr) and sounds. OnGameMessage looks up
 * a handler by sub-command ID in a table that Constructor fills when Instance is first read.
 * OnGameSceneMessage rebuilds the table from a full snapshot after entering or reconnecting. In a
 * live hand the handlers follow the game's phases: deal, show A, flip A, show second A, last card,
 * begin play, then plays, passes and takes until the hand ends. Friend-room messages store their
 * payload in _data and raise the matching event on _event.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Common.NetWork;
using DRAVOLIN.DaA;
using UnityEngine;
using DRAVOLIN.UI;
using DG.Tweening;
using ProtoBuf;
using ProtoBuf.Meta;
/// 斗大a游戏消息解析类
public class DaAFriendResolveData : ClientKernel
{
    /// <summary>
    /// The one shared instance. The Instance getter creates it on first use, and after that every
    /// caller works with the same handler table and the same friend-room data.
    /// </summary>
    protected static DaAFriendResolveData ms_Instance = null;

    /// <summary>
    /// Each handler receives the message body and returns a bool. OnGameMessage passes that bool
    /// straight back to its caller; every handler shown here returns true.
    /// </summary>
    private delegate bool MessageAction(ByteBuffer msg);

    /// <summary>
    /// Maps a server sub-command ID to its handler. Only Constructor fills it. Dictionary.Add
    /// throws on a repeated key, so each ID can have only one handler.
    /// </summary>
    private Dictionary<int, MessageAction> _OnGameMessageDic = new Dictionary<int, MessageAction>();

    /// <summary>
    /// The constructor is private so the only way to get an object is through Instance, which also
    /// runs Constructor. An object made any other way would have an empty handler table.
    /// </summary>
    private DaAFriendResolveData() { }
    /// <summary>
    /// Lazy singleton. On the first read it constructs the object and then calls Constructor.
    /// Without that call OnGameMessage would find no keys and report every message as handled while
    /// doing nothing.
    /// </summary>
    public static DaAFriendResolveData Instance
    {
        get
        {
            if (ms_Instance == null)
            {
                ms_Instance = new DaAFriendResolveData();
                ms_Instance.Constructor();
            }

            return ms_Instance;
        }
    }

    //注册消息处理
    private void Constructor()
    {
        // The table is cleared first because Add throws ArgumentException on a key that already
        // exists. Clearing lets Constructor run again without failing.
        _OnGameMessageDic.Clear();
        // These are the server's sub-command codes. The order of the Add calls does not affect
        // lookup. IDs 106 and 112 to 116 are not registered here, so OnGameMessage treats messages
        // with those IDs as handled and does nothing with them.
        _OnGameMessageDic.Add(110, OnSubUserAutomatism);
        _OnGameMessageDic.Add(100, OnSubGameStart);
        _OnGameMessageDic.Add(108, OnSubWaitShowA);
        _OnGameMessageDic.Add(109, OnSubWaitFanA);
        _OnGameMessageDic.Add(111, OnSubWaitShowCiA);
        _OnGameMessageDic.Add(101, OnSubShowACard);
        _OnGameMessageDic.Add(102, OnSubShowFanACard);
        _OnGameMessageDic.Add(103, OnSubSendLastCard);
        _OnGameMessageDic.Add(117, OnSubBeginOutCard);
        _OnGameMessageDic.Add(104, OnSubOutCard);
        _OnGameMessageDic.Add(105, OnSubPassCard);
        _OnGameMessageDic.Add(118, OnSubTakeCard);
        _OnGameMessageDic.Add(107, OnSubGameEnd);
        _OnGameMessageDic.Add(119, OnSubUserOffLine);
        _OnGameMessageDic.Add(120, OnSubUserReConnect);
        _OnGameMessageDic.Add(121, OnSubFriendTimeRecode);
        _OnGameMessageDic.Add(122, OnSubFriendTotalRecode);
        _OnGameMessageDic.Add(123, OnSubFriendOutTime);
        _OnGameMessageDic.Add(124, OnSubFriendReqLeft);
        _OnGameMessageDic.Add(125, OnSubFriendAgreeRsp);
        _OnGameMessageDic.Add(126, OnSubFriendRule);
        _OnGameMessageDic.Add(127, OnSubDissGame);
    }

    //私有
    TempPersonalRoomData data = null;

    //牌桌数据
    public TempPersonalRoomData _data
    {
        get
        {
            if (data == null)
            {
                data = new TempPersonalRoomData();
            }
            return data;
        }
        set
        {
            data = value;
        }
    }

    /// <summary>
    /// Holds the latest friend-room payloads: time-out, room rule and dissolve. Each field starts
    /// as a default-constructed message, so readers such as OnUserReady, which reads
    /// _friendRule.m_iCurRound, never see null before the server has sent that message.
    /// </summary>
    public class TempPersonalRoomData
    {
        public CMD_S_FriendOutTime _timerover = new CMD_S_FriendOutTime();
        public CMD_S_FriendRule _friendRule = new CMD_S_FriendRule();
        public CMD_S_DissGame _dissgame = new CMD_S_DissGame();
    }
    //牌桌数据设置完毕通知事件
    public class PersonalRoomDataEvent
    {
        public delegate void OnPlayerTimeOver(CMD_S_FriendOutTime timeover);
        public event OnPlayerTimeOver _eventOnPlayerTimeOver;
        /// <summary>
        /// The null check skips the call when nothing has subscribed. Calling a null event delegate
        /// would throw NullReferenceException.
        /// </summary>
        public void OnPlayerTimeOverEvent(CMD_S_FriendOutTime timeover)
        {
            if (_eventOnPlayerTimeOver != null)
            {
                _eventOnPlayerTimeOver(timeover);
            }
        }
        //房间规则
        public delegate void OnRoomRule(CMD_S_FriendRule _rule);
        public event OnRoomRule _eventOnRoomRule;
        /// <summary>
        /// Raises the rule event with the parsed rule. As with the time-out event, it does nothing
        /// when no handler is attached.
        /// </summary>
        public void On_eventOnRoomRuleEvent(CMD_S_FriendRule _rule)
        {
            if (_eventOnRoomRule != null)
            {
                _eventOnRoomRule(_rule);
            }
        }
    }

    /// <summary>
    /// Created once with the singleton. Subscribers attach to this object, so replacing it would
    /// leave them attached to an object that is never raised.
    /// </summary>
    public PersonalRoomDataEvent _event = new PersonalRoomDataEvent();

    /// <summary>
    /// The module name, the relative file path and the scene name all return the same literal.
    /// Changing one of the three does not change the others.
    /// </summary>
    public string OnReturnModulName()
    {
        return "DaDaA";
    }

    public string OnReturnRelativeFilePath()
    {
        return "DaDaA";
    }

    public string OnReturnSceneName()
    {
        return "DaDaA";
    }




    /// <summary>
    /// Rebuilds the client table from a snapshot, chosen by cbGameStatus. Free status resets
    /// everything, play status restores a hand that is still in its show-A phases, and reconnect
    /// status restores card play. Any other status changes nothing. The method returns true in
    /// every case.
    /// </summary>
    public bool OnGameSceneMessage(byte cbGameStatus, ByteBuffer buf, byte[] buffer)
    {
        switch (cbGameStatus)
        {
            case DA_GameDefine.GAME_SCENE_FREE/*空闲状态*/:
                {
                    // The data reset and the UI reset come before the status is set. Otherwise the
                    // reset could overwrite the GAME_SCENE_FREE value written just after.
                    Singleton<DA_SceneDataMgr>.Instance.ResetData();
                    Singleton<DA_SceneUIMgr>.Instance.RestGameFrame();


                    Singleton<DA_SceneDataMgr>.Instance.GameStatus = DA_GameDefine.GAME_SCENE_FREE;

                    Debug.Log("<color=green>空闲状态</color>" + Time.deltaTime);

                }
                break;

            case DA_GameDefine.GAME_SCENE_PLAY/*游戏进行中*/:
                {

                    // The snapshot is parsed before anything is reset. The wait handlers called
                    // further down are passed the same buf but read nothing from it, so the
                    // buffer's read position does not matter to them.
                    CMD_S_StatusCall_DA pStatusCall = new CMD_S_StatusCall_DA(buf);

                    Singleton<DA_SceneDataMgr>.Instance.ResetData();
                    Singleton<DA_SceneUIMgr>.Instance.RestGameFrame();

                    Singleton<DA_SceneDataMgr>.Instance.ResetData();

                    Singleton<DA_SceneUIMgr>.Instance.SceneRecoderAppUI.ResetRecordCardAppData();

                    // The own chair is written into the data manager before the hand is sorted and
                    // shown, because both index cbHandCardCount with this chair.
                    int wMeChairID = DA_SceneRuntime.GetMeChairID();
                    Singleton<DA_SceneDataMgr>.Instance.wMeChairID = wMeChairID;


                    Singleton<DA_SceneDataMgr>.Instance.GameStatus = pStatusCall.cbGameStatus;
                    Singleton<DA_SceneDataMgr>.Instance.lCellScore = pStatusCall.lCellScore;

                    // In a match scene where NetworkManager.rc_Num is 0, the snapshot is treated
                    // as a fresh deal through OnMatchSubStart. The early return skips the DaA
                    // positions, auto flags and phase handling that follow.
                    if (Player.Instance.m_SceneType == SysConfig.NEW_ROOM_MATCH && NetworkManager.rc_Num==0)
                    {
                        Debug.Log("比赛");
                        OnMatchSubStart(pStatusCall);
                        return true;
                    }
                    Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0] = pStatusCall.wDaAPos[0];
                    Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[1] = pStatusCall.wDaAPos[1];


                    // A DaA card of 0 in the snapshot is stored as 0xff. OnSubShowACard tests
                    // cbDaACard against 0xff to tell a first show from a second one, so this
                    // marker must stay in sync with the GameLogic value set beside it.
                    if (pStatusCall.cbDaACard != 0)
                    {
                        Singleton<DA_SceneDataMgr>.Instance.cbDaACard = pStatusCall.cbDaACard;
                        Singleton<DA_SceneDataMgr>.Instance.GameLogic.SetMainDaAValue(pStatusCall.cbDaACard);
                    }
                    else
                    {
                        Singleton<DA_SceneDataMgr>.Instance.cbDaACard = 0xff;
                        Singleton<DA_SceneDataMgr>.Instance.GameLogic.SetMainDaAValue(0xff);
                    }

                    // Loops over server chairs. SwitchChairID turns each server chair into a view
                    // seat index. The seat UI may be null for empty seats, so only the data arrays
                    // are written unconditionally.
                    for (int i = 0; i < DA_GameDefine.GAME_PLAYER; i++)
                    {
                        Singleton<DA_SceneDataMgr>.Instance.bAutoStatus[i] = pStatusCall.bAutoStatus[i];

                        Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[i] = pStatusCall.cbHandCardCount[i];

                        int nViewChairId = DA_SceneRuntime.SwitchChairID(i);

                        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairId] != null)
                        {
                            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairId].OnEventAuto(pStatusCall.bAutoStatus[i]);
                            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairId].SetHandCardCount(pStatusCall.cbHandCardCount[i], false);
                        }
                    }
                    // The whole fixed-size hand array is copied, but the sort and the display
                    // below use only the first cbHandCardCount[wMeChairID] entries. Bytes past
                    // that count are ignored.
                    for (byte i = 0; i < DA_GameDefine.GAME_HAND_COUNT; i++)
                    {
                        Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i] = pStatusCall.cbHandCardData[i];
                    }
                    //整理手上牌
                    Singleton<DA_SceneDataMgr>.Instance.GameLogic.SortCardList(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData, Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[wMeChairID], 0);
                    Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.SetCardData(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData, Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[wMeChairID]);



                    // Re-enters the same wait handlers that live phase messages use, so the
                    // timers, buttons and waiting labels end up as they would in an uninterrupted
                    // hand.
                    if (pStatusCall.cbGameStatus == DA_GameDefine.GAME_SCENE_SHOW_CI_A)
                    {
                        //亮次A的状态
                        OnSubWaitShowCiA(buf);


                        //A已经被人亮了
                        Singleton<DA_SceneDataMgr>.Instance.bMingDa = pStatusCall.m_bMingDa;

                        // Both DaA positions on one chair means one player holds both A cards. In
                        // this path the base is always 16. For example, wDaAPos {2,2} gives bDuDa
                        // true and base 16, while {2,0} gives bDuDa false and leaves nDuBase as it
                        // was.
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
                    else if (pStatusCall.cbGameStatus == DA_GameDefine.GAME_SCENE_SHOW_A)
                    {
                        OnSubWaitShowA(buf);
                    }
                    else if (pStatusCall.cbGameStatus == DA_GameDefine.GAME_SCENE_FAN_A)
                    {
                        OnSubWaitFanA(buf);
                    }
                    else if (pStatusCall.cbGameStatus == DA_GameDefine.GAME_SCENE_PLAY)
                    {
                        // A plain play status only turns the show-A waiting indicator on. No timer
                        // is started here.
                        Singleton<DA_SceneUIMgr>.Instance.SetWaitShowA(true);
                    }
                }
                break;
            case DA_GameDefine.GAME_SCENE_RECONNECT/*用户断线重连*/:
                {

                    // The reconnect snapshot has its own message type, carrying turn data, the win
                    // order and each chair's hand count.
                    CMD_S_StatusPlay_DA pStartPlay = new CMD_S_StatusPlay_DA(buf);
                    Debug.Log("用户断线重连");

                    int wMeChairID = DA_SceneRuntime.GetMeChairID();

                    // The own chair is stored before ResetData and RestGameFrame, then used
                    // throughout this case to index hand counts and decide whose turn it is.
                    Singleton<DA_SceneDataMgr>.Instance.wMeChairID = wMeChairID;

                    Singleton<DA_SceneDataMgr>.Instance.ResetData();
                    Singleton<DA_SceneUIMgr>.Instance.RestGameFrame();


                    // Puts the card recorder into its offline state for the reconnect.
                    Singleton<DA_SceneUIMgr>.Instance.SceneRecoderAppUI.SetOffLineState(true);

                    // GAME_SCENE_BANKER is the status OnSubBeginOutCard sets when card play
                    // starts. OnSubShowACard checks it to keep a second A show from becoming a
                    // bright one (bMingDa).
                    Singleton<DA_SceneDataMgr>.Instance.GameStatus = DA_GameDefine.GAME_SCENE_BANKER;

                    Singleton<DA_SceneDataMgr>.Instance.wCurrentUser = pStartPlay.wCurrentUser;
                    Singleton<DA_SceneDataMgr>.Instance.lCellScore = pStartPlay.lCellScore;
                    Singleton<DA_SceneDataMgr>.Instance.cbDaACard = pStartPlay.cbDaACard;

                    Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0] = pStartPlay.wDaAPos[0];
                    Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[1] = pStartPlay.wDaAPos[1];

                    Singleton<DA_SceneDataMgr>.Instance.GameLogic.SetMainDaAValue(pStartPlay.cbDaACard);

                    //是否明打
                    if (Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0] != DA_GameDefine.INVALID_CHAIR)
                    {
                        // The colour passed to the view is the GetCardColor result shifted right
                        // by four bits; for example, a result of 0x30 becomes 3. Each position is
                        // shown only when it is not INVALID_CHAIR.
                        Singleton<DA_SceneUIMgr>.Instance.SetDaAColor((byte)(Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardColor(pStartPlay.cbDaACard) >> 4), Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0]);
                    }
                    if (Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[1] != DA_GameDefine.INVALID_CHAIR)
                    {
                        Singleton<DA_SceneUIMgr>.Instance.SetDaAColor((byte)(Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardColor(pStartPlay.cbDaACard) >> 4), Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[1]);
                    }

                    for (int i = 0; i < DA_GameDefine.GAME_PLAYER; i++)
                    {
                        Singleton<DA_SceneDataMgr>.Instance.bAutoStatus[i] = pStartPlay.bAutoStatus[i];

                        //通用数据
                        Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[i] = pStartPlay.cbHandCardCount[i];
                        // wWinOrder holds chair IDs by finishing place. Index 0 is the first chair
                        // to empty its hand, and only the first wWinCount entries are meaningful.
                        Singleton<DA_SceneDataMgr>.Instance.wWinOrder[i] = pStartPlay.wWinOrder[i];
                    }

                    Singleton<DA_SceneDataMgr>.Instance.wWinCount = pStartPlay.wWinCount;

                    Singleton<DA_SceneDataMgr>.Instance.bMingDa = pStartPlay.bMingDa;

                    // The solo base differs between the two kinds of hand. When bMingDa is true
                    // and both positions are equal, the base is 16. When bMingDa is false, both
                    // positions must be valid and equal, and the base is 8. For example, dark
                    // {1,1} gives 8, and dark with one INVALID_CHAIR gives bDuDa false.
                    if (Singleton<DA_SceneDataMgr>.Instance.bMingDa)
                    {
                        if (pStartPlay.wDaAPos[0] == pStartPlay.wDaAPos[1])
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
                        if (pStartPlay.wDaAPos[0] != DA_GameDefine.INVALID_CHAIR && pStartPlay.wDaAPos[1] != DA_GameDefine.INVALID_CHAIR && pStartPlay.wDaAPos[0] == pStartPlay.wDaAPos[1])
                        {
                            Singleton<DA_SceneDataMgr>.Instance.bDuDa = true;
                            Singleton<DA_SceneDataMgr>.Instance.nDuBase = 8;
                        }
                        else
                        {
                            Singleton<DA_SceneDataMgr>.Instance.bDuDa = false;
                        }
                    }

                    Singleton<DA_SceneUIMgr>.Instance.SceneAnteUI.UpdateGameView();



                    // The turn state is restored before the own-turn checks below, because
                    // VerdictOutCard, VerdictPassCard and VerdictTakeCard judge the hand against
                    // the cards currently on the table.
                    Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount = pStartPlay.cbTurnCardCount;
                    Singleton<DA_SceneDataMgr>.Instance.cbTurnCardType = pStartPlay.cbTurnCardType;
                    Singleton<DA_SceneDataMgr>.Instance.wTurnWiner = pStartPlay.wTurnWiner;
                    Debug.Log("上次出牌玩家：" + Singleton<DA_SceneDataMgr>.Instance.wTurnWiner);

                    for (byte i = 0; i < DA_GameDefine.GAME_HAND_COUNT; i++)
                    {
                        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardData[i] = pStartPlay.cbTurnCardData[i];
                        Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i] = pStartPlay.cbHandCardData[i];
                    }



                    // The last played cards are redrawn at the seat of the turn winner. The
                    // hand-count update is guarded by the range check because it indexes
                    // cbHandCardCount with wTurnWiner cast to a byte.
                    int viewID = DA_SceneRuntime.SwitchChairID(pStartPlay.wTurnWiner);

                    if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[viewID] != null)
                    {
                        Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[viewID].OnEventOutCard(Singleton<DA_SceneDataMgr>.Instance.cbTurnCardData, Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount);

                        if (pStartPlay.wTurnWiner != DA_GameDefine.INVALID_CHAIR && pStartPlay.wTurnWiner < DA_GameDefine.GAME_PLAYER)
                        {
                            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[viewID].SetHandCardCount(Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[(byte)pStartPlay.wTurnWiner], false);
                        }
                    }



                    // Only the own chair's count of entries is sorted, then handed to the card UI.
                    // Sorting must come first so the drawn order matches the data order.
                    Singleton<DA_SceneDataMgr>.Instance.GameLogic.SortCardList(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData, Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[wMeChairID], 0);
                    Debug.Log("自己的手牌数：" + Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[wMeChairID]);

                    Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.SetCardData(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData, Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[wMeChairID]);

                    if (Singleton<DA_SceneUIMgr>.Instance.GameMainUI != null)
                    {
                        // The cards are redrawn only when the UI hand list and the data disagree
                        // on the count, so a view that already holds the right number of cards is
                        // not redealt.
                        if (Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.HandCardList.Count != Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[wMeChairID])
                        {
                            //发牌
                            Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.DrawCardControl();
                        }
                        Debug.Log("断线重连发牌");
                    }



                    //当前玩家处理
                    int nCurUser = DA_SceneRuntime.SwitchChairID(pStartPlay.wCurrentUser);
                    if (pStartPlay.wCurrentUser != DA_GameDefine.INVALID_CHAIR)
                    {
                        if (Singleton<DA_SceneDataMgr>.Instance.wCurrentUser == wMeChairID)
                        {
                            // With bStustee set, the player takes no action. A two-unit
                            // IDT_AUTOMATIC timer for the own chair drives the move instead of
                            // showing the out-card frame.
                            if (Singleton<DA_SceneDataMgr>.Instance.bStustee)
                            {
                                Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(DA_TimerID.IDT_AUTOMATIC, 2, wMeChairID);
                                //自动处理
                            }
                            else
                            {
                                bool bCanOutCard = true;
                                if (Singleton<DA_SceneUIMgr>.Instance.GameMainUI != null)
                                {
                                    // The hint button is on when the player can either play over
                                    // the table or take cards. nopass comes from VerdictPassCard
                                    // and is passed as the frame's third flag.
                                    var train = false;
                                    var nopass = Singleton<DA_SceneDataMgr>.Instance.VerdictPassCard();
                                    if (Singleton<DA_SceneDataMgr>.Instance.VerdictOutCard() || Singleton<DA_SceneDataMgr>.Instance.VerdictTakeCard())
                                    {
                                        //提示按钮
                                        train = true;
                                    }
                                    Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(true, train, nopass);
                                    // With no card to play no turn timer starts; the seats below are still restored.
                                    bCanOutCard = Singleton<DA_SceneDataMgr>.Instance.IsCanOutCard();
                                }
                                else
                                {
                                    // Without a main game UI only the out-card button is enabled.
                                    // bCanOutCard keeps its true value, so the turn timer still
                                    // starts below.
                                    Singleton<DA_SceneUIMgr>.Instance.SetOutCardBtn(true);

                                }
                                if (bCanOutCard)
                                {
                                    Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(DA_TimerID.IDT_OUT_CARD, DA_GameDefine.DA_WaitOutCardTime2, wMeChairID);
                                    if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nCurUser] != null)
                                    {
                                        Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nCurUser].ShowTimeCount(DA_GameDefine.DA_WaitOutCardTime2);
                                    }
                                }
                            }

                        }
                        else
                        {
                            // On another player's turn the out-card timer is keyed to that chair,
                            // and its countdown is shown on their seat.
                            Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(DA_TimerID.IDT_OUT_CARD, DA_GameDefine.DA_WaitOutCardTime2, Singleton<DA_SceneDataMgr>.Instance.wCurrentUser);
                            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nCurUser] != null)
                            {
                                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nCurUser].ShowTimeCount(DA_GameDefine.DA_WaitOutCardTime2);
                            }
                        }
                    }

                    //胜利者
                    for (byte i = 0; i < DA_GameDefine.GAME_PLAYER; i++)
                    {
                        int viewIDFinish = DA_SceneRuntime.SwitchChairID(i);
                        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[viewIDFinish] != null)
                        {
                            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[viewIDFinish].SetHandCardCount(pStartPlay.cbHandCardCount[i], false);
                        }
                        if (pStartPlay.wWinOrder[i] != 0xff && pStartPlay.wWinCount > i)
                        {
                            int winOrder = DA_SceneRuntime.SwitchChairID(pStartPlay.wWinOrder[i]);
                            Singleton<DA_SceneUIMgr>.Instance.SetUserWinOrder(winOrder, i);
                        }
                    }
                }
                break;

        }

        return true;
    }

    /// <summary>
    /// Dispatches by sub-command ID and returns the handler's result. An unknown ID returns true
    /// without touching any state.
    /// </summary>
    public bool OnGameMessage(int subID, ByteBuffer buf, byte[] buffer, int wDataSize, ref bool reset)
    {
        if (_OnGameMessageDic.ContainsKey(subID))
            return _OnGameMessageDic[subID](buf);
        return true;
    }

    /// <summary>
    /// Forwards a stand-up to the scene data, keyed by chair and user ID.
    /// </summary>
    public void OnUserFreeStatus(CMD_GR_UserStatus userInfo)
    {
        Singleton<DA_SceneDataMgr>.Instance.OnUserStandUp(userInfo.wChairID, userInfo.dwUserID);
    }
    public void OnOrtherUserJoin(tagUserInfoHead userinfo)
    {
        Singleton<DA_SceneDataMgr>.Instance.OnUserSitDown(userinfo);
    }

    /// <summary>
    /// Only the local user's ready raises a room-state event: Playing once the rule's current round
    /// is above 0, otherwise Init. The round comes from _friendRule, which keeps its default value
    /// until OnSubFriendRule arrives. The scene data is told about every user's ready.
    /// </summary>
    public void OnUserReady(int mChairID,int mUserID)
    {
        if (mUserID==Player.Instance.dwUserID)
        {
            if (_data._friendRule.m_iCurRound>0)
            {
                Player.Instance.personalRoomData._event.OnGameStateEvent(PersonalRoomData.PersonalGameState.Playing);
            }else
            {
                Player.Instance.personalRoomData._event.OnGameStateEvent(PersonalRoomData.PersonalGameState.Init);
            }
        }
    
        Singleton<DA_SceneDataMgr>.Instance.OnUserReady(mChairID, mUserID);
    }

    /// <summary>
    /// Updates the match order display, then copies the new score onto the first listed player with
    /// a matching user ID. The score view is refreshed whether or not a match was found.
    /// </summary>
    public void OnMatchOrderData(tagOrderData orderData)
    {
        Singleton<DA_SceneUIMgr>.Instance.SetMatchOrder(orderData);
        for (byte i = 0; i < DA_GameDefine.GAME_PLAYER; i++)
        {
            if (Singleton<DA_SceneDataMgr>.Instance.PlayerList[i] != null && Singleton<DA_SceneDataMgr>.Instance.PlayerList[i].dwUserID == orderData.dwUserID)
            {
                Singleton<DA_SceneDataMgr>.Instance.PlayerList[i].lScore = orderData.lScore;
                break;
            }
        }
        Singleton<DA_SceneUIMgr>.Instance.UpdateUserScore();
    }

    //比赛提示框
    public GameMatch OnGetMatchPanel()
    {
        if (Singleton<DA_SceneUIMgr>.Instance.PanelMatch == null)
        {
            return null;
        }
        return Singleton<DA_SceneUIMgr>.Instance.PanelMatch;
    }

    /// <summary>
    /// Forwards to the UI manager to show the match reward.
    /// </summary>
    public void OnShowMatchReward()
    {
        Singleton<DA_SceneUIMgr>.Instance.ShowMatchReward();
    }



    /// <summary>
    /// Applies a score update to the first seated player with the same user ID and stops at that
    /// match. The whole score display is refreshed even when no player matched.
    /// </summary>
    public void UpdateUserScore(CMD_GR_UserScore UserScore)
    {
        for (byte i = 0; i < DA_GameDefine.GAME_PLAYER; i++)
        {
            if (Singleton<DA_SceneDataMgr>.Instance.PlayerList[i] != null && Singleton<DA_SceneDataMgr>.Instance.PlayerList[i].dwUserID == UserScore.dwUserID)
            {
                Singleton<DA_SceneDataMgr>.Instance.PlayerList[i].lScore = UserScore.UserScore.lScore;
                Debug.LogFormat("<color>更新用户积分： score ={0}  name={1} </color>", UserScore.UserScore.lScore, Singleton<DA_SceneDataMgr>.Instance.PlayerList[i].StrNickName);
                break;
            }
        }
        Singleton<DA_SceneUIMgr>.Instance.UpdateUserScore();
    }
    /************************************************************************/
    /* 消息处理                                                              */
    /************************************************************************/
    /// <summary>
    /// 游戏开始
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    bool OnSubGameStart(ByteBuffer buffer)
    {
        CMD_S_GameStart_DA pGameStart = new CMD_S_GameStart_DA(buffer);
        Singleton<DA_SceneDataMgr>.Instance.ResetData();
        Singleton<DA_SceneUIMgr>.Instance.SceneRecoderAppUI.ResetRecordCardAppData();
        Singleton<DA_SceneDataMgr>.Instance.wMeChairID = Player.Instance.nSeatID;
        Singleton<DA_SceneDataMgr>.Instance.GameStatus = DA_GameDefine.GAME_SCENE_PLAY;
        Player.Instance.personalRoomData._event.OnGameStateEvent(PersonalRoomData.PersonalGameState.Playing);
        //更新框参数
        Singleton<DA_SceneDataMgr>.Instance.OnSubGameStart();
        Singleton<DA_SceneDataMgr>.Instance.lCellScore = pGameStart.lCellScore;
        Singleton<DA_SceneDataMgr>.Instance.wTimeOutCount = 0;
        Singleton<DA_SceneDataMgr>.Instance.wCurrentUser = pGameStart.wCurrentUser;
        Singleton<DA_SceneDataMgr>.Instance.cbDaACard = 0xff;
        Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0] = 0xff;
        Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[1] = 0xff;
        Singleton<DA_SceneDataMgr>.Instance.bSelectShowA = false;
        Singleton<DA_SceneDataMgr>.Instance.GameLogic.SetMainDaAValue(0xff);


        // Both ante flags are false at the start, so the ante view shows neither a bright nor a
        // solo hand until an A is shown.
        Singleton<DA_SceneUIMgr>.Instance.SceneAnteUI.UpdateGameAnteInfo(false, false);
        //设置胜利的
        Singleton<DA_SceneDataMgr>.Instance.wWinCount = 0;
        for (byte i = 0; i < DA_GameDefine.GAME_PLAYER; i++)
        {
            Singleton<DA_SceneDataMgr>.Instance.wWinOrder[i] = 0;
        }

        //自己的椅子号
        int x_chairId = Player.Instance.nSeatID;


        // Calls with INVALID_CHAIR and 0xff clear the DaA colour, the shown A and the finishing
        // places on every seat.
        Singleton<DA_SceneUIMgr>.Instance.SetDaAColor(0xff, DA_GameDefine.INVALID_CHAIR);
        Singleton<DA_SceneUIMgr>.Instance.SetUserShowA(DA_GameDefine.INVALID_CHAIR, 0xff, false);
        Singleton<DA_SceneUIMgr>.Instance.SetUserWinOrder(DA_GameDefine.INVALID_CHAIR, 0);


        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount = 0;
        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardType = 0;
        //清除以前的牌
        for (byte i = 0; i < DA_GameDefine.GAME_HAND_COUNT; i++)
        {
            Singleton<DA_SceneDataMgr>.Instance.cbTurnCardData[i] = 0;
            Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i] = 0;
        }

        //抓牌数
        for (byte i = 0; i < DA_GameDefine.GAME_PLAYER; i++)
        {
            // The data gets the real dealt counts while each seat's displayed count is set to 0.
            // The count shown on screen is raised later, not here.
            Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[i] = pGameStart.cbHandCardCount[i];

            Debug.Log(string.Format("初始牌数：{0} ---{1}", i, pGameStart.cbHandCardCount[i]));

            int nViewChairId = DA_SceneRuntime.SwitchChairID(i);

            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairId].SetHandCardCount(0, false);
        }

        //自己的手牌
        for (byte i = 0; i < pGameStart.cbHandCardCount[Player.Instance.nSeatID]; i++)
        {
            Debug.Log(string.Format("自己的牌{0}", pGameStart.cbCardData[i]));
        }
        //整理手牌
        DA_SceneRuntime.Instance.CopyMemory(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData, pGameStart.cbCardData, DA_GameDefine.GAME_HAND_COUNT);
        Singleton<DA_SceneDataMgr>.Instance.DispatchUserCard(pGameStart.cbCardData, pGameStart.cbHandCardCount, pGameStart.wHeader);
        Singleton<DA_SceneDataMgr>.Instance.GameLogic.SortCardList(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData, Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[x_chairId], 0);
        return true;
    }

    /// <summary>
    /// 等待亮A
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    bool OnSubWaitShowA(ByteBuffer buffer)
    {
        //亮牌状态
        Singleton<DA_SceneDataMgr>.Instance.GameStatus = DA_GameDefine.GAME_SCENE_SHOW_A;
        Singleton<DA_SceneUIMgr>.Instance.SetWaitShowA(true);
        Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(DA_TimerID.IDT_SHOW_CARD, DA_GameDefine.DA_WaitSHOWCardTime2, DA_GameDefine.INVALID_CHAIR);
        return true;
    }


    /// <summary>
    /// 等待翻A
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    bool OnSubWaitFanA(ByteBuffer buffer)
    {
        //隐藏亮牌按钮
        Singleton<DA_SceneUIMgr>.Instance.SetUserShowA(DA_GameDefine.INVALID_CHAIR, 0xff, false);
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveShowCardFrame(false, false, false, false, false);
        Singleton<DA_SceneUIMgr>.Instance.SetWaitShowA(false);
        Singleton<DA_SceneUIMgr>.Instance.SetWaitTimeCount(0, false);
        Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(DA_TimerID.IDT_SHOW_CARD);

        int x_chairId = Player.Instance.nSeatID;
        //是否能翻大A
        bool train = false;

        // Looks for two identical cards of value 1 side by side in the own hand, skipping the DaA
        // card itself. The side-by-side test relies on the hand being sorted, so equal bytes are
        // adjacent. For example, two equal cards at slots 4 and 5 turn the flip frame on.
        for (byte i = 0; i < Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[x_chairId]; i++)
        {
            //获取牌的数值
            byte value = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardValue(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i]);
            if (value != 1) continue;
            if (Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i] == Singleton<DA_SceneDataMgr>.Instance.cbDaACard) continue;
            // The i + 1 bound stops the pair test from reading past the counted cards. The last
            // counted card has no neighbour and is never matched.
            if (i + 1 < Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[x_chairId] && Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i + 1] == Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i])
            {
                train = true;
                break;
            }
        }
        if (train)
        {
            Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveFanDaAFrame(true);
        }

        Singleton<DA_SceneDataMgr>.Instance.GameStatus = DA_GameDefine.GAME_SCENE_FAN_A;
        Singleton<DA_SceneUIMgr>.Instance.SetWaitFanA(true);
        Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(DA_TimerID.IDT_SHOW_CARD_Ci, DA_GameDefine.DA_WaitSHOWCardTime2, DA_GameDefine.INVALID_CHAIR);
        Singleton<DA_SceneUIMgr>.Instance.SetWaitTimeCount(6, true);
        return true;
    }

    /// <summary>
    /// 等待亮次A
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    bool OnSubWaitShowCiA(ByteBuffer buffer)
    {
        Singleton<DA_SceneDataMgr>.Instance.SortListCard();
        Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.SortList();

        Singleton<DA_SceneUIMgr>.Instance.SetUserShowA(DA_GameDefine.INVALID_CHAIR, 0xff, false);

        int x_chairId = Player.Instance.nSeatID;
        bool train = false;

        //找  自己的手上是否有A
        if (Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0] != x_chairId)
        {
            for (byte i = 0; i < Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[x_chairId]; i++)
            {
                if (Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i] == Singleton<DA_SceneDataMgr>.Instance.cbDaACard)
                {
                    train = true;
                    break;
                }
            }
        }
        else
        {
            byte count = 0;
            for (byte i = 0; i < Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[x_chairId]; i++)
            {
                if (Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i] == Singleton<DA_SceneDataMgr>.Instance.cbDaACard)
                {
                    count++;
                    if (count == 2)
                    {
                        train = true;
                        break;
                    }
                }
            }
        }



        // The phase status and the IDT_SHOW_CARD_A timer are set before the button is offered.
        // OnSubBeginOutCard kills this timer and closes the frame when play starts.
        Singleton<DA_SceneDataMgr>.Instance.GameStatus = DA_GameDefine.GAME_SCENE_SHOW_CI_A;
        Singleton<DA_SceneUIMgr>.Instance.SetWaitShowCiA(true);
        Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(DA_TimerID.IDT_SHOW_CARD_A, DA_GameDefine.DA_WaitSHOWCardTime2, DA_GameDefine.INVALID_CHAIR);
        Singleton<DA_SceneUIMgr>.Instance.SetWaitTimeCount(6, true);
        if (train)
        {
            Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveShowCiAFrame(true);
        }
        return true;
    }

    /// <summary>
    /// 发最后牌
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    bool OnSubSendLastCard(ByteBuffer buffer)
    {
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveFanDaAFrame(false);
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveShowCardFrame(false, false, false, false, false);
        Singleton<DA_SceneUIMgr>.Instance.SetWaitFanA(false);
        Singleton<DA_SceneUIMgr>.Instance.SetWaitShowA(false);
        Singleton<DA_SceneUIMgr>.Instance.SetWaitTimeCount(0, false);
        Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(DA_TimerID.IDT_SHOW_CARD);
        Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(DA_TimerID.IDT_SHOW_CARD_Ci);

        int x_chairId = Player.Instance.nSeatID;

        CMD_S_Send_LastCard_DA pLastCard = new CMD_S_Send_LastCard_DA(buffer);
        // The last card is written into the final counted slot of the own hand, so the count must
        // already include it. For example, a count of 10 puts the card at index 9.
        Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[x_chairId] - 1] = pLastCard.cbLastCard;
        Debug.Log("最后一张牌：" + pLastCard.cbLastCard);
        Singleton<DA_SceneUIMgr>.Instance.SendLastCard(pLastCard.cbLastCard);

        return true;
    }

    /// <summary>
    /// 开始出牌
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    bool OnSubBeginOutCard(ByteBuffer buffer)
    {
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveShowCiAFrame(false);
        Singleton<DA_SceneUIMgr>.Instance.SetWaitShowCiA(false);
        Singleton<DA_SceneUIMgr>.Instance.SetWaitTimeCount(0, false);
        Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(DA_TimerID.IDT_SHOW_CARD_A);

        Singleton<DA_SceneUIMgr>.Instance.SetUserShowA(DA_GameDefine.INVALID_CHAIR, 0xff, false);
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.SetRecordCardBtn(true);
        Singleton<DA_SceneUIMgr>.Instance.UpdateGameView();

        Singleton<DA_SceneDataMgr>.Instance.SortListCard();
        Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.SortList();


        Singleton<DA_SceneDataMgr>.Instance.GameStatus = DA_GameDefine.GAME_SCENE_BANKER;

        //用户出牌
        CMD_S_BeginOutCardStruct_DA pBeginOutCard = new CMD_S_BeginOutCardStruct_DA(buffer);


        int wMeChairID = DA_SceneRuntime.GetMeChairID();
        int nViewChairID = DA_SceneRuntime.SwitchChairID(pBeginOutCard.wCurrentUser);

        Singleton<DA_SceneDataMgr>.Instance.wCurrentUser = pBeginOutCard.wCurrentUser;
        //控制自已的出牌界面
        if (pBeginOutCard.wCurrentUser == wMeChairID)
        {
            if (!Singleton<DA_SceneDataMgr>.Instance.bStustee)
            {
                // At the first lead there is nothing on the table to pass against, so the frame's
                // third flag is fixed to false and only VerdictOutCard decides the hint.
                bool train = Singleton<DA_SceneDataMgr>.Instance.VerdictOutCard();
                Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(true, train, false);
            }
            else
            {
                Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(DA_TimerID.IDT_AUTOMATIC, 2, wMeChairID);
            }
        }

        if (pBeginOutCard.wCurrentUser != DA_GameDefine.INVALID_CHAIR)
        {
            Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(DA_TimerID.IDT_OUT_CARD, DA_GameDefine.DA_WaitOutCardTime2, pBeginOutCard.wCurrentUser);
            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID].ShowTimeCount(DA_GameDefine.DA_WaitOutCardTime2);
            }
        }

        //玩家记牌器更新手牌
        Singleton<DA_SceneUIMgr>.Instance.SceneRecoderAppUI.UpdateCardData(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData, Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[wMeChairID], false);

        //游戏开始音效(开始出牌音效)
        Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_BegingOutCard);
        Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(Singleton<DA_SceneDataMgr>.Instance.wCurrentUser, AnimationType.Think_0);
        return true;
    }

    /// <summary>
    /// 用户出牌
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    bool OnSubOutCard(ByteBuffer buffer)
    {
        CMD_S_OutCard_DA pOutCard = new CMD_S_OutCard_DA(buffer);

        int wMeChairID = DA_SceneRuntime.GetMeChairID();
        int nViewChairID = DA_SceneRuntime.SwitchChairID(pOutCard.wOutCardUser);


        Singleton<DA_SceneDataMgr>.Instance.isTakeCard = false;

        //删除出牌计时器
        Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(DA_TimerID.IDT_OUT_CARD, pOutCard.wOutCardUser);
        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID] != null)
        {
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID].ShutDownTimeCount();
        }

        if (pOutCard.wOutCardUser == wMeChairID)
        {
            //控制自已的出牌界面
            if (Singleton<DA_SceneUIMgr>.Instance.GameMainUI != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(false, true, true);
            }
        }

        //清除提示数据
        Singleton<DA_SceneDataMgr>.Instance.ClearPromptList();


        //自己出牌时不应该减
        if (pOutCard.wOutCardUser != wMeChairID)
        {
            Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[pOutCard.wOutCardUser] -= pOutCard.cbCardCount;
        }


        //牌打完了
        if (Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[pOutCard.wOutCardUser] == 0)
        {
            short wWinCount = Singleton<DA_SceneDataMgr>.Instance.wWinCount;
            Singleton<DA_SceneDataMgr>.Instance.wWinOrder[wWinCount] = pOutCard.wOutCardUser;
            Debug.Log(string.Format("<color=red>牌出完拉！  名次 wViewChairID= {0}   wWinCount = {1}</color>", nViewChairID, wWinCount));
            Singleton<DA_SceneUIMgr>.Instance.SetUserWinOrder(nViewChairID, wWinCount);

            Singleton<DA_SceneDataMgr>.Instance.wWinCount++;

            //收拍
            Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(DA_TimerID.IDT_PASS_CARD, DA_GameDefine.DA_PassCardTime2, pOutCard.wOutCardUser);

        }

        // A turn count of 0 means the previous turn was cleared by a turn-over pass. The table
        // cards are then wiped for every other seat that still holds cards.
        if (Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount == 0)
        {
            for (byte i = 0; i < DA_GameDefine.GAME_PLAYER; i++)
            {
                if (i != pOutCard.wOutCardUser && Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[i] > 0)
                {
                    int viewIDN = DA_SceneRuntime.SwitchChairID(i);
                    if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[viewIDN] != null)
                    {
                        Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[viewIDN].ClearOutCardData();
                    }
                }
            }
        }


        //出牌信息
        var wTurnWiner = Singleton<DA_SceneDataMgr>.Instance.wTurnWiner;
        var cbTurnCardType = Singleton<DA_SceneDataMgr>.Instance.cbTurnCardType;

        Singleton<DA_SceneDataMgr>.Instance.wCurrentUser = pOutCard.wCurrentUser;
        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount = pOutCard.cbCardCount;
        Singleton<DA_SceneDataMgr>.Instance.wTurnWiner = pOutCard.wOutCardUser;
        for (int i = 0; i < pOutCard.cbCardCount; i++)
        {
            Singleton<DA_SceneDataMgr>.Instance.cbTurnCardData[i] = pOutCard.cbCardData[i];
        }

        //获取牌型
        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardType = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardType(pOutCard.cbCardData, pOutCard.cbCardCount);




        //自己出牌时不应该播放自己的音效动画
        if (pOutCard.wOutCardUser != wMeChairID)
        {
            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID].OnEventOutCard(pOutCard.cbCardData, pOutCard.cbCardCount);
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID].SetHandCardCount(Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[pOutCard.wOutCardUser], false);
            }
            byte cType = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardType(pOutCard.cbCardData, pOutCard.cbCardCount);
            // Types at or above CT_BOMB_TONGHUA get the special play animation and the second play
            // pose. All lower types get the plain play pose.
            if (cType >= DA_GameDefine.CT_BOMB_TONGHUA)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayOutCardAnim(cType, pOutCard.wOutCardUser);
                Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(pOutCard.wOutCardUser, AnimationType.PlayCard_2);

            }
            else
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(pOutCard.wOutCardUser, AnimationType.PlayCard);
            }
            // This branch runs only for other players' plays. The red screen therefore shows when
            // someone else beats the local player's cards with a type at or above
            // CT_BOMB_THREEAA11.
            if (wTurnWiner == wMeChairID && cType >= DA_GameDefine.CT_BOMB_THREEAA11)
            {
                Debug.Log("播放红屏特效***********************************");
                //游戏屏幕变红
                Singleton<DA_SceneUIMgr>.Instance.SceneSkillUIMgr.PlayRedScreenEft();
            }

            //出牌音效
            Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_OutCard);
            //音效
            Singleton<DA_SceneSoundPlay>.Instance.PlayOutCard(cType, pOutCard.cbCardData, pOutCard.cbCardCount, pOutCard.wOutCardUser);


            // When the old and the new turn types are both at or above CT_BOMB_THREEAA11, the
            // previous winner plays a hit animation. The local player uses BeHit2 and others use
            // BeHit.
            if (cbTurnCardType >= DA_GameDefine.CT_BOMB_THREEAA11 && cType >= DA_GameDefine.CT_BOMB_THREEAA11)
            {
                //被炸
                if (wTurnWiner == wMeChairID)
                {
                    Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(wTurnWiner, AnimationType.BeHit2);
                }
                else
                {
                    Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(wTurnWiner, AnimationType.BeHit);
                }
            }
        }

        if (Singleton<DA_SceneDataMgr>.Instance.wCurrentUser != DA_GameDefine.INVALID_CHAIR)
        {
            int nViewIndexCUr = DA_SceneRuntime.SwitchChairID(pOutCard.wCurrentUser);

            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewIndexCUr] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewIndexCUr].ShowTimeCount(DA_GameDefine.DA_WaitOutCardTime2);
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewIndexCUr].ClearOutCardData();
            }

            // On the local player's turn in auto mode, the countdown is stopped and the return
            // skips the out-card timer, because IDT_AUTOMATIC drives the move. Otherwise, when
            // IsCanOutCard is false, the method returns after showing the frame, so no out-card
            // timer starts.
            if (pOutCard.wCurrentUser == wMeChairID)
            {
                if (Singleton<DA_SceneDataMgr>.Instance.bStustee)
                {
                    Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewIndexCUr].ShutDownTimeCount();
                    Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(DA_TimerID.IDT_AUTOMATIC, 2, wMeChairID);
                    //自动处理
                    return true;
                }
                else
                {
                    var train = false;
                    var nopass = Singleton<DA_SceneDataMgr>.Instance.VerdictPassCard();
                    if (Singleton<DA_SceneDataMgr>.Instance.VerdictOutCard() || Singleton<DA_SceneDataMgr>.Instance.VerdictTakeCard())
                    {
                        //提示按钮
                        train = true;
                    }
                    Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(true, train, nopass);
                    if (!Singleton<DA_SceneDataMgr>.Instance.IsCanOutCard()) return true;
                }
            }
        }

        // The out-card timer and the thinking pose are reached only for other players' turns, or
        // for the local player when a card can be played.
        if (Singleton<DA_SceneDataMgr>.Instance.wCurrentUser != DA_GameDefine.INVALID_CHAIR)
        {
            Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(DA_TimerID.IDT_OUT_CARD, DA_GameDefine.DA_WaitOutCardTime2, pOutCard.wCurrentUser);
            //玩家思考的动作动画

            Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(Singleton<DA_SceneDataMgr>.Instance.wCurrentUser, AnimationType.Think_0);
        }

        return true;
    }

    /// <summary>
    /// 放弃出牌
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    bool OnSubPassCard(ByteBuffer buffer)
    {
        CMD_S_PassCard_DA pPassCard = new CMD_S_PassCard_DA(buffer);
        Debug.Log("收到放弃消息");
        int wMeChairID = DA_SceneRuntime.GetMeChairID();
        int nViewChairID = DA_SceneRuntime.SwitchChairID(pPassCard.wPassCardUser);
        Singleton<DA_SceneDataMgr>.Instance.isTakeCard = false;
        Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(DA_TimerID.IDT_OUT_CARD, pPassCard.wPassCardUser);

        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID] != null)
        {
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID].ShutDownTimeCount();
        }
        if (pPassCard.wPassCardUser == wMeChairID)
        {
            //控制自已的出牌界面
            if (Singleton<DA_SceneUIMgr>.Instance.GameMainUI != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(false, true, true);
            }
        }

        //清除提示数据
        Singleton<DA_SceneDataMgr>.Instance.ClearPromptList();


        //设置用户
        Singleton<DA_SceneDataMgr>.Instance.wCurrentUser = pPassCard.wCurrentUser;

        if (pPassCard.wPassCardUser != wMeChairID)
        {
            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID].OnEventPassCard();
            }
            //放弃音效
            Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_Pass);

            //性别辨别
            Singleton<DA_SceneSoundPlay>.Instance.PlaySingleSound(DA_SoundType.Sound_PassCard, pPassCard.wPassCardUser);

            Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(pPassCard.wPassCardUser, AnimationType.NotSend);
        }



        if (pPassCard.wCurrentUser != DA_GameDefine.INVALID_CHAIR)
        {
            int nViewIndexCur = DA_SceneRuntime.SwitchChairID(pPassCard.wCurrentUser);
            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewIndexCur] != null)
            {
                //如果是出牌人 清除桌上出牌的牌
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewIndexCur].ClearOutCardData();
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewIndexCur].ShowTimeCount(DA_GameDefine.DA_WaitOutCardTime2);
            }
        }
        // On turn over the turn count becomes 0, the winner becomes INVALID_CHAIR and the turn
        // cards are zeroed. The next OnSubOutCard sees a count of 0 and wipes the other seats'
        // table cards.
        if (pPassCard.cbTurnOver == 1)
        {
            Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount = 0;
            Singleton<DA_SceneDataMgr>.Instance.wTurnWiner = DA_GameDefine.INVALID_CHAIR;
            DA_SceneRuntime.ZeroMemory(Singleton<DA_SceneDataMgr>.Instance.cbTurnCardData);
        }

        if (pPassCard.wCurrentUser == wMeChairID)
        {
            // Same auto-mode handling as a play: seat slot 0 has its countdown stopped and
            // IDT_AUTOMATIC is set for the own chair, and the return skips the out-card timer.
            if (Singleton<DA_SceneDataMgr>.Instance.bStustee)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[0].ShutDownTimeCount();
                Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(DA_TimerID.IDT_AUTOMATIC, 2, wMeChairID);
                //自动处理
                return true;
            }
            else
            {
                var train = false;
                var nopass = Singleton<DA_SceneDataMgr>.Instance.VerdictPassCard();
                if (Singleton<DA_SceneDataMgr>.Instance.VerdictOutCard() || Singleton<DA_SceneDataMgr>.Instance.VerdictTakeCard())
                {
                    //提示按钮
                    train = true;
                }
                Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(true, train, nopass);
                if (!Singleton<DA_SceneDataMgr>.Instance.IsCanOutCard()) return true;
            }
        }

        if (Singleton<DA_SceneDataMgr>.Instance.wCurrentUser != DA_GameDefine.INVALID_CHAIR)
        {
            Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(DA_TimerID.IDT_OUT_CARD, DA_GameDefine.DA_WaitOutCardTime2, pPassCard.wCurrentUser);
            //玩家思考的动作动画
            Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(Singleton<DA_SceneDataMgr>.Instance.wCurrentUser, AnimationType.Think_0);
        }

        return true;
    }


    /// <summary>
    /// 取牌
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    bool OnSubTakeCard(ByteBuffer buffer)
    {
        CMD_S_TakeCard_DA pTakeCard = new CMD_S_TakeCard_DA(buffer);

        int wMeChairID = DA_SceneRuntime.GetMeChairID();
        int nViewChairID = DA_SceneRuntime.SwitchChairID(pTakeCard.wOutCardUser);
        int nViewChairID2 = DA_SceneRuntime.SwitchChairID(pTakeCard.wTakeUser);

        Singleton<DA_SceneDataMgr>.Instance.takeCardData = pTakeCard;
        Singleton<DA_SceneDataMgr>.Instance.isTakeCard = true;
        Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(DA_TimerID.IDT_OUT_CARD, pTakeCard.wOutCardUser);

        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID] != null)
        {
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID].ShutDownTimeCount();
        }

        if (pTakeCard.wOutCardUser == wMeChairID)
        {
            //控制自已的出牌界面
            if (Singleton<DA_SceneUIMgr>.Instance.GameMainUI != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(false, true, true);
            }
        }

        //清除提示数据
        Singleton<DA_SceneDataMgr>.Instance.ClearPromptList();

        //设置用户
        Singleton<DA_SceneDataMgr>.Instance.wCurrentUser = pTakeCard.wCurrentUser;
        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount = pTakeCard.cbCardCount;
        Singleton<DA_SceneDataMgr>.Instance.wTurnWiner = pTakeCard.wOutCardUser;

        DA_SceneRuntime.Instance.CopyMemory(Singleton<DA_SceneDataMgr>.Instance.cbTurnCardData, pTakeCard.cbCardData, pTakeCard.cbCardCount);

        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardType = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardType(pTakeCard.cbCardData, pTakeCard.cbCardCount);

        //出牌
        if (pTakeCard.wOutCardUser != wMeChairID)
        {
            // The taking player's count first drops by the cards played, then rises by the cards
            // taken. For example, 10 cards with 3 played and 2 taken ends at 9.
            Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[pTakeCard.wOutCardUser] -= pTakeCard.cbCardCount;
            //取牌
            Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[pTakeCard.wOutCardUser] += pTakeCard.cbTakeCout;

            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID].OnEventOutCard(pTakeCard.cbCardData, pTakeCard.cbCardCount);
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID].SetHandCardCount(Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[pTakeCard.wOutCardUser], false);
            }
            // The recorder is updated twice: with the played cards and flag false, then with the
            // taken cards and flag true.
            Singleton<DA_SceneUIMgr>.Instance.SceneRecoderAppUI.UpdateCardData(pTakeCard.cbCardData, pTakeCard.cbCardCount, false);
            Debug.Log("取的牌数：" + pTakeCard.cbTakeCout);
            Singleton<DA_SceneUIMgr>.Instance.SceneRecoderAppUI.UpdateCardData(pTakeCard.cbTakeData, pTakeCard.cbTakeCout, true);
            Debug.Log(string.Format("取牌的人：{0} 被取牌的人{1}", pTakeCard.wOutCardUser, pTakeCard.wTakeUser));

            byte cType = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardType(pTakeCard.cbCardData, pTakeCard.cbCardCount);
            Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_OutCard);
            //	动画
            Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(pTakeCard.wCurrentUser, AnimationType.PlayCard);

            Singleton<DA_SceneSoundPlay>.Instance.PlaySingleSound(DA_SoundType.Sound_Qi, pTakeCard.wOutCardUser);
        }

        return true;
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    bool OnSubGameEnd(ByteBuffer buffer)
    {
        CMD_S_GameEnd_DA pGameEnd = new CMD_S_GameEnd_DA(buffer);
        Singleton<DA_SceneDataMgr>.Instance.ClearingList.Clear();
        //填充名词
        for (byte i = 0; i < DA_GameDefine.GAME_PLAYER; i++)
        {
            Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(DA_TimerID.IDT_PASS_CARD, i);
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[i].OnClearPassCardUI();
        }

        Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(false, true, true);


        for (byte i = 0; i < DA_GameDefine.GAME_PLAYER; i++)
        {
            DA_tagScoreInfo ScoreInfo;
            ScoreInfo = new DA_tagScoreInfo();
            //设置名次
            ScoreInfo.m_ChairID = i;
            ScoreInfo.m_GameScore = pGameEnd.lGameScore[i];
            ScoreInfo.m_bTaoPoaFlag = pGameEnd.bTaoPaoFlag[i];

            // The finishing place is found by scanning the server's wWinOrder for this chair.
            // Chairs that still held cards get their place shown and stored here, while chairs
            // that emptied their hand were placed during OnSubOutCard. If no entry matches,
            // m_wWinOrder keeps its default.
            for (byte j = 0; j < DA_GameDefine.GAME_PLAYER; j++)
            {
                if (i == pGameEnd.wWinOrder[j])
                {
                    ScoreInfo.m_wWinOrder = j;
                    Debug.Log(string.Format("结算名次： {0} ---椅子号： {1} ---- 分数： {2}", j, i, pGameEnd.lGameScore[i]));

                    if (Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[i] != 0)
                    {
                        int viewIndexWin = DA_SceneRuntime.SwitchChairID(i);
                        Singleton<DA_SceneUIMgr>.Instance.SetUserWinOrder(viewIndexWin, j);
                        Singleton<DA_SceneDataMgr>.Instance.wWinOrder[j] = i;
                    }
                    break;
                }
            }

            if (i == Singleton<DA_SceneDataMgr>.Instance.wMeChairID)
            {
                ScoreInfo.m_StrUserName = Player.Instance.szNickName;
                ScoreInfo.m_nGender = Player.Instance.cbGender;
                ScoreInfo.m_bIsMySelf = true;
                Singleton<DA_SceneDataMgr>.Instance.cbWinType = pGameEnd.wWinType[i];
                // The win type is classified by range. Values above Gameresult_NULL and up to
                // Gameresult_LandWin_Three count as a win, values above Gameresult_LandWin_Three
                // count as a loss, and anything else plays the draw sound with no role animation.
                if (pGameEnd.wWinType[i] <= (byte)Gameresult.Gameresult_LandWin_Three && pGameEnd.wWinType[i] > (byte)Gameresult.Gameresult_NULL)
                {
                    Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_Win);
                    Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(i, AnimationType.Succeed);
                }
                else if (pGameEnd.wWinType[i] > (byte)Gameresult.Gameresult_LandWin_Three)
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
                for (byte j = 0; j < DA_GameDefine.GAME_PLAYER; j++)
                {
                    if (Singleton<DA_SceneDataMgr>.Instance.PlayerList[j] != null && Singleton<DA_SceneDataMgr>.Instance.PlayerList[j].wChairID == i)
                    {
                        ScoreInfo.m_nGender = Singleton<DA_SceneDataMgr>.Instance.PlayerList[j].cbGender;
                        ScoreInfo.m_StrUserName = Singleton<DA_SceneDataMgr>.Instance.PlayerList[j].StrNickName;
                        break;
                    }
                }
                ScoreInfo.m_bIsMySelf = false;
                // The partner flag comes from VerdictUserID for the chair, and it is set only on
                // other players' entries.
                if (Singleton<DA_SceneDataMgr>.Instance.VerdictUserID((byte)i))
                {
                    ScoreInfo.m_bPartner = true;
                }
                else
                {
                    ScoreInfo.m_bPartner = false;
                }
                if (pGameEnd.cbCardCount[i] > 0)
                {
                    int nViewChairID = DA_SceneRuntime.SwitchChairID(i);
                    byte[] cbCardData = new byte[DA_GameDefine.GAME_HAND_COUNT];
                    // Leftover cards sit in one flat array, GAME_HAND_COUNT slots per chair. Chair
                    // 2's cards start at 2 × GAME_HAND_COUNT, and only cbCardCount[i] of them are
                    // copied.
                    int pos = i * DA_GameDefine.GAME_HAND_COUNT;
                    for (int j = 0; j < pGameEnd.cbCardCount[i]; j++)
                    {
                        cbCardData[j] = pGameEnd.cbCardData[j + pos];
                        Debug.Log(string.Format("玩家结束剩余牌:{0}", cbCardData[j]));
                    }


                    if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID] != null)
                    {
                        // 手牌
                        Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID].OnEventHandCard(cbCardData, pGameEnd.cbCardCount[i]);
                    }
                }

                if (pGameEnd.wWinType[i] <= (byte)Gameresult.Gameresult_LandWin_Three && pGameEnd.wWinType[i] > (byte)Gameresult.Gameresult_NULL)
                {
                    Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(i, AnimationType.Succeed);
                }
                else if (pGameEnd.wWinType[i] > (byte)Gameresult.Gameresult_LandWin_Three)
                {
                    Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(i, AnimationType.Fail);
                }
            }

            Singleton<DA_SceneDataMgr>.Instance.ClearingList.Add(ScoreInfo);
        }



        // The end panel opens after ClearingList is filled, so it can read every chair's entry.
        SingletonMonoBehaviour<UGUIManager>.Instance.ShowUI(UGUIFrameID.ID_UIFrameFriendGameEndPlane_DA, null);
        //游戏状态
        Singleton<DA_SceneDataMgr>.Instance.GameStatus = DA_GameDefine.GAME_SCENE_FREE;

        for (int Index = 0; Index < DA_GameDefine.GAME_PLAYER; Index++)
        {
            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[Index] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[Index].ClearUserStatus();
            }
        }

        return true;
    }

    /// <summary>
    /// Applies a flip. The flipping chair fills both DaA positions, and the hand becomes bright and
    /// solo with base 16. The main DaA value is set before SortListCard, so the new sort order uses
    /// the flipped card.
    /// </summary>
    bool OnSubShowFanACard(ByteBuffer buffer)
    {
        CMD_S_FanA pFanA = new CMD_S_FanA(buffer);

        //亮牌
        Singleton<DA_SceneUIMgr>.Instance.SetUserShowA(DA_GameDefine.INVALID_CHAIR, 0xff, false);
        Singleton<DA_SceneDataMgr>.Instance.cbDaACard = pFanA.cbCardData;

        Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0] = pFanA.wChairID;
        Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[1] = pFanA.wChairID;
        Singleton<DA_SceneDataMgr>.Instance.bMingDa = true;
        Singleton<DA_SceneDataMgr>.Instance.bDuDa = true;
        Singleton<DA_SceneDataMgr>.Instance.nDuBase = 16;

        Singleton<DA_SceneDataMgr>.Instance.GameLogic.SetMainDaAValue(pFanA.cbCardData);

        Singleton<DA_SceneDataMgr>.Instance.SortListCard();



        Singleton<DA_SceneUIMgr>.Instance.SceneAnteUI.UpdateGameAnteInfo(true, true);

        Singleton<DA_SceneDataMgr>.Instance.cbDaACard = pFanA.cbCardData;

        // The colour is set twice, first with INVALID_CHAIR and colour 0, then for the flipping
        // chair with the packet's colour.
        Singleton<DA_SceneUIMgr>.Instance.SetDaAColor(0, DA_GameDefine.INVALID_CHAIR);
        Singleton<DA_SceneUIMgr>.Instance.SetDaAColor(pFanA.cbColorValue, pFanA.wChairID);

        Singleton<DA_SceneUIMgr>.Instance.SetUserShowA(pFanA.wChairID, pFanA.cbCardData, true);


        //翻牌音效
        Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Soundk_Common_Fan);
        //亮双A是怎么显示的
        Singleton<DA_SceneSoundPlay>.Instance.PlaySingleSound(DA_SoundType.Sound_Show_DoubleA, pFanA.wChairID);
        Debug.Log("播放反明打声音");

        return true;
    }

    /// <summary>
    /// 亮A
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    bool OnSubShowACard(ByteBuffer buffer)
    {
        CMD_S_ShowA_DA pShowA = new CMD_S_ShowA_DA(buffer);


        bool bShowCi = false;
        Debug.Log("大A牌： " + Singleton<DA_SceneDataMgr>.Instance.cbDaACard);
        //暗打还是明打
        if (Singleton<DA_SceneDataMgr>.Instance.cbDaACard == 0xff)
        {
            Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0] = pShowA.wChairID;

            // A first show during GAME_SCENE_PLAY only marks bSelectShowA. In any other status the
            // show frame is closed.
            if (Singleton<DA_SceneDataMgr>.Instance.GameStatus == DA_GameDefine.GAME_SCENE_PLAY)
            {
                Singleton<DA_SceneDataMgr>.Instance.bSelectShowA = true;//亮牌选择了次A
            }
            else
            {
                Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveShowCardFrame(false, false, false, false, false);
            }
            if (pShowA.wChairID >= 0 && pShowA.wChairID < DA_GameDefine.GAME_PLAYER)//安打播放声音
            {
                Singleton<DA_SceneSoundPlay>.Instance.PlaySingleSound(DA_SoundType.Sound_Show_A, pShowA.wChairID);

            }


            Debug.Log("播放量A声音");

        }
        else
        {
            Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[1] = pShowA.wChairID;

            bShowCi = true;

            if (Singleton<DA_SceneDataMgr>.Instance.GameStatus != DA_GameDefine.GAME_SCENE_BANKER)
            {
                Singleton<DA_SceneDataMgr>.Instance.bMingDa = true;
            }

            // When the same chair showed both times, the hand is solo, with base 16 if bright and
            // 8 if dark. For example, chair 1 showing twice before play gives base 16, and the
            // same after play gives 8.
            if (Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0] == Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[1])
            {
                Singleton<DA_SceneDataMgr>.Instance.bDuDa = true;
                if (Singleton<DA_SceneDataMgr>.Instance.bMingDa)
                {
                    Singleton<DA_SceneDataMgr>.Instance.nDuBase = 16;
                    //玩家 A的声音
                    Singleton<DA_SceneSoundPlay>.Instance.PlaySingleSound(DA_SoundType.Sound_Show_DoubleA, pShowA.wChairID);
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
                    Singleton<DA_SceneSoundPlay>.Instance.PlaySingleSound(DA_SoundType.Sound_Ming_Da, pShowA.wChairID);
                    Debug.Log("播放明打声音");
                }
            }
            // The dark-hand sound plays whenever bMingDa is false at this point, including after
            // the solo branch has set base 8.
            if (!Singleton<DA_SceneDataMgr>.Instance.bMingDa)
            {
                Singleton<DA_SceneSoundPlay>.Instance.PlaySingleSound(DA_SoundType.Sound_An_Da, pShowA.wChairID);
                Debug.Log("播放暗打声音");
            }
            Singleton<DA_SceneUIMgr>.Instance.SceneAnteUI.UpdateGameAnteInfo(Singleton<DA_SceneDataMgr>.Instance.bMingDa, Singleton<DA_SceneDataMgr>.Instance.bDuDa);
        }


        Singleton<DA_SceneUIMgr>.Instance.SetUserShowA(pShowA.wChairID, pShowA.cbCardData, bShowCi);

        // The main DaA value is set before SortListCard so the hand sorts around the new card. The
        // card itself is stored in cbDaACard after the sort.
        Singleton<DA_SceneDataMgr>.Instance.GameLogic.SetMainDaAValue(pShowA.cbCardData);

        Singleton<DA_SceneDataMgr>.Instance.SortListCard();

        Singleton<DA_SceneDataMgr>.Instance.cbDaACard = pShowA.cbCardData;


        //前端储存color+win

        Singleton<DA_SceneUIMgr>.Instance.SetDaAColor((byte)pShowA.wColorVaue, pShowA.wChairID);

        Singleton<DA_SceneDataMgr>.Instance.bSelectShowA = true;//亮牌选择了次A

        return true;
    }

    bool OnSubContinueGame(ByteBuffer buffer)
    {
        return true;
    }

    /// <summary>
    /// 用户托管
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    bool OnSubUserAutomatism(ByteBuffer buffer)
    {
        CMD_S_UserAutomatism_DA pUserAutomatism = new CMD_S_UserAutomatism_DA(buffer);
        for (byte i = 0; i < DA_GameDefine.GAME_PLAYER; i++)
        {
            Singleton<DA_SceneDataMgr>.Instance.bAutoStatus[i] = pUserAutomatism.bAutoStatus[i];

            int nViewChairID = DA_SceneRuntime.SwitchChairID(i);
            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairID].OnEventAuto(pUserAutomatism.bAutoStatus[i]);
            }
        }
        return true;
    }

    /// <summary>
    /// ////处理玩家离线消息
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    bool OnSubUserOffLine(ByteBuffer buffer)
    {
        CMD_S_UserConnectStatus_DA pOffLineInfo = new CMD_S_UserConnectStatus_DA(buffer);
        int viewIndex = DA_SceneRuntime.SwitchChairID(pOffLineInfo.wChairID);

        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[viewIndex] != null)
        {
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[viewIndex].OnEventUserOffline();
        }

        //自己掉线时断开连接
        if (pOffLineInfo.wChairID == Player.Instance.nSeatID)
        {
            Global.Instance.NetworkManager.BreakLine_Client();
        }
        return true;
    }

    /// <summary>
    /// 用户重连消息处理
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    bool OnSubUserReConnect(ByteBuffer buffer)
    {
        CMD_S_UserConnectStatus_DA pReconectInfo = new CMD_S_UserConnectStatus_DA(buffer);
        int viewIndex = DA_SceneRuntime.SwitchChairID(pReconectInfo.wChairID);
        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[viewIndex] != null)
        {
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[viewIndex].OnEventUserReConnect();
        }
        return true;
    }

    /// <summary>
    /// 比赛开始
    /// </summary>
    /// <param name="pGameStart"></param>
    /// <returns></returns>
    bool OnMatchSubStart(CMD_S_StatusCall_DA pGameStart)
    {
        Singleton<DA_SceneDataMgr>.Instance.GameStatus = DA_GameDefine.GAME_SCENE_PLAY;
        Singleton<DA_SceneDataMgr>.Instance.OnSubGameStart();
        Singleton<DA_SceneDataMgr>.Instance.wTimeOutCount = 0;
        Singleton<DA_SceneDataMgr>.Instance.wCurrentUser = DA_GameDefine.INVALID_CHAIR;
        Singleton<DA_SceneDataMgr>.Instance.cbDaACard = 0xff;
        Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[0] = 0xff;
        Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi[1] = 0xff;
        Singleton<DA_SceneDataMgr>.Instance.bSelectShowA = false;
        Singleton<DA_SceneDataMgr>.Instance.GameLogic.SetMainDaAValue(0xff);
        Singleton<DA_SceneDataMgr>.Instance.wWinCount = 0;
        for (byte i = 0; i < DA_GameDefine.GAME_PLAYER; i++)
        {
            Singleton<DA_SceneDataMgr>.Instance.wWinOrder[i] = 0;
        }

        int x_chairId = Player.Instance.nSeatID;
        Singleton<DA_SceneDataMgr>.Instance.wMeChairID = x_chairId;
        Singleton<DA_SceneUIMgr>.Instance.SetDaAColor(0xff, DA_GameDefine.INVALID_CHAIR);
        Singleton<DA_SceneUIMgr>.Instance.SetUserShowA(DA_GameDefine.INVALID_CHAIR, 0xff, false);
        Singleton<DA_SceneUIMgr>.Instance.SetUserWinOrder(DA_GameDefine.INVALID_CHAIR, 0);


        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount = 0;
        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardType = 0;
        for (byte i = 0; i < DA_GameDefine.GAME_HAND_COUNT; i++)
        {
            Singleton<DA_SceneDataMgr>.Instance.cbTurnCardData[i] = 0;
            Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i] = 0;
        }

        for (byte i = 0; i < DA_GameDefine.GAME_PLAYER; i++)
        {
            Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[i] = pGameStart.cbHandCardCount[i];

            Debug.Log(string.Format("初始牌数：{0} ---{1}", i, pGameStart.cbHandCardCount[i]));

            int nViewChairId = DA_SceneRuntime.SwitchChairID(i);

            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairId] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[nViewChairId].SetHandCardCount(0, false);
            }
        }

        for (byte i = 0; i < pGameStart.cbHandCardCount[Player.Instance.nSeatID]; i++)
        {
            Debug.Log(string.Format("自己的牌{0}", pGameStart.cbHandCardData[i]));
            Singleton<DA_SceneDataMgr>.Instance.cbHandCardData[i] = pGameStart.cbHandCardData[i];
        }

        Singleton<DA_SceneDataMgr>.Instance.DispatchUserCard(pGameStart.cbHandCardData, pGameStart.cbHandCardCount, pGameStart.wHeader);
        Singleton<DA_SceneDataMgr>.Instance.GameLogic.SortCardList(Singleton<DA_SceneDataMgr>.Instance.cbHandCardData, Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[x_chairId], 0);
        return true;
    }

    /// <summary>
    /// Stores the record for its round. The in-room record event fires only when that round is at
    /// least _currentRound, which OnSubFriendRule sets to the rule's round minus one. For example,
    /// with rule round 3, a round-2 record fires the event and a round-1 record does not.
    /// </summary>
    bool OnSubFriendTimeRecode(ByteBuffer buffer)
    {
        var nTemp = new CMD_S_FriendTimeRecord(buffer);

        Singleton<DaARecodDataManager>.Instance.AddRecodDataCurrent(nTemp.m_iCurRound, nTemp);

        UnityEngine.Debug.Log("<color=cyan><size=32>获得当前战绩了:</size>" + nTemp.m_iCurRound + "</color>");

        if (nTemp.m_iCurRound >= Singleton<DaARecodDataManager>.Instance._currentRound)
        {
            Player.Instance.personalRoomData._event.OnInRoomRecordGetedEvent(false);
        }

        return true;
    }

    /// <summary>
    /// Adds one player's total record to the record manager. No event is raised here.
    /// </summary>
    bool OnSubFriendTotalRecode(ByteBuffer buffer)
    {
        CMD_S_FriendTotalRecord data = new CMD_S_FriendTotalRecord(buffer);
        Singleton<DaARecodDataManager>.Instance.AddRecodDataTotal(data);

        UnityEngine.Debug.LogFormat("<color=cyan><size=32>获得总战绩了:</size>m_iRanking = {0}  m_itotalFriendPoint = {1}  name = {2}</color>", data.m_iRanking, data.m_itotalFriendPoint, data.szName);

        return true;
    }

    /// <summary>
    /// The remaining time goes to the personal room data, and the payload is stored in _data before
    /// the event is raised. That way handlers that read _data._timerover see the new value.
    /// </summary>
    bool OnSubFriendOutTime(ByteBuffer buffer)
    {
        CMD_S_FriendOutTime data = new CMD_S_FriendOutTime(buffer);

        UnityEngine.Debug.Log("<color=#FFFF00FF>时间超时消息:" + data.wTime.ToString() + "</color>");


        Player.Instance.personalRoomData.OperaTimeOutLeftDur = data.wTime;

        _data._timerover = data;

        _event.OnPlayerTimeOverEvent(data);
        return true;
    }

    /// <summary>
    /// The dismiss manager is initialised with the request before the dismiss panel opens, so the
    /// panel has its data when shown.
    /// </summary>
    bool OnSubFriendReqLeft(ByteBuffer buffer)
    {
        CMD_S_HaveThing data = new CMD_S_HaveThing(buffer);
        Singleton<DaARoomRequestDissManager>.Instance.Init(data);
        UnityEngine.Debug.LogFormat("<color=red>玩家请求离开</color>  wChairID= {0}   szLeaveTime ={1}", data.wChairID, data.szLeaveTime);
        SingletonMonoBehaviour<UGUIManager>.Instance.ShowUI(UGUIFrameID.ID_UIFrameFriendDissMissPlane_DA, null);
        return true;
    }

    /// <summary>
    /// Passes a player's answer to a leave request to the dismiss manager.
    /// </summary>
    bool OnSubFriendAgreeRsp(ByteBuffer buffer)
    {
        CMD_S_LeaveResult data = new CMD_S_LeaveResult(buffer);
        Singleton<DaARoomRequestDissManager>.Instance.Update(data);
        return true;
    }


    /// <summary>
    /// Stores the rule and sets _currentRound to one less than the rule's round. The shown-card
    /// count is applied to view seats 1 and up, using the loop index directly as a view index, so
    /// seat slot 0 is not updated. The rule event is raised last, after both the storing and the
    /// updates.
    /// </summary>
    bool OnSubFriendRule(ByteBuffer buffer)
    {
        CMD_S_FriendRule data = new CMD_S_FriendRule(buffer);

        _data._friendRule = data;
        //同步局数



        Singleton<DaARecodDataManager>.Instance._currentRound = data.m_iCurRound - 1;

        //明牌数量
        //更新所有玩家明牌数量
        for (int i = 1; i < DA_GameDefine.GAME_PLAYER; i++)
        {
            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[i] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[i].SHowCardCount(data.wFriendShowCardCount);
            }
        }

        UnityEngine.Debug.LogFormat("<size=32>接收到数据设置当前局数 round={0}    {1}</size>", data.m_iCurRound, _data._friendRule.m_iCurRound);

        _event.On_eventOnRoomRuleEvent(data);
        return true;
    }

    /// <summary>
    /// Stores the dissolve payload, returns the table to GAME_SCENE_FREE and sets the remaining
    /// full card count to 0.
    /// </summary>
    private bool OnSubDissGame(ByteBuffer buffer)
    {
        CMD_S_DissGame data = new CMD_S_DissGame(buffer);
        _data._dissgame = data;
        Singleton<DA_SceneDataMgr>.Instance.GameStatus = DA_GameDefine.GAME_SCENE_FREE;
        Singleton<DA_SceneDataMgr>.Instance.m_cbRemantFullCardCount = 0;
        return true;
    }
}
