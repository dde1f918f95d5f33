/*
 * Drives the table screen of a private room: it reacts to room, player and game-data events,
 * toggles the share and start buttons, shows timeout tips and record panels, and routes menu-row
 * clicks to settings, dismiss or return actions. RegisterEvent and UnRegisterEvent subscribe and
 * remove the same handlers on Player, DaAFriendResolveData, RoomResolveData and the _RoomNum menu.
 * The loader calls Init after parenting; it applies the initial state, recomputes the start
 * button, then applies the stored timeout. Several handlers read
 * DaAFriendResolveData.Instance._data, which OnDestroy resets, so they depend on that data
 * existing while this view is alive.
 */
using UnityEngine;
using DRAVOLIN.DaA;
using DRAVOLIN.UI;
/// <summary>
/// 大A 牌桌容器
/// </summary>
public class DaAPersonalRoomUIContent : Elem_InPersonalRoomContent
{

    [Header("--------------DaA相关变量  ------------------")]
    public DaARoomMenu _RoomNum;
    public DaATimeOverTips _timeOverTips;
    public GameObject BtnStartGame;     //开始游戏的按钮

    public System.Action _setAction;
    public System.Action _standUpAction;
    public System.Action _dissmissAction;
    public System.Action _returnAction;
    
    #region unity回调
    /// <summary>
    /// Every += here has a matching -= in UnRegisterEvent; adding one without the other leaves a
    /// handler attached to the singletons after this object is gone.
    /// </summary>
    protected override void RegisterEvent()
    {
        Player.Instance._event._eventOnStateChanged += _event__eventOnStateChanged;
        Player.Instance.personalRoomData._event._eventOnSitReq += _event__eventOnSitReq;
        Player.Instance._event._eventOnAddTableUser += _event__eventOnAddTableUser;

        Player.Instance.personalRoomData._event._eventOnInRoomRecordGeted += _event__eventOnInRoomRecordGeted;
        Player.Instance.personalRoomData._event._eventOnDissMissGame += _event__eventOnDissMissGame;

        Player.Instance.personalRoomData._event._eventOnKickUser += _event__eventOnKickUser;
        Player.Instance.personalRoomData._event._eventOnGameState += _event__eventOnGameState;

        //游戏数据层
        DaAFriendResolveData.Instance._event._eventOnPlayerTimeOver += _event__eventOnPlayerTimeOver;
        DaAFriendResolveData.Instance._event._eventOnRoomRule += _event__eventOnRoomRule;

        RoomResolveData.Instance._event._eventOnLogonFinish += _event__eventOnLogonFinish;

        // The menu row runs its own click method, invokes these actions, then collapses itself, so
        // a menu click ends up in the matching handler below.
        _RoomNum._setAction += SetClickEvent;
        _RoomNum._dissmissAction += DissMissClickEvent;
        _RoomNum._standUpAction += StandUpClickEvent;
        _RoomNum._returnAction += ReturnClickEvent;

        Debug.Log("<color=green>RegisterEvent</color>" + Time.deltaTime);


    }
    protected override void UnRegisterEvent()
    {
        Player.Instance._event._eventOnStateChanged -= _event__eventOnStateChanged;
        Player.Instance.personalRoomData._event._eventOnSitReq -= _event__eventOnSitReq;
        Player.Instance._event._eventOnAddTableUser -= _event__eventOnAddTableUser;

        Player.Instance.personalRoomData._event._eventOnInRoomRecordGeted -= _event__eventOnInRoomRecordGeted;
        Player.Instance.personalRoomData._event._eventOnDissMissGame -= _event__eventOnDissMissGame;

        Player.Instance.personalRoomData._event._eventOnKickUser -= _event__eventOnKickUser;
        Player.Instance.personalRoomData._event._eventOnGameState -= _event__eventOnGameState;

        //游戏数据层
        DaAFriendResolveData.Instance._event._eventOnPlayerTimeOver -= _event__eventOnPlayerTimeOver;
        DaAFriendResolveData.Instance._event._eventOnRoomRule -= _event__eventOnRoomRule;

        RoomResolveData.Instance._event._eventOnLogonFinish -= _event__eventOnLogonFinish;

        _RoomNum._setAction -= SetClickEvent;
        _RoomNum._dissmissAction -= DissMissClickEvent;
        _RoomNum._standUpAction -= StandUpClickEvent;
        _RoomNum._returnAction -= ReturnClickEvent;
    }

