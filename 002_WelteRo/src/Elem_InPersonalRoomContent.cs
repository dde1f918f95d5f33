/*
 * Runs the private-room screen: it shows seats, the room info blocks, the timeout countdown, seat
 * requests and the share, dismiss and record buttons. Start registers handlers on the Player,
 * personal-room and room-resolve events, and OnDestroy removes them again. Init, then the
 * game-state events, drive StateProcess, which switches the layout between Prepare, Init and
 * Playing. Seat and user-state events go through SetPlayerStateShow into the seat container.
 * SetLoader supplies the info blocks and the playing-time voice position function, so it must run
 * before the Playing or watch paths use _loader.
 */
using System;
using DRAVOLIN;
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.UI;
using Debug = DRAVOLIN.Debug;

public class Elem_InPersonalRoomContent : MonoBehaviour
{
    /// <summary>
    /// 邀请好友按钮
    /// </summary>
    public Transform _trBtnShare;
    /// <summary>
    /// 解散游戏按钮
    /// </summary>
    public Transform _trBtnDismiss;
    /// <summary>
    /// 查看战绩按钮
    /// </summary>
    public Transform _trBtnRecord;
    /// <summary>
    /// 座位展示区域
    /// </summary>
    public Elem_PersonalSeatContainer _seatContainer;
    /// <summary>
    /// 等待房主同意提示
    /// </summary>
    public Elem_RoomWaitHostAgreen _waitHostAgreen;
    /// <summary>
    /// 入座请求容器
    /// </summary>
    public JoinRoomPopViewContainer _popContainer;
    /// <summary>
    /// 准备界面房间信息展示块
    /// </summary>
    public Elem_RoomInfoBase _roomInfoPrepare;
    /// <summary>
    /// 游戏界面信息展示块
    /// </summary>
    public Elem_RoomInfoBase _roomInfoPlaying;
    /// <summary>
    /// 行动超时等待显示
    /// </summary>
    public Elem_TimeOverColdDown _timeOverCoolDown;
    /// <summary>
    /// 语音的浮动界面
    /// </summary>
    public ElemVoiceRecordPlayFrame _voiceRecordFrame;


    //预警时间
    public int _nWarningLeftTimeSec = 600;
    //等待玩家确认带入房间

    protected JoinRoomPopMoudleManager _popMgr = new JoinRoomPopMoudleManager();


    /// <summary>
    /// Set only by SetLoader; StateProcess(Playing) and the watch branch of the state-change
    /// handler read it without a null check.
    /// </summary>
    private IInPersonalRoomLoader _loader;

    // Use this for initialization
    protected virtual void Start()
    {
        // Subscribing here means handlers can fire before Init has run.
        RegisterEvent();
    }

    /// <summary>
    /// 开始进入房间初始化准备状态
    /// </summary>
    /// <param name="initState"></param>
    public virtual void Init(PersonalRoomData.PersonalGameState initState = PersonalRoomData.PersonalGameState.Prepare)
    {
        //如果不是在房间中 隐藏
        if (Player.Instance.personalRoomData.IsInPersonalRoom() == false)
        {
            gameObject.SetActive(false);
            return;
        }

        // Syncs the countdown with the timeout already running on entry: a positive remaining
        // duration shows it, zero or less hides it.
        _event__eventOnPlayerTimeOver(Player.Instance.personalRoomData.OperaTimeOutLeftDur);

        StateProcess(initState);
    }

    protected virtual void OnDestroy()
    {
        // Cleared before unsubscribing; UnRegisterEvent still calls _popContainer.UnInit.
        _popMgr = null;

        UnRegisterEvent();
    }

    /// <summary>
    /// When the loader brings its own info blocks, the blocks assigned in the scene are hidden and
    /// replaced, so later state changes show only the loader's blocks.
    /// </summary>
    public virtual void SetLoader(IInPersonalRoomLoader loader)
    {
        _loader = loader;
        if (loader.infoPrepare != _roomInfoPrepare)
        {
            _roomInfoPrepare.gameObject.SetActive(false);
            _roomInfoPrepare = loader.infoPrepare;
        }
        if (loader.infoPlaying != _roomInfoPlaying)
        {
            _roomInfoPlaying.gameObject.SetActive(false);
            _roomInfoPlaying = loader.infoPlaying;
        }
    }
    #region 事件处理

