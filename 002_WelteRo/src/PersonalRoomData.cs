/*
 * Keeps the client-side state of a personal room and forwards its requests. Each Send_ method
 * passes stored values such as CurRoomCode, TableId and ReqRoomIndex to LobbyResolveData or
 * RoomResolveData, so those values must be set before the call. Replies are stored through
 * SetCurRoomInfo, the Begin/Add record pairs and the property setters, and listeners are notified
 * through the event holder in _event. Room settings come either from SetSendCreateRoomData before
 * a create request or from SetCurRoomInfo, and both write the same fields. ResetData clears
 * per-session flags but leaves room settings and record collections in place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PersonalRoomData
{
    /// <summary>
    /// Holds one event per reply kind. Each On...Event method raises its event only when a handler
    /// is attached, so calling it with no subscribers does nothing.
    /// </summary>
    public class PersonalRoomDataEvent
    {
        #region 委托定义

        public delegate void OnCreateRoom(int nRes, string strErrorInfo, int nRoomCode);

        public delegate void OnJoinRoom(int nRes, int nMsgType, string strErrorInfo);

        public delegate void OnSitReq(int nTargetUserID, int nTableId, int nChairID, string strNickName, byte cbGender, string strFaceURL);

        public delegate void OnSeachRoomCodeInfo(int nKindID, int nServerID, int nRoomPort, string strLogonURI);

        public delegate void OnRoomInfoNtf(int dwRoomCode, int dwTableID, int dwBaseScore, int dwRoomTimes);

        public delegate void OnDissMissGame(DismissType resType, string strDesc);

        public delegate void OnKickUser(int nRes, string strDesc);

        public delegate void OnFriendRoomRecordGeted();

        public delegate void OnFriendRoomRecordDetailGeted();

        public delegate void OnFriendRoomCreatedRecordGeted();

        public delegate void OnFriendRoomJoinedRecordGeted();

        public delegate void OnSharePersonalResult(int nRes, int nRoomCard);

        public delegate void OnInRoomRecordGeted(bool bIsRoundEnd);

        public delegate void OnGameState(PersonalGameState state);

        public delegate void OnPlayerTimeOver(int nTotalWaitDur);

        #endregion

        #region 定义事件

        public event OnCreateRoom _eventOnCreateRoom;
        public event OnJoinRoom _eventOnJoinRoom;
        public event OnSitReq _eventOnSitReq;
        public event OnSeachRoomCodeInfo _eventOnSeachRoomCodeInfo;
        public event OnRoomInfoNtf _eventOnRoomInfoNtf;
        public event OnDissMissGame _eventOnDissMissGame;
        public event OnKickUser _eventOnKickUser;
        public event OnFriendRoomRecordGeted _eventOnFriendRoomRecordGeted;
        public event OnFriendRoomRecordDetailGeted _eventOnFriendRoomRecordDetailGeted;
        public event OnFriendRoomCreatedRecordGeted _eventOnFriendRoomCreatedRecordGeted;
        public event OnFriendRoomJoinedRecordGeted _eventOnFriendRoomJoinedRecordGeted;
        public event OnSharePersonalResult _eventOnSharePersonalResult;
        public event OnInRoomRecordGeted _eventOnInRoomRecordGeted;
        public event OnGameState _eventOnGameState;
        public event OnPlayerTimeOver _eventOnPlayerTimeOver;

        public void OnCreateRoomEvent(int nRes, string strErrorInfo, int nRoomCode)
        {
            if (this._eventOnCreateRoom != null)
            {
                this._eventOnCreateRoom(nRes, strErrorInfo, nRoomCode);
            }
        }

        public void OnJoinRoomEvent(int nRes, int nMsgType, string strErrorInfo)
        {
            if (this._eventOnJoinRoom != null)
            {
                this._eventOnJoinRoom(nRes, nMsgType, strErrorInfo);
            }
        }

        public void OnSitReqEvent(int nTargetUserID, int nTableId, int nChairID, string strNickName, byte cbGender, string strFaceURL)
        {
            if (this._eventOnSitReq != null)
            {
                this._eventOnSitReq(nTargetUserID, nTableId, nChairID, strNickName, cbGender, strFaceURL);
            }
        }

        public void OnSeachRoomCodeInfoEvent(int nKindID, int nServerID, int nRoomPort, string strLogonURI)
        {
            if (this._eventOnSeachRoomCodeInfo != null)
            {
                this._eventOnSeachRoomCodeInfo(nKindID, nServerID, nRoomPort, strLogonURI);
            }
        }

        public void OnRoomInfoNtfEvent(int dwRoomCode, int dwTableID, int dwBaseScore, int dwRoomTimes)
        {
            if (this._eventOnRoomInfoNtf != null)
            {
                this._eventOnRoomInfoNtf(dwRoomCode, dwTableID, dwBaseScore, dwRoomTimes);
            }
        }

        /// <summary>
        /// The code is stored as the current dismiss type before the event is raised, so handlers
        /// receive the stored DismissType rather than the raw int. An int outside the enum, such as
        /// 5, is kept as it is, because the cast does not check it. If anything in the try block
        /// throws, the type falls back to OwnerDismiss.
        /// </summary>
        public void OnDissMissGameEvent(int nRes, string strDesc)
        {
  
            try
            {
                Player.Instance.personalRoomData.CurDismissType = (DismissType)nRes;
                Debug.LogFormat("<color=orange>[Warning]</color>--- {0}  房间解散： {1}",nRes, strDesc);
            }
            catch (Exception ex)
            {
                Debug.LogWarning("<color=orange>[Warning]</color>---房间解散异常：" + ex.Message);
                Player.Instance.personalRoomData.CurDismissType = DismissType.OwnerDismiss;
            }
            if (this._eventOnDissMissGame!= null)
            {
                this._eventOnDissMissGame(Player.Instance.personalRoomData.CurDismissType, strDesc);
            }
        }

        public void OnKickUserEvent(int nRes, string strDesc)
        {
            if (this._eventOnKickUser!= null)
            {
                this._eventOnKickUser(nRes, strDesc);
            }
        }

        public void OnFriendRoomRecordGetedEvent()
        {
            if (this._eventOnFriendRoomRecordGeted!= null)
            {
                this._eventOnFriendRoomRecordGeted();
            }
        }

        public void OnFriendRoomRecordDetailGetedEvent()
        {
            if (this._eventOnFriendRoomRecordDetailGeted!= null)
            {
                this._eventOnFriendRoomRecordDetailGeted();
            }
        }

        public void OnFriendRoomCreatedRecordGetedEvent()
        {
            if (this._eventOnFriendRoomCreatedRecordGeted!= null)
            {
                this._eventOnFriendRoomCreatedRecordGeted();
            }
        }

        public void OnFriendRoomJoinedRecordGetedEvent()
        {
            if (this._eventOnFriendRoomJoinedRecordGeted!= null)
            {
                this._eventOnFriendRoomJoinedRecordGeted();
            }
        }

        public void OnSharePersonalResultEvent(int nRes, int nRoomCard)
        {
            if (this._eventOnSharePersonalResult!= null)
            {
                this._eventOnSharePersonalResult(nRes, nRoomCard);
            }
        }

        public void OnInRoomRecordGetedEvent(bool bIsRoundEnd)
        {
            if (this._eventOnInRoomRecordGeted!= null)
            {
                this._eventOnInRoomRecordGeted(bIsRoundEnd);
            }
        }

        public void OnGameStateEvent(PersonalGameState state)
        {
            if (this._eventOnGameState!= null)
            {
                this._eventOnGameState(state);
            }
        }

        public void OnPlayerTimeOverEvent(int nTotalWaitDur)
        {
            if (this._eventOnPlayerTimeOver!= null)
            {
                this._eventOnPlayerTimeOver(nTotalWaitDur);
            }
        }
        #endregion
    }

    /// <summary>
    /// GeneratePopMessage builds text only for enFriendRoomKind_Base; the other two kinds give an
    /// empty string.
    /// </summary>
    public enum FriendRoomKind
    {
        enFriendRoomKind_Time = 0,
        enFriendRoomKind_Round = 1,
        enFriendRoomKind_Base = 2
    };

    public enum PersonalGameState
    {
        Prepare = 0,
        Init = 1,
        Playing = 2,
    }

    /// <summary>
    /// None is the value after construction and after ResetData.
    /// </summary>
    public enum DismissType
    {
        None = 0,
        RoomOverDismiss = 1,
        OwnerDismiss = 2,

        OutCardTimeOverDismiss = 999,
    }

    #region 成员变量

    /// <summary>
    /// The single event holder for this room data; subscribe to its events to receive what its
    /// On...Event methods raise.
    /// </summary>
    public PersonalRoomDataEvent _event = new PersonalRoomDataEvent();

    private List<DBR_GR_FriendRoomRecord> _lstRecord = new List<DBR_GR_FriendRoomRecord>();

    public List<DBR_GR_FriendRoomRecord> lstRecord
    {
        get { return _lstRecord;}
    }

    /// <summary>
    /// Clears the history list. Call it before adding a fresh batch, or the new records mix with
    /// the old ones.
    /// </summary>
    public void BeginAddRoomRecord()
    {
        this._lstRecord.Clear();
    }

    /// <summary>
    /// The list is sorted again after every add, so lstRecord stays ordered at each step. Adding n
    /// records means n sorts.
    /// </summary>
    public void AddRoomRecord(DBR_GR_FriendRoomRecord record)
    {
        this._lstRecord.Add(record);
        this._lstRecord.Sort(CompairRoomRecord);

    }

    /// <summary>
    /// The arguments are swapped, so the sort runs in descending order of szDateTime as ranked by
    /// string.Compare. This gives newest first only when every string uses a format whose text
    /// order follows time.
    /// </summary>
    private int CompairRoomRecord(DBR_GR_FriendRoomRecord record1, DBR_GR_FriendRoomRecord record2)
    {
        return string.Compare( record2.szDateTime,record1.szDateTime) ;
    }



    private List<DBR_GR_FriendRoomRecordDetail> _lstRecordDetail = new List<DBR_GR_FriendRoomRecordDetail>();

    public List<DBR_GR_FriendRoomRecordDetail> lstRecordDetail
    {
        get { return this._lstRecordDetail;}
    }

    public void ClearRoomRecordDetail()
    {
        this._lstRecordDetail.Clear();
    }

    public void AddRoomRecordDetail(DBR_GR_FriendRoomRecordDetail detail)
    {
        this._lstRecordDetail.Add(detail);
        this._lstRecordDetail.Sort(CompairRoomRecordDetail);
    }

    /// <summary>
    /// Sorts in descending order of dwExScore, so the highest score comes first. Equal scores
    /// return 0 and may change places, because List.Sort is not stable.
    /// </summary>
    private int CompairRoomRecordDetail(DBR_GR_FriendRoomRecordDetail record1, DBR_GR_FriendRoomRecordDetail record2)
    {
        if (record1.dwExScore > record2.dwExScore)
        {
            return -1;
        }
        else if (record1.dwExScore < record2.dwExScore)
        {
            return 1;
        }
        return 0;
    }



    private Dictionary<int, DBR_GR_FriendRoomCreateRecord> _dictCreatedRecord = new Dictionary<int, DBR_GR_FriendRoomCreateRecord>();

    public Dictionary<int, DBR_GR_FriendRoomCreateRecord> DictCreatedRecord
    {
        get { return this._dictCreatedRecord;}
    }

    public void BeginAddCreatedRoomRecord()
    {
        this._dictCreatedRecord.Clear();
    }

    /// <summary>
    /// Keyed by room code, and a repeated dwRoomCode replaces the earlier record, so the last one
    /// added wins.
    /// </summary>
    public void AddCreatedRoomRecord(DBR_GR_FriendRoomCreateRecord detail)
    {
        if (this._dictCreatedRecord.ContainsKey(detail.dwRoomCode))
        {
            this._dictCreatedRecord[detail.dwRoomCode] = detail;
        }
        else
        {
            this._dictCreatedRecord.Add(detail.dwRoomCode, detail);
        }
    }


    private Dictionary<int, DBR_GR_FriendRoomJoinRecord> _dictJoinedRecord = new Dictionary<int, DBR_GR_FriendRoomJoinRecord>();

    public Dictionary<int, DBR_GR_FriendRoomJoinRecord> DictRecordJoined
    {
        get { return this._dictJoinedRecord;}
    }

    public void BeginAddJoinedRoomRecord()
    {
        this._dictJoinedRecord.Clear();
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException when the room code is already present, so
    /// BeginAddJoinedRoomRecord has to clear the dictionary before a batch is added again.
    /// </summary>
    public void AddJoinedRoomRecord(DBR_GR_FriendRoomJoinRecord detail)
    {
        this._dictJoinedRecord.Add(detail.dwRoomCode, detail);
    }



    private DismissType _eIsRoomDismissType = DismissType.None;
    public DismissType CurDismissType
    {
        get{ return _eIsRoomDismissType;}
        set { _eIsRoomDismissType = value;}
    }


    /// <summary>
    /// Only stored here; ResetData sets it back to 0.
    /// </summary>
    private int _nOperaTimeOutLeftDur = 0;
    public int OperaTimeOutLeftDur
    {
        get {return _nOperaTimeOutLeftDur; }
        set { _nOperaTimeOutLeftDur = value; }
    }


    private bool _bConnectRoomByPersonal = false;

    public bool ConnectRoomByPersonal
    {
        get
        {
            return this._bConnectRoomByPersonal;
        }
        set
        {
            this._bConnectRoomByPersonal = value;
        }
    }

    /// <summary>
    /// User IDs counted at the player's table. Only ResetData removes entries, so a user who has
    /// left is still counted.
    /// </summary>
    private HashSet<int> _checkTableIsFull = new HashSet<int>();
    /// <summary>
    /// Adds the user to the count and returns whether the table has reached nLimitCount while the
    /// local player has no seat. It returns false, without counting, when the player or the user
    /// has no table (-1), when the user is the player, or when cbUserStatus is 1 or lower or equals
    /// 4. The HashSet stops a repeated ID from counting twice. Example: with nLimitCount 3 and
    /// nSeatID -1, the third different user at the player's table with status 2 makes it return
    /// true.
    /// </summary>
    public bool AddTableUserAndCheckTableIsFull(tagUserInfoHead user,int nLimitCount)
    {
        Debug.Log("<color=#FFA300FF>userId:" + user.dwUserID + " state:" + user.cbUserStatus + " table:" + user.wTableID + " chair:" + user.wChairID +"</color>");
        if (Player.Instance.nTableID == -1 
            || user.wTableID == -1
            || user.dwUserID == Player.Instance.dwUserID
            || user.cbUserStatus <= 1
            || user.cbUserStatus == 4)
        {
            return false;
        }

        if (Player.Instance.nTableID == user.wTableID)
        {
            this._checkTableIsFull.Add(user.dwUserID);
        }

        if (this._checkTableIsFull.Count >= nLimitCount && Player.Instance.nSeatID == -1)
        {
            return true;
        }
        return false;
    }
    #region 好友房数据

    private FriendRoomKind _roomKind = FriendRoomKind.enFriendRoomKind_Base;
    private int _nRoomCard = 0;
    private int _nRoomTime = 0;
    private int _nRoomBaseScore = 0;
    private byte _cbRoomType = 0;
    private bool _bAgreenSit = false;
    /// <summary>
    /// Stores the settings that Send_CreateRoom sends. SetCurRoomInfo later overwrites these same
    /// fields with the server's values.
    /// </summary>
    public void SetSendCreateRoomData(FriendRoomKind roomKind, int nRoomCard, int nRoomTime, int nRoomBaseScore, byte cbRoomType, bool bAgreenSit)
    {
        this._roomKind = roomKind;
        this._nRoomCard = nRoomCard;
        this._nRoomTime = nRoomTime;
        this._nRoomBaseScore = nRoomBaseScore;
        this._cbRoomType = cbRoomType;
        this._bAgreenSit = bAgreenSit;
    }

    /// <summary>
    /// The index sent by Send_ReqRecordDetail, so set it before that call. ResetData sets it back
    /// to 0.
    /// </summary>
    private int _nReqRoomIndex = 0;
    public int ReqRoomIndex
    {
        get
        {
            return _nReqRoomIndex;
        }
        set
        {
            _nReqRoomIndex = value;
        }
    }

    private int _nRoomCode = 0;
    public int CurRoomCode
    {
        get
        {
            return _nRoomCode;
        }
        set
        {
            _nRoomCode = value;
        }
    }

    /// <summary>
    /// Only SetCurRoomInfo sets this. Until then it is -1, and that is the value
    /// Send_InRoomRecordReq and Send_SitReq would send.
    /// </summary>
    private int _nTableId = -1;
    public int TableId
    {
        get { return this._nTableId; }
    }

    private int _nRoomOwner = 0;
    public int RoomOwner
    {
        get
        {
            return _nRoomOwner;
        }
    }

    private string _strRoomOwner = string.Empty;
    public string RoomHosterName
    {
        get
        {
            return this._strRoomOwner;
        }
    }

    public int RoomBaseScore
    {
        get
        {
            return this._nRoomBaseScore;
        }
    }

    public FriendRoomKind RoomKind
    {
        get
        {
            return _roomKind;
        }
    }

    public int RoomTimes
    {
        get
        {
            return _nRoomTime;
        }
    }

    private int _nRoomRound = 0;
    public int RoomRound
    {
        get
        {
            return this._nRoomRound;
        }
    }

    public byte RoomType
    {
        get
        {
            return this._cbRoomType;
        }
    }

    public bool SitCtrl
    {
        get
        {
            return this._bAgreenSit;
        }
    }

    /// <summary>
    /// The anchor time, and the seconds left as of that anchor, used by RoomLeftTime.
    /// </summary>
    DateTime _dtGetLeftTime;
    int _nGetedLeftTime;
    public int RoomLeftTime
    {
        get
        {
            // Counts down in whole seconds from the last anchor, then moves the anchor forward by
            // exactly the seconds taken off, so leftover fractions carry into the next read. The
            // result never goes below 0. Example: set to 60 at time T. A read at T+2.7s takes off
            // 2, returns 58 and moves the anchor to T+2. A read at T+3.4s takes off 1 more (1.4 is
            // truncated) and returns 57.
            int nElapsed = (int)(DateTime.Now - this._dtGetLeftTime).TotalSeconds;
            this._nGetedLeftTime -= nElapsed;
            this._dtGetLeftTime = this._dtGetLeftTime.AddSeconds(nElapsed);
            this._nGetedLeftTime = Mathf.Max(0, this._nGetedLeftTime);
            return this._nGetedLeftTime;

        }
        // Restarts the countdown from now with the given number of seconds.
        set
        {
            this._dtGetLeftTime = DateTime.Now;
            this._nGetedLeftTime = value;
        }
    }

    /// <summary>
    /// Copies the server's room info into every room field and restarts RoomLeftTime. It also sets
    /// Player.Instance.nTableID, which AddTableUserAndCheckTableIsFull compares users against.
    /// </summary>
    public void SetCurRoomInfo(CMD_GR_RoomInfo info)
    {
        CurRoomCode = info.dwRoomCode;
        _nRoomBaseScore = info.dwBaseScore;
        _nRoomTime = info.dwRoomTimes;
        _nTableId = info.dwTableID;
        _nRoomOwner = info.dwRoomOwner;
        _nRoomCard = info.dwRoomCard;
        _nRoomRound = info.dwRoomRound;
        _roomKind = (FriendRoomKind)info.cbRoomKind;
        _cbRoomType = info.cbRoomType;
        _bAgreenSit = info.bNeedAgree;
        _strRoomOwner = info.cbOwnerName;
        RoomLeftTime = info.dwRoomLeaveTime;
        Player.Instance.nTableID = info.dwTableID;
    }

    /// <summary>
    /// 构建对话框信息
    /// </summary>
    /// <returns></returns>
    public string GeneratePopMessage()
    {
        FriendRoomKind temp = _roomKind;
        // Base-score rooms get the localized text formatted with the base score. Time and round
        // rooms fall through to the empty string.
        switch (temp)
        {
            case FriendRoomKind.enFriendRoomKind_Time:
            case FriendRoomKind.enFriendRoomKind_Round:
         
                break;
            case FriendRoomKind.enFriendRoomKind_Base:
            	return string.Format(Localization.GetValue("qingqiudairu", LocaliztionLan.CN, true), this._nRoomBaseScore);
            default:
                break;
        }
        return string.Empty;

    }
    #endregion

    #endregion

    #region 成员方法
    /// <summary>
    /// True only when the room code is positive and an owner is known. ResetData sets CurRoomCode
    /// to 0 but leaves the owner, so a reset alone makes this return false.
    /// </summary>
    public bool IsInPersonalRoom()
    {
        if (CurRoomCode <= 0 || RoomOwner == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Table ID, owner, room settings, the left-time countdown and the record collections are not
    /// touched here; only SetCurRoomInfo and the record methods refresh them.
    /// </summary>
    public void ResetData()
    {
        this._checkTableIsFull.Clear();
        this.ConnectRoomByPersonal = false;
        this._nReqRoomIndex = 0;
        CurRoomCode = 0;
        this._eIsRoomDismissType = DismissType.None;
        this._nOperaTimeOutLeftDur = 0;
    }

    public void Send_ReqFriendRoomRecord()
    {
        LobbyResolveData.Instance.SendGetFriendRoomRecord();
    }

    /// <summary>
    /// Sends ReqRoomIndex, so set that value first.
    /// </summary>
    public void Send_ReqRecordDetail()
    {
        LobbyResolveData.Instance.SendGetRecordDetail(_nReqRoomIndex);
    }

    public void Send_ReqCreatedRecord()
    {
        LobbyResolveData.Instance.SendGetFriendRoomCreated();
    }

    public void Send_ReqJoinedRecord()
    {
        LobbyResolveData.Instance.SendGetFriendRoomJoined();
    }

    /// <summary>
    /// Sends the values stored by SetSendCreateRoomData or SetCurRoomInfo, so one of them must run
    /// first.
    /// </summary>
    public void Send_CreateRoom()
    {
        RoomResolveData.Instance.SendFriendCreateRoom((byte)_roomKind, _nRoomCard, _nRoomTime, _nRoomBaseScore, _cbRoomType, _bAgreenSit);
    }

    /// <summary>
    /// Uses CurRoomCode, which must be set before this call.
    /// </summary>
    public void Send_JoinRoom()
    {
        UnityEngine.Debug.Log("<color=cyan><size=44>SendJoinRoom</size>:" + CurRoomCode +"</color>");
        RoomResolveData.Instance.SendFriendJoinRoom(CurRoomCode);
    }

    public void Send_SitRoomOP(int nTargetUserId, int nTableId, int nChairId, bool bAgreen)
    {
        RoomResolveData.Instance.SendFriendSitRoomOP(nTargetUserId, nTableId, nChairId, bAgreen);
    }

    /// <summary>
    /// Also uses CurRoomCode, which must be set first.
    /// </summary>
    public void Send_SeachRoomCodeInfo()
    {
        LobbyResolveData.Instance.SendSearchRoomCodeInfo(CurRoomCode);
    }

    public void Send_DissMissGame(int nTableId)
    {
        RoomResolveData.Instance.SendFriendDissMissGame(nTableId);
    }

    public void Send_SharePersonalSuccess()
    {
        LobbyResolveData.Instance.SendSharePersonalSuccess();
    }

    /// <summary>
    /// TableId comes from SetCurRoomInfo and is -1 before that runs.
    /// </summary>
    public void Send_InRoomRecordReq()
    {
        RoomResolveData.Instance.Send_ReqInRoomRecord(this.TableId);
    }

    public void Send_KickUser(int nTargetUser, int nTableId)
    {
        RoomResolveData.Instance.SendFriendKickUser(nTargetUser, nTableId);
    }

    public void Send_SitReq(int nChairIndex)
    {
        RoomResolveData.Instance.Send_SitDown_Personal(this.TableId, nChairIndex);
    }

    /// <summary>
    /// Standing up reuses the sit-down request, with both table and chair set to -1.
    /// </summary>
    public void Send_StandUp()
    {
        RoomResolveData.Instance.Send_SitDown_Personal(-1, -1);
    }
    #endregion
}