    protected override void Start()
    {
        base.Start();
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();


        // Init and DaARoomInfo.mcurrentRound dereference this field without a null check, so
        // neither may run after this reset.
        DaAFriendResolveData.Instance._data = null;   //此句不能注释 即使消除数据
    }

    #endregion


    //事件响应
    public override void Init(PersonalRoomData.PersonalGameState initState = PersonalRoomData.PersonalGameState.Prepare)
    {
        // Gives the voice-record frame the lookup it uses to place a speech popup next to a
        // chair's head.
        _voiceRecordFrame.SetGetShowItemPosFunc(GetVoicePopShowPos);
        _event__eventOnGameState(initState);
        StatusProcess();

        //设置超时应在最后
        _event__eventOnPlayerTimeOver(DaAFriendResolveData.Instance._data._timerover);
    }
    protected override void _event__eventOnStateChanged(int nUserId, byte cbState)
    {
        
    }

    /// <summary>
    /// Only recomputes the start button when the joined user is found in the table list; an unknown
    /// id is ignored.
    /// </summary>
    protected override void _event__eventOnAddTableUser(int nTableId, int nUserId)
    {
        tagUserInfoHead tagUserHead = Player.Instance.FindTableUserById(nUserId);
        if (tagUserHead == null)
        {
            return;
        }
        StatusProcess();
    }

    #region 房间超时事件相应
    protected void _event__eventOnPlayerTimeOver(CMD_S_FriendOutTime timeover)
    {
        //已经有一人的倒计时结束  更新下一人的倒计时
        //游戏进程中有人设置时间为0 则取消倒计时
        if (timeover.wTime <= 0)
        {
            _timeOverTips.HideTimeOverTips();
            _timeOverTips.HideMyTimeOverTips();
        }
        else if (timeover.wUserID == Player.Instance.dwUserID)
        {
            _timeOverTips.ShowMyTimeOverTips();
            _timeOverTips.HideTimeOverTips();

        }
        else
        {
            _timeOverTips.HideMyTimeOverTips();
            _timeOverTips.ShowTimeOverTips(timeover.wTime, timeover.szName);
        }

    }
    #endregion

    #region 其他事件相应

    protected override void _event__eventOnInRoomRecordGeted(bool bIsRoundEnd)
    {
        // A round-end record opens the total-record panel; any other record opens the
        // current-round panel.
        if (bIsRoundEnd)
        {
            SingletonMonoBehaviour<UGUIManager>.Instance.ShowUI(UGUIFrameID.ID_UIFrameFriendTotalRecord_DA);
        }
        else
        {
            SingletonMonoBehaviour<UGUIManager>.Instance.ShowUI(UGUIFrameID.ID_UIFrameFriendCurrentRecord_DA);
        }
    }

    protected override void _event__eventOnGameState(PersonalRoomData.PersonalGameState state)
    {
        Debug.LogFormat("<color=red>更新状态  state = {0}</color>",state.ToString());
        // Init and Playing hide both share and start buttons; Prepare only re-shows share and
        // leaves the start button to StatusProcess; any other state changes neither button but
        // still refreshes the info panel and menu row.
        switch (state)
        {
            case PersonalRoomData.PersonalGameState.Init:
                //禁用按钮  局数结算
                _trBtnShare.gameObject.SetActive(false);

                BtnStartGame.gameObject.SetActive(false);
                break;
            case PersonalRoomData.PersonalGameState.Playing:
                //禁用按钮  局数结算
                _trBtnShare.gameObject.SetActive(false);

                BtnStartGame.gameObject.SetActive(false);
                break;
            case PersonalRoomData.PersonalGameState.Prepare:
                //激活按钮  局数结算
                _trBtnShare.gameObject.SetActive(true);
                break;

        }

        // Refreshes the round text and hands the state to the menu row so its visible buttons
        // match.
        _roomInfoPrepare.Init();
        _RoomNum._event__eventOnGameState(state);
    }