    /// <summary>
    /// Mirrors RegisterEvent handler for handler; any event added there has to be removed here too,
    /// or the singletons keep calling a destroyed object.
    /// </summary>
    protected virtual void UnRegisterEvent()
    {
        Player.Instance._event._eventOnStateChanged -= _event__eventOnStateChanged;

        Player.Instance.personalRoomData._event._eventOnSitReq -= _event__eventOnSitReq;
        Player.Instance._event._eventOnAddTableUser -= _event__eventOnAddTableUser;

        Player.Instance.personalRoomData._event._eventOnJoinRoom -= _event__eventOnJoinRoom;

        RoomResolveData.Instance._event._eventOnSitFailed -= _event__eventOnSitFailed;

        Player.Instance.personalRoomData._event._eventOnInRoomRecordGeted -= _event__eventOnInRoomRecordGeted;

        Player.Instance.personalRoomData._event._eventOnDissMissGame -= _event__eventOnDissMissGame;
        Player.Instance.personalRoomData._event._eventOnKickUser -= _event__eventOnKickUser;

        Player.Instance.personalRoomData._event._eventOnGameState -= _event__eventOnGameState;
        Player.Instance.personalRoomData._event._eventOnPlayerTimeOver -= _event__eventOnPlayerTimeOver;


        RoomResolveData.Instance._event._eventOnLogonFinish -= _event__eventOnLogonFinish;

        _popContainer.UnInit();
    }

    protected virtual void RegisterEvent()
    {
        Player.Instance._event._eventOnStateChanged += _event__eventOnStateChanged;

        //收到入座请求
        Player.Instance.personalRoomData._event._eventOnSitReq += _event__eventOnSitReq;
        RoomResolveData.Instance._event._eventOnSitFailed += _event__eventOnSitFailed;

        Player.Instance.personalRoomData._event._eventOnJoinRoom += _event__eventOnJoinRoom;

        Player.Instance._event._eventOnAddTableUser += _event__eventOnAddTableUser;

        Player.Instance.personalRoomData._event._eventOnInRoomRecordGeted += _event__eventOnInRoomRecordGeted;

        Player.Instance.personalRoomData._event._eventOnDissMissGame += _event__eventOnDissMissGame;
        Player.Instance.personalRoomData._event._eventOnKickUser += _event__eventOnKickUser;

        Player.Instance.personalRoomData._event._eventOnGameState += _event__eventOnGameState;
        Player.Instance.personalRoomData._event._eventOnPlayerTimeOver += _event__eventOnPlayerTimeOver;

        RoomResolveData.Instance._event._eventOnLogonFinish += _event__eventOnLogonFinish;

        // The container is bound to the same _popMgr that _event__eventOnSitReq fills.
        _popContainer.Init(_popMgr);
    }

    /// <summary>
    /// After a logon that returns 0, the room join is sent again; any other result code is ignored
    /// here.
    /// </summary>
    void _event__eventOnLogonFinish(int nRes, string strDesc)
    {
        if (nRes == 0)
        {
            Player.Instance.personalRoomData.Send_JoinRoom();
        }
    }

    protected virtual void _event__eventOnPlayerTimeOver(int nTotalWaitDur)
    {
        // The sign of the duration decides both the log text and whether the countdown is shown.
        string szMsg = nTotalWaitDur > 0 ? "时间超时！！" : "取消时间超时显示~~";
        Debug.Log("<color=#FFA300FF>" + szMsg + "</color>");
        if (nTotalWaitDur <= 0)
        {
            //关闭冷却显示
            _timeOverCoolDown.gameObject.SetActive(false);
        }
        else
        {
            //冷却显示
            _timeOverCoolDown.gameObject.SetActive(true);
            // Init is called after activation so the countdown starts from the new total each
            // time.
            _timeOverCoolDown.Init(nTotalWaitDur);
        }
    }

    /// <summary>
    /// Lays out the panel for one game state; states other than these three leave the UI unchanged.
    /// </summary>
    void StateProcess(PersonalRoomData.PersonalGameState state)
    {
        switch (state)
        {
            case PersonalRoomData.PersonalGameState.Prepare:
                {
                    // Prepare: dismiss only for the owner, record hidden, voice bubbles anchored
                    // on seat heads, prepare info shown and seats rebuilt.
                    CheckShowDismissBtn();
                    _trBtnRecord.gameObject.SetActive(false);

                    _voiceRecordFrame.SetGetShowItemPosFunc(GetVoicePopShowPos);

                    if (_roomInfoPrepare != null)
                    {
                        _roomInfoPrepare.Init();
                        _roomInfoPrepare.gameObject.SetActive(true);
                    }
                    if (_roomInfoPlaying != null) { _roomInfoPlaying.gameObject.SetActive(false); }
                    InitSeats();
                }
                break;
            // Init: switches to the playing info block and resets the dismiss type to None for the
            // new game.
            case PersonalRoomData.PersonalGameState.Init:
                {
                    if (_roomInfoPrepare != null) { _roomInfoPrepare.gameObject.SetActive(false); }
                    if (_roomInfoPlaying != null)
                    {
                        _roomInfoPlaying.Init();
                        _roomInfoPlaying.gameObject.SetActive(true);
                    }

                    _trBtnRecord.gameObject.SetActive(false);
                    Player.Instance.personalRoomData.CurDismissType = PersonalRoomData.DismissType.None;
                }
                break;
            // Playing: share and seats are hidden, the record button appears, and bubble positions
            // come from the loader, which must be set by now.
            case PersonalRoomData.PersonalGameState.Playing:
                {
                    _trBtnShare.gameObject.SetActive(false);
                    _seatContainer.gameObject.SetActive(false);
                    _trBtnRecord.gameObject.SetActive(true);
                    if (_roomInfoPrepare != null) { _roomInfoPrepare.gameObject.SetActive(false); }
                    if (_roomInfoPlaying != null)
                    {
                        _roomInfoPlaying.Init();
                        _roomInfoPlaying.gameObject.SetActive(true);
                    }

                    _voiceRecordFrame.SetGetShowItemPosFunc(_loader.actionOverrideGetShowPopPosInPlaying);
                }
                break;
        }
    }

    protected virtual void _event__eventOnGameState(PersonalRoomData.PersonalGameState state)
    {
        StateProcess(state);
    }

    protected virtual void _event__eventOnKickUser(int nRes, string strDesc)
    {
        //提示被踢
        FrameMessageBox.ShowMessageBox(UIControl_MessageBox.MessageBoxBtnMode.OK, strDesc);
    }
    protected virtual void _event__eventOnDissMissGame(PersonalRoomData.DismissType resType, string strDesc)
    {
        // Only the out-card timeout dismissal is handled here; after the player confirms, the
        // client leaves the game and returns to the hall. Other dismiss types show nothing from
        // this handler.
        if (resType == PersonalRoomData.DismissType.OutCardTimeOverDismiss)
        {
            FrameMessageBox.ShowMessageBox(UIControl_MessageBox.MessageBoxBtnMode.OK, strDesc, () =>
            {

                RoomResolveData.Instance.Send_ExitGame();
                Global.Instance.SceneManager.ToHallScene();
            });
        }
    }

    protected virtual void _event__eventOnInRoomRecordGeted(bool bIsRoundEnd)
    {
        // Records that arrive at round end are not shown by this panel; only a mid-room request
        // opens the current-record frame.
        if (bIsRoundEnd)
        {
            return;
        }

        UGUIManager.Instance.ShowUI(UGUIFrameID.ID_FrameMaJiangRoomCurrentRecord);
    }

    /// <summary>
    /// Any join reply, success or not, ends the waiting-for-host prompt, as does a failed sit
    /// below.
    /// </summary>
    protected virtual void _event__eventOnJoinRoom(int nRes, int nMsgType, string strErrorInfo)
    {
        _waitHostAgreen.Hide();
    }

    void _event__eventOnSitFailed()
    {
        _waitHostAgreen.Hide();
    }

    protected virtual void _event__eventOnAddTableUser(int nTableId, int nUserId)
    {
        // A user not yet in the table list is skipped; a later state change can still seat them.
        tagUserInfoHead curUser = Player.Instance.FindTableUserById(nUserId);
        if (curUser == null)
        {
            return;
        }

        SetPlayerStateShow((byte)curUser.cbUserStatus, nUserId);
    }