    protected override void _event__eventOnDissMissGame(PersonalRoomData.DismissType resType, string strDesc)
    {
        // The state is derived from the scene's game status, not from the event, so the same
        // dismiss message is handled differently before play starts and after.
        PersonalRoomData.PersonalGameState curState = DA_SceneRuntime.TranslateToPersonalState(Singleton<DA_SceneDataMgr>.Instance.GameStatus);
        // None and OutCardTimeOverDismiss do nothing, and any value not listed also falls through
        // with no action.
        switch (resType)
        {
            case PersonalRoomData.DismissType.None:
                break;

            case PersonalRoomData.DismissType.OutCardTimeOverDismiss:
                
                break;

            case PersonalRoomData.DismissType.RoomOverDismiss:
            case PersonalRoomData.DismissType.OwnerDismiss:
                {
                    // Before play starts the player must confirm the message, after which exit is
                    // sent and the hall scene loads; otherwise only the dismiss-request panel is
                    // closed after one second and the table stays open.
                    if (curState == PersonalRoomData.PersonalGameState.Init)
                    {
                        FrameMessageBox.ShowMessageBox(UIControl_MessageBox.MessageBoxBtnMode.OK, strDesc, () =>
                        {
                            RoomResolveData.Instance.Send_ExitGame();
                            Global.Instance.SceneManager.ToHallScene();
                        });
                    }
                    else
                    {
                        //延时1秒关闭 申请解散面板
                        //根据现有逻辑：收到解散游戏的回包  才等待1秒钟！
                        vp_Timer.In(1, () => {
                            SingletonMonoBehaviour<UGUIManager>.Instance.HideUI(UGUIFrameID.ID_UIFrameFriendDissMissPlane_DA);
                        });

                    }
                }
                break;
        }


    }

    #endregion
    /// <summary>
    /// A rule update can change round numbers, so the round display is rebuilt.
    /// </summary>
    public void _event__eventOnRoomRule(CMD_S_FriendRule _rule) 
    {
        _roomInfoPrepare.Init();
    }

    void _event__eventOnLogonFinish(int nRes, string strDesc)
    {
        // A result of 0 is taken as success and sends the join request for the current room; any
        // other result is ignored here.
        if (nRes == 0)
            Player.Instance.personalRoomData.Send_JoinRoom();
    }

    /// <summary>
    /// The share parameter is pageType 1 plus the room code, e.g. code 123456 gives
    /// "pageType=1&amp;pageParam=123456"; the nickname has trailing '\0' padding trimmed before it
    /// is formatted into the description.
    /// </summary>
    public override void OnBnClickShare()
    {
        //分享UI  前台显示房间号

        //分享出去的MW 房间号
        string strLocalParam = string.Format("pageType={0}&pageParam={1}", 1, Player.Instance.personalRoomData.CurRoomCode);
        string title = string.Format(Localization.GetValue("whmjShareRoomCodeTitle"), Player.Instance.personalRoomData.CurRoomCode);
        string desc = string.Format(Localization.GetValue("whmjShareRoomCodeDesc"), Player.Instance.szNickName.TrimEnd('\0'));
        Debug.Log("<color=#F200F5FF>分享标题:" + title + " 参数:" + strLocalParam + "</color>");
        SingletonMonoBehaviour<ShareManager>.Instance.ShareMWContent(title, desc, strLocalParam);
    }
    //设置
    public void SetClickEvent()
    {
        Debug.Log("设置");
        Global.Instance.Dialog.Show(DialogType.GameSet, 1);
    }
    //站起
    public void StandUpClickEvent()
    {
    }
    //解散牌桌
    public void DissMissClickEvent()
    {
        // Same state derivation as the dismiss handler: the Init state offers a window wired to
        // DissButtonEvent and ReturnButtonEvent, while any later state offers one wired to
        // NoButtonEvent and YesButtonEvent.
        PersonalRoomData.PersonalGameState curState = DA_SceneRuntime.TranslateToPersonalState(Singleton<DA_SceneDataMgr>.Instance.GameStatus);
        if (curState == PersonalRoomData.PersonalGameState.Init)
        {
            FrameDaARoomShowMessage.ShowRoomMessageWindow("未开始游戏解散，房卡将退还。", FrameDaARoomShowMessage.Window.DissGame_BeforeGame, DissButtonEvent, ReturnButtonEvent);
        }
        else
        {
            FrameDaARoomShowMessage.ShowRoomMessageWindow("对局未结束，是否申请解散？", FrameDaARoomShowMessage.Window.DissGame_Play, NoButtonEvent, YesButtonEvent);
        }
    }
    //返回
    public void ReturnClickEvent()
    {
        // Players who are not the room owner go straight back to the hall; the owner is sent
        // through the dismiss flow instead.
        if (Player.Instance.personalRoomData.RoomOwner != Player.Instance.dwUserID)
        {
            Singleton<DaAFriendSendData>.Instance.GameToHall();
            return;

        }
        DissMissClickEvent();

    }