    /// <summary>
    /// 收到入座请求
    /// </summary>
    protected virtual void _event__eventOnSitReq(int nTargetUserID, int nTableId, int nChairID, string strNickName, byte cbGender, string strFaceURL)
    {
        // Packs the request plus the current room code and generated text into a popup module and
        // queues it in _popMgr.
        JoinRoomPopMoudle moudle = new JoinRoomPopMoudle();
        moudle.Id = nTargetUserID;
        moudle.PlayerName = strNickName;
        moudle.RoomNumber = Player.Instance.personalRoomData.CurRoomCode.ToString();
        moudle.RequestMessage = Player.Instance.personalRoomData.GeneratePopMessage();
        moudle.NGender = cbGender;
        moudle.FaceURL = strFaceURL;
        moudle.RoomName = string.Empty;
        moudle.ChairId = nChairID;
        moudle.TableId = nTableId;
        _popMgr.AddMoudleMessage(moudle, true);
    }


    /// <summary>
    /// Seats are refreshed for every user; the local user's own state also controls seat
    /// visibility.
    /// </summary>
    protected virtual void _event__eventOnStateChanged(int nUserId, byte cbState)
    {
        SetPlayerStateShow(cbState, nUserId);
        if (nUserId == Player.Instance.dwUserID)
        {
            //观战和游戏了
            if (cbState == (int)PlayerState.Status_Watch)
            {
                _trBtnShare.gameObject.SetActive(false);
                _seatContainer.gameObject.SetActive(false);

                _voiceRecordFrame.SetGetShowItemPosFunc(_loader.actionOverrideGetShowPopPosInPlaying);
            }
            else if (cbState != (int)PlayerState.Status_Watch && cbState != (int)PlayerState.Status_Play && cbState != (int)PlayerState.Status_Ready && Player.Instance.personalRoomData.CurDismissType <= 0)
            {
                _seatContainer.gameObject.SetActive(true);
            }
        }

        // Runs for every user's change: the share button stays visible while any seat is empty.
        bool bShow = !_seatContainer.IsAllSited();
        Debug.Log("<color=blue>ShowShare:" + bShow + "</color>");
        _trBtnShare.gameObject.SetActive(bShow);
    }

    #endregion


    #region UI按钮
    /// <summary>
    /// 分享
    /// </summary>
    public virtual void OnBnClickShare()
    {
        // With room code 123456 this yields "pageType=<int of
        // Quamerex_MJ_Share>&pageParam=123456".
        string szParams = string.Format("pageType={0}&pageParam={1}", (int)ThirdShareType.Quamerex_MJ_Share, Player.Instance.personalRoomData.CurRoomCode);

        string szTitle = string.Format(Localization.GetValue("whmjShareRoomCodeTitle"), Player.Instance.personalRoomData.CurRoomCode);

        // Trailing NUL characters are trimmed from the nickname before it goes into the
        // description.
        string szDesc = string.Format(Localization.GetValue("whmjShareRoomCodeDesc"), Player.Instance.szNickName.TrimEnd('\0'));

        Debug.Log("<color=#F200F5FF>分享标题:" + szTitle + " 参数:" + szParams + "</color>");

        SingletonMonoBehaviour<ShareManager>.Instance.ShareMWContent(szTitle, szDesc, szParams);
    }

    /// <summary>
    /// 战绩
    /// </summary>
    public virtual void OnBnClickRecord()
    {
        Player.Instance.personalRoomData.Send_InRoomRecordReq();
    }

    /// <summary>
    /// 解散
    /// </summary>
    public virtual void OnBnClickDismiss()
    {
        // Non-owners get no dialog; the dismiss request is sent only from the confirm callback of
        // the OK/Cancel box.
        if (Player.Instance.personalRoomData.RoomOwner != Player.Instance.dwUserID)
        {
            return;
        }

        FrameMessageBox.ShowMessageBox(UIControl_MessageBox.MessageBoxBtnMode.OKCancel, Localization.GetValue("quedingshifoujiesanfangjian"), () =>
        {
            Player.Instance.personalRoomData.Send_DissMissGame(Player.Instance.personalRoomData.TableId);
        });
    }
    #endregion


    #region 计时

    #region 计时临时没用
    /// <summary>
    /// Shows the room-closes-after-this-round notice only when the local user is watching.
    /// </summary>
    private void OnLeftTimeIsZero()
    {
        if (Player.Instance.m_UserState == (byte)PlayerState.Status_Watch)
        {
            FrameMessageSimple.ShowMessageSimple(Localization.GetValue("benjuyouxijieshuhoufangjianguanbi"), Vector3.zero, FrameMessageSimple.MoveType.Simple);
        }
    }

    private void OnUpdateCheckLeftTimeLeft(int nTotalSec)
    {
        // Minutes use integer division, so 599 seconds shows 9 and 600 shows 10; above
        // _nWarningLeftTimeSec nothing is shown.
        if (nTotalSec <= _nWarningLeftTimeSec)
        {
            string szTemplet = Localization.GetValue("fangjianjiangzaiXfenzhongguanbi");
            string szMessage = string.Format(szTemplet, nTotalSec / 60);

            FrameMessageSimple.ShowMessageSimple(szMessage, Vector3.zero, FrameMessageSimple.MoveType.Simple);
        }
    }
    #endregion
    #endregion



    protected virtual void InitSeats()
    {
        // The callback passed to the seat container does nothing for the room owner or when
        // SitCtrl is false; otherwise it shows the wait-for-host prompt with 60 and a timeout
        // callback that only logs.
        _seatContainer.Init(() =>
        {
            if (Player.Instance.personalRoomData.RoomOwner == Player.Instance.dwUserID)
            {
                return;
            }

            if (!Player.Instance.personalRoomData.SitCtrl)
            {
                return;
            }

            _waitHostAgreen.Show(60, () =>
            {
                Debug.Log("<color=blue>[ToDo]超时了</color>:");
            });
        });
    }

    protected virtual void CheckShowDismissBtn()
    {
        //只有房主显示解散放假
        _trBtnDismiss.gameObject.SetActive(Player.Instance.personalRoomData.RoomOwner == Player.Instance.dwUserID);
    }

    /// <summary>
    /// States are compared as numbers: Status_Sit and any higher value count as seated. For the
    /// local user the seat data comes from Player.Instance, and the playing flag reads m_UserState,
    /// not cbState; only Free clears the seat. The local user's update always hides the wait
    /// prompt. For other users any state below Status_Sit frees their seat.
    /// </summary>
    protected virtual void SetPlayerStateShow(byte cbState, int nUserId)
    {
        PlayerState curState = (PlayerState)cbState;
        if (nUserId == Player.Instance.dwUserID)
        {
            //更新自己为
            if ((int)curState >= (int)PlayerState.Status_Sit)
            {
                _seatContainer.PlayerSited(Player.Instance.dwUserID, Player.Instance.nSeatID, Player.Instance.szNickName, Player.Instance.cbGender, Player.Instance.m_strFaceURL, Player.Instance.lUserScore, Player.Instance.m_UserState == (byte)PlayerState.Status_Play);
            }
            else if (curState == PlayerState.Free)
            {
                _seatContainer.PlayerFree(Player.Instance.dwUserID);
            }

            _waitHostAgreen.Hide();
        }
        else
        {
            tagUserInfoHead curUser = Player.Instance.FindTableUserById(nUserId);
            if ((int)curState >= (int)PlayerState.Status_Sit)
            {
                _seatContainer.PlayerSited(curUser.dwUserID, curUser.wChairID, curUser.szNickName, curUser.cbGender, curUser.strUserHeadURL, curUser.lScore, curUser.cbUserStatus == (int)PlayerState.Status_Play);
            }
            else
            {
                _seatContainer.PlayerFree(curUser.dwUserID);
            }
        }
    }

    /// <summary>
    /// Anchor used by the voice frame during Prepare: the seat object for the chair, passed with
    /// false.
    /// </summary>
    public PersonalRoomHeadResult GetVoicePopShowPos(int nChairId)
    {
        return new PersonalRoomHeadResult(_seatContainer.GetPersonalSeat(nChairId).transform, false);
    }
}