    void DissButtonEvent()
    {
        Singleton<DaAFriendSendData>.Instance.DissMissGame(Player.Instance.nSeatID);
    }

    void ReturnButtonEvent()
    {
        Singleton<DaAFriendSendData>.Instance.GameToHall();
    }

    void YesButtonEvent()
    {
        Singleton<DaAFriendSendData>.Instance.OnSendDissMissRequest();
    }

    void NoButtonEvent()
    {

    }

    

	public void ActiveChatFrame()
    {
        Singleton<DA_SceneUIMgr>.Instance.ShowChatDlg();
    }

    public void StartGameBtnEvent()
    {
        // The button is hidden before the start message is sent so it cannot be pressed again
        // meanwhile.
        BtnStartGame.gameObject.SetActive(false);
        Singleton<DA_SceneDataMgr>.Instance.OnMessageStart();
    }

    /// <summary>
    /// Counts users whose status is above PlayerStatusLogind and not PlayerStatusOffLine; the
    /// button shows only if at least four are counted and the local user's state is still below
    /// PlayerStatusAgreeGame, e.g. five users with one offline count four and show it unless the
    /// local user has already agreed.
    /// </summary>
    public void StatusProcess()
    {
        //找到在位的人数       如果在位的人数 >= 4 那么 开始游戏的按钮 > 被激活
        int nGameStatus;

        int nHasHeadNum = 0;

        // An empty table list hides the button without counting.
        if (Player.Instance.m_TableUserList.Count <= 0)
        {
            BtnStartGame.gameObject.SetActive(false);
            return;
        }

        foreach (var val in Player.Instance.m_TableUserList.Keys)
        {
            nGameStatus = Player.Instance.m_TableUserList[val].cbUserStatus;
            if (nGameStatus > (byte)GameBase.GameCharirStatus.PlayerStatusLogind        //已经有人坐下   (已经准备好 或者游戏中)
                && nGameStatus != (byte)GameBase.GameCharirStatus.PlayerStatusOffLine)
            {
                nHasHeadNum++;
            }
        }
        if (Player.Instance.m_UserState < (int)GameBase.GameCharirStatus.PlayerStatusAgreeGame)
        {
            if (nHasHeadNum >= 4)
            {
                BtnStartGame.gameObject.SetActive(true);
            }
            else
            {
                BtnStartGame.gameObject.SetActive(false);
            }
        }
        else
        {
            BtnStartGame.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 获取语音的显示位置
    /// </summary>
    /// <param name="nChairId"></param>
    /// <returns></returns>
    private PersonalRoomHeadResult GetVoicePopShowPos(int nChairId)
    {
        //计算Head位置索引  
        int nIndex = DA_SceneRuntime.SwitchChairID(nChairId);
        // SwitchChairID maps the chair to a local head slot; only slots 0 to 4 are accepted,
        // others return None, and a valid slot returns that anchor's transform and whether the
        // head sits on the left.
        if (nIndex < 0 || nIndex >= 5)
        {
            return PersonalRoomHeadResult.None;
        }

        return new PersonalRoomHeadResult(_voiceRecordFrame._lstPos[nIndex]._trPos, _voiceRecordFrame.FuncGetIsLeftHead(nIndex));
    }

}
