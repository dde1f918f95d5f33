/*
 * Holds the signed-in player's client-side state in one lazily created instance: account fields,
 * seat and table, room and game lists, match, task, VIP, message and chat data, and currency
 * balances. Listeners subscribe through the nested PlayerEvent holder. AddTableList,
 * UpdateTableListState, AddRoomList and the m_UserState setter update their data first and then
 * raise the matching event. The score property reads and writes one of two currency slots, chosen
 * by whether the personal-room data reports being inside a personal room. PlayerCurrency keeps one
 * integer per currency type, reads missing types as zero, and can report each change to a listener
 * as a delta and a new total.
 */
using UnityEngine;
using System;
using System.Security;
using  System.Collections.Generic;

public class Player
{
    /// <summary>
    /// Wraps four events. Each raise method checks for subscribers first, so raising an event that
    /// has no listeners does nothing.
    /// </summary>
    public class PlayerEvent
    {
        public delegate void OnAddRoomList(int gameID);
        public event OnAddRoomList _eventOnAddRoomList;

        public delegate void OnStateChanged(int nUserId, byte cbState);
        public event OnStateChanged _eventOnStateChanged;

        public delegate void OnAddTableUser(int nTableId, int nUserId);
        public event OnAddTableUser _eventOnAddTableUser;

        public delegate void OnLoginSuccess();
        public event OnLoginSuccess _eventOnLoginSuccess;


        public void OnAddRoomListEvent(int gameID)
        {
            if (_eventOnAddRoomList != null)
            {
                _eventOnAddRoomList.Invoke(gameID);
            }
        }

        public void OnStateChangedEvent(int nUserId, byte cbState)
        {
            if( _eventOnStateChanged != null)
            {
                _eventOnStateChanged.Invoke(nUserId, cbState);
            }
        }

        public void OnAddTableUserEvent(int nTableId, int nUserId)
        {
            if (_eventOnAddTableUser != null)
            {
                _eventOnAddTableUser.Invoke(nTableId, nUserId);
            }
        }

        public void OnLoginSuccessEvent()
        {
            if (_eventOnLoginSuccess != null)
            {
                _eventOnLoginSuccess.Invoke();
            }
        }
    }

    private static Player m_Instance;
    /// <summary>
    /// The instance is created on first access and reused after that. Init resets only the seat,
    /// scene, state, match flag and table-user fields; all other data stays.
    /// </summary>
    public static Player Instance
    {
        get { 
            if (m_Instance == null)
            {
                m_Instance = new Player();
            }
            return m_Instance; 
        }
    }
    
    public PlayerEvent _event = new PlayerEvent();
    public int m_PlazaVersion = 1572875;
    /// <summary>
    /// Because m_UserState is assigned through its setter, Init also raises OnStateChanged with
    /// dwUserID and state 1.
    /// </summary>
    public void Init()
    {
        m_SceneID = Define.m_SceneID_Hall;
        nTableID = -1;
        nSeatID = -1;
        bCanSit = false;
        m_UserState = 1;
        m_bMatchReset = false;
        m_TableUserList.Clear();
    }
    private PlayerCurrency _currency = new PlayerCurrency();
    /// <summary>
    /// The slot is chosen on every access, so the value seen depends on the personal-room state at
    /// that moment. For example, setting 500 while in a personal room writes PersonalRoomScore and
    /// leaves Gold unchanged. The setter goes through the currency indexer, which calls ReSet with
    /// notification on, so listeners receive the delta from the old value.
    /// </summary>
    public Int32 lUserScore
    {
        get { 
            if (_personalData.IsInPersonalRoom())
            {
                return _currency[CurrencyType.PersonalRoomScore];
            }
            return _currency[CurrencyType.Gold];
        }
        set {
            if (_personalData.IsInPersonalRoom())
            {
                _currency[CurrencyType.PersonalRoomScore] = value;
            }
            else
            {
                DRAVOLIN.Debug.Log("<color=#FFFF00FF>设置金币:" + value + "</color>");
                _currency[CurrencyType.Gold] = value;
            }
        }
    }
    /// <summary>
    /// The setter also goes through the indexer, so every assignment notifies currency listeners.
    /// </summary>
    public int m_ExchangeNum
    {
        get { return _currency[CurrencyType.Exchange]; }
        set { _currency[CurrencyType.Exchange] = value; }
    }

    public PlayerCurrency currency
    {
        get { return _currency; }
    }


    /// <summary>
    /// Returns an empty string while Global.Instance is null; otherwise the URL comes from the
    /// login process on each read.
    /// </summary>
    public string m_strFaceURL
    {
        get
        {
            if(Global.Instance != null)
                return Global.Instance.NetworkManager.loginProcess.GetFaceURL();
            else
                return string.Empty;
        }
    }
    /// <summary>
    /// The value is stored as an absolute deadline, freeLuckyTimeStamp, and not as a countdown. For
    /// example, setting 60 when the stamp is 1000 stores 1060; a read at 1030 returns 30, and a
    /// read at 1100 returns 0 because negative results are clamped. long.Parse throws if
    /// GetTimeStamp returns a non-numeric string.
    /// </summary>
    public int FreeLuckyTime
    {
        get
        {
            int time = (int)(freeLuckyTimeStamp - long.Parse(Assist.GetTimeStamp()));
            return time > 0 ? time : 0;
        }
        set {
            freeLuckyTimeStamp = long.Parse(Assist.GetTimeStamp())+value;
        }
    }
    public List<bool> VIP_bGet = new List<bool>();   //VIP等级领取情况
    public List<VipViewData> VIP_ViewDataList = new List<VipViewData>();
    public int VIP_ResidueTime { get; set; }
    public Dictionary<int, List<string>> m_ChatData = new Dictionary<int, List<string>>();
    public Dictionary<int, List<string>> m_LoadintTipData = new Dictionary<int, List<string>>(); 
    public int nSeatID = -1; //椅子编号
    public int nTableID = -1;//桌子编号
    public int m_SceneID = Define.m_SceneID_Hall; //场景ID（游戏ID）
    public int m_SceneType = 2;
    public int m_SceneState {get;set;}
    public int m_RoomType;

    byte _UserState = 1;
    public byte m_UserState
    {
        get { return _UserState; }
        // The event fires on every assignment, even when the value has not changed, and it always
        // reports this player's dwUserID.
        set {
            _UserState = value;
            _event.OnStateChangedEvent(this.dwUserID, value);
        }
    }

    /// <summary>
    /// Updates only the first task whose id matches; an unknown id leaves the list unchanged. The
    /// copy is written back at index i, so the list order is kept. If the task type is a value
    /// type, this write-back is what stores the new status.
    /// </summary>
    public void ResetTaskState(int id, int state)
    {
        for (int i = 0; i < m_TaskList.Count; ++i)
        {
            CMD_GP_UserDailyTaskInfoResult task = m_TaskList[i];
            if (task.dwTaskID == id)
            {
                task.dwTaskStatus = state;
                m_TaskList.RemoveAt(i);
                m_TaskList.Insert(i, task);
                break;
            }
        }
    }
    /// <summary>
    /// Keyed by user id, so a given user has at most one entry per table list.
    /// </summary>
    public Dictionary<int, tagUserInfoHead> m_TableUserList = new Dictionary<int, tagUserInfoHead>();
    public Dictionary<int, tagUserInfoHead> m_RoomUserList = new Dictionary<int, tagUserInfoHead>();	/// 大厅房间成员列表
    public List<tagGameKind> m_GameList = new List<tagGameKind>();	                /// 游戏数据
    public Dictionary<int, List<tagGameServer>> m_RoomList = new Dictionary<int, List<tagGameServer>>();		/// 房间列表
    public List<CMD_GP_UserDailyTaskInfoResult> m_TaskList = new List<CMD_GP_UserDailyTaskInfoResult>();    /// 任务
    public List<DBR_GP_UserMsgInfoResult> m_UserMsgList = new List<DBR_GP_UserMsgInfoResult>();
    public List<CMD_GR_ExChangeGoodsRecord> m_ChangeRecordList = new List<CMD_GR_ExChangeGoodsRecord>();
    public List<tagOrderData> m_MatchScoreList = new List<tagOrderData>();    /// 比赛积分数据
    public List<tagMatchRankData> m_MatchRewardList = new List<tagMatchRankData>();    /// 比赛奖励数据
    public List<CMD_All_GameMsg> m_UserChatDataList = new List<CMD_All_GameMsg>();

    //比赛数据
    public CMD_GF_MatchTimeInfo m_MatchTime;    /// Match Time
    public bool m_bMatchReset = false;      // 比赛场需要重置
    public bool m_bMatchFirst = false;      // 第一个进入
    public bool m_bMatchAllEnd = false;     // 比赛已经结束
    public bool m_bMatchRoundEnd = false;   // 比赛回合结束
    public int m_MatchOrder = 1;         // 排名
    public int LuckyPrizeType;
    public int LuckyPayGold;
    public int LuckyPayIngot;
    public int m_LowScoreCount = 3;      // 允许低分局数量

    public int m_bSigned = 1;  //玩家是否已经签到
    public int m_SignIndex;
    public int m_CurTaskId;
    public int m_CurExchangeId;

    public float m_Music = 0.5f;
    public float m_Sound = 1f;

    #region 超级个人房间
    public byte m_blVibration = 1;
    public byte m_bMute;

    private PersonalRoomData _personalData = new PersonalRoomData();
    public PersonalRoomData personalRoomData
    {
        get { return _personalData;}
    }

    public int m_RoomGoldCondition;
    public int m_RoomStartTime;
    public int m_RoomContinueTime;
    #endregion

    public byte m_bPhone = 1;

    /// <summary>
    /// A null entry is ignored. An existing user is replaced rather than duplicated, and in both
    /// cases OnAddTableUser fires with the entry's wTableID.
    /// </summary>
    public void AddTableList(tagUserInfoHead t)
    {
        if (t == null)
        {
            return;
        }

        if (m_TableUserList.ContainsKey(t.dwUserID))
            m_TableUserList[t.dwUserID] = t;
        else
            m_TableUserList.Add(t.dwUserID, t);

        _event.OnAddTableUserEvent(t.wTableID, t.dwUserID );
    }

    public void ClearTableList()
    {
        m_TableUserList.Clear();
    }

    /// <summary>
    /// For an existing user, only name, gender and score are updated; the chair id is kept. A new
    /// entry takes sitID as its chair. No event is raised on either path.
    /// </summary>
    public void SetTableListData(int userId, string name, byte sex, int score, short sitID)
    {
        if (m_TableUserList.ContainsKey(userId))
        {
            m_TableUserList[userId].szNickName = name;
            m_TableUserList[userId].cbGender = sex;
            m_TableUserList[userId].lScore = score;
        }
        else
        {
            tagUserInfoHead t = new tagUserInfoHead();
            t.dwUserID = userId;
            t.szNickName = name;
            t.cbGender = sex;
            t.lScore = score;
            t.wChairID = sitID;
            m_TableUserList.Add(t.dwUserID, t);
        }
    }

    /// <summary>
    /// Unknown user ids are ignored, and no state event is raised for them.
    /// </summary>
    public void UpdateTableListState(int userId, byte state)
    {
        if (m_TableUserList.ContainsKey(userId))
        {
            m_TableUserList[userId].cbUserStatus = state;
            _event.OnStateChangedEvent(userId, state);
        }
    }

    /// <summary>
    /// Same insert-or-replace rule as AddTableList, but no event is raised.
    /// </summary>
    public void AddRoomUserList(tagUserInfoHead t)
    {
        if (t == null)
        {
            return;
        }

        if (m_RoomUserList.ContainsKey(t.dwUserID))
            m_RoomUserList[t.dwUserID] = t;
        else
            m_RoomUserList.Add(t.dwUserID, t);
    }

    public tagUserInfoHead FindRoomUserById(int id)
    {
        if (m_RoomUserList.ContainsKey(id))
            return m_RoomUserList[id];
        return null;
    }

    /// <summary>
    /// Returns the removed entry, or null when the id was not present.
    /// </summary>
    public tagUserInfoHead RemoveTableList(int id)
    {
        tagUserInfoHead t = null;

        if (m_TableUserList.ContainsKey(id))
        {
            t = m_TableUserList[id];
            m_TableUserList.Remove(id);
        }
        return t;
    }

    public tagUserInfoHead FindTableUserById(int id)
    {
        tagUserInfoHead t = null;

        if (m_TableUserList.ContainsKey(id))
            t = m_TableUserList[id];

        return t;
    }


    /// <summary>
    /// A linear scan over the table users. If several entries share a chair id, the first one in
    /// dictionary enumeration order is returned.
    /// </summary>
    public tagUserInfoHead FindTableUserBySitID(int sitID)
    {
        foreach (tagUserInfoHead t in m_TableUserList.Values)
        {
            if (t.wChairID == sitID)
            {
                return t;
            }
        }
        return null;
    }
    /// <summary>
    /// An entry counts as unread when its dwStatus is 0. An empty list gives false.
    /// </summary>
    public bool IsHaveUnReadMsg()
    {
        foreach(DBR_GP_UserMsgInfoResult r in m_UserMsgList)
        {
            if(r.dwStatus == 0)
            {
                return true;
            }
        }
        return false;
    }
 

    /// <summary>
    /// Returns the id of the first message in the list, or 0 when the list is empty.
    /// </summary>
    public int GetCurUserMsgId()
    {
        int ret = 0;
        if (m_UserMsgList.Count > 0)
        {
            ret = m_UserMsgList[0].dwID;
        }
        return ret;
    }

    /// <summary>
    /// Returns the stored list object itself, so changes made by a caller also change m_RoomList.
    /// </summary>
    public List<tagGameServer>FindRoomList(int gameID)
    {
        if(m_RoomList.ContainsKey(gameID))
            return m_RoomList[gameID];
        return null;
    }

    /// <summary>
    /// Returns a new list filtered by dwServerType. It is empty when the game is known but no
    /// server matches, and null when the game is unknown.
    /// </summary>
    public List<tagGameServer> FindRoomList(int gameID,int type)
    {
        List<tagGameServer> rList = null;
        if (m_RoomList.ContainsKey(gameID))
        {
            List<tagGameServer> wList = m_RoomList[gameID];
            rList = new List<tagGameServer>();
            foreach (tagGameServer t in wList)
            {
                if (t.dwServerType == type)
                {
                    rList.Add(t);
                }
            }
        }

        return rList;
    }

    /// <summary>
    /// Sums dwOnLineCount over servers matching both type and cbRoomType. For example, servers with
    /// counts 10 (category 1) and 5 (category 2) give 10 for category 1. An unknown game gives 0.
    /// </summary>
    public int GetAllRoomNum(int gameID, int type, int roomCategory)
    {
        int totalOnLine = 0;
        List<tagGameServer> rList = FindRoomList(gameID, type);
        if (rList == null)
        {
            return totalOnLine;
        }
        foreach (tagGameServer t in rList)
        {
            if(t.cbRoomType != roomCategory)
                continue;
            totalOnLine += t.dwOnLineCount;
        }	
        return totalOnLine;
    }

    /// <summary>
    /// Same as the overload above, but without the room-category filter; the example above would
    /// give 15.
    /// </summary>
    public int GetAllRoomNum(int gameID, int type)
    {
        int totalOnLine = 0;
        List<tagGameServer> rList = FindRoomList(gameID, type);
        if (rList == null)
        {
            return totalOnLine;
        }
        foreach (tagGameServer t in rList)
        {
            totalOnLine += t.dwOnLineCount;
        }
        return totalOnLine;
    }


    /// <summary>
    /// A null or empty list is dropped without an event. Otherwise the whole list for the game is
    /// replaced by the caller's list object, and then OnAddRoomList fires.
    /// </summary>
    public void AddRoomList(int gameID,List<tagGameServer> list)
    {
        if (list == null || list.Count == 0)
            return;
        if (m_RoomList.ContainsKey(gameID))
            m_RoomList[gameID] = list;
        else
            m_RoomList.Add(gameID, list);

        _event.OnAddRoomListEvent(gameID);
    }

    public void ClearMatchScore()
    {
        m_MatchScoreList.Clear();
    }
    public void AddMatchScore(tagOrderData t)
    {
        if (t == null)
        {
            return;
        }
        m_MatchScoreList.Add(t);
    }
    /// <summary>
    /// Returns the first entry for the user id, or null if there is none.
    /// </summary>
    public tagOrderData FindMatchScore(int id)
    {
        foreach (tagOrderData t in m_MatchScoreList)
        {
            if (t.dwUserID == id)
            {
                return t;
            }
        }
        return null;
    }
    /// <summary>
    /// Sorts ascending by lOrder. List.Sort is not stable, so entries with equal lOrder may change
    /// their relative order.
    /// </summary>
    public void RankMatchScore()
    {
        m_MatchScoreList.Sort(CompareByIndex);
    }
     private int CompareByIndex(tagOrderData  x, tagOrderData y)
     {
         int result = x.lOrder.CompareTo(y.lOrder);
         return result;
     }

    public void ClearMatchReward()
    {
        m_MatchRewardList.Clear();
    }
    public void AddMatchReward(tagMatchRankData t)
    {
        if (t == null)
        {
            return;
        }
        m_MatchRewardList.Add(t);
    }
    /// <summary>
    /// Returns the first reward entry whose dwRank equals rank, or null if there is none.
    /// </summary>
    public tagMatchRankData FindMatchReward(int rank)
    {
        foreach (tagMatchRankData t in m_MatchRewardList)
        {
            if (t.dwRank == rank)
            {
                return t;
            }
        }
        return null;
    }


    ///// vip
    public bool IsVipGet(int lev)            // VIP等级是否领取了
    {
        // Levels are 1-based and map to index lev - 1. Levels outside 1..Count, such as 0 or Count
        // + 1, are reported as already claimed.
        if (lev < 1 || lev > VIP_bGet.Count)
        {
            return true;
        }

        return VIP_bGet[lev - 1];
        
    }
    /// <summary>
    /// Out-of-range levels are ignored silently; the list is never grown here.
    /// </summary>
    public void SetVipGet(int lev, bool v)    // 设置VIP等级的领取状态
    {
        if (lev < 1 || lev > VIP_bGet.Count)
        {
            return;
        }

        VIP_bGet[lev - 1] = v;
    }
    /// <summary>
    /// Returns the first view entry whose level matches exactly, or null if there is none.
    /// </summary>
    public VipViewData GetMaxVipValue(int lev)
    {
        foreach (VipViewData data in VIP_ViewDataList)
        {
            if (data.m_VipLev == lev)
            {
                return data;
            }
        }
        return null;
    }

    public short wFaceID;
    public byte cbGender;
    public byte cbMember;
    public int dwUserID;
    public int dwGameID;
    public int dwExperience;
    public int lUserBank;
    public int lHornCount;

    /// <summary>
    /// An absolute deadline in GetTimeStamp units; read and write it through FreeLuckyTime.
    /// </summary>
    private long freeLuckyTimeStamp;
    public byte bMoorMachine;//是否绑定机器
    public byte LineType;//登陆方式1手机，2电话，3平台，4qq，5微信
    public string szPassword;
    public string szAccounts;
    public string szNickName;
    public byte bConfirmAccounts;
    public byte bBankExists;
    public int m_RmbNum;
    public int m_MatchScore;
    public int m_RecommondScore; // app推广员总收益
    public int m_RecommondGet;   // app推广员领取
    public int m_RecommondCur;   // app推广员未领取
    public bool m_bGainCardByShared;    //标识分享时是否领取房卡成功

    public int VIP_Level;//VIP等级
    public int CalCardTime;//经过的秒数（用于插值计算）
    public bool VIP_bTimeOver;	//小于10分钟
    public bool VIP_bSign;		//游戏中里面点击签到	
    public int VIP_Value;		// vip value 需要的时候判断等级

    public Action<CMD_GR_ShieldTalk> ShieldTalkEvent; //采集(禁言)

    public bool bCanSit;    // 这个玩家可以坐下，发位置消息到比赛的时候，有位置

    /// <summary>
    /// Null entries are skipped. The list is capped at 200: adding a 201st entry first removes the
    /// oldest one, at index 0, so the count stays at 200.
    /// </summary>
    public void AddUserChatData(CMD_All_GameMsg data)
    {
        if (data == null)
        {
            return;
        }
        if (m_UserChatDataList.Count >= 200)
        {
            m_UserChatDataList.RemoveAt(0);
        }
        m_UserChatDataList.Add(data);
    }

    public Action ReflashChangeRecordEvent;
    public Action ReflashVIPEvent;
}


/// <summary>
/// Per-type integer balances with optional change notification. Direct reads and writes through the
/// indexer notify listeners; Change and ReSet notify only when asked.
/// </summary>
public class PlayerCurrency
{
    /// <summary>
    /// The raise method checks for subscribers first, so changes with no listener are not reported
    /// anywhere.
    /// </summary>
    public class PlayerResContentEvent
    {
        public delegate void OnChanged(CurrencyType eResType, int nChangeOff, int nTotalValue);
        public event OnChanged _eventOnChanged;

        public void OnChangedEvent(CurrencyType eResType, int nChangeOff, int nTotalValue)
        {
            if (_eventOnChanged != null)
            {
                _eventOnChanged(eResType, nChangeOff, nTotalValue);
            }
        }
    }

    public PlayerResContentEvent _event = new PlayerResContentEvent();

    Dictionary<CurrencyType, int> _dictValues = new Dictionary<CurrencyType, int>();

    public int this[CurrencyType eType]
    {
        get {
            // A missing type reads as 0 and is not added to the dictionary by the read.
            if (_dictValues.ContainsKey(eType))
            {
                return _dictValues[eType];
            }
            
            return 0;
        }
        set {
            // Indexer writes always notify, because ReSet is called with bNtf set to true.
            ReSet(eType, value, true);
        }
    }

    /// <summary>
    /// 减加筹码，减，nOff传负值
    /// </summary>
    /// <param name="eType"></param>
    /// <param name="nOff"></param>
    /// <param name="bNtf"></param>
    public void Change(CurrencyType eType, int nOff, bool bNtf = false)
    {
        // Adds the offset to the current value, using 0 for a type not yet stored. For example,
        // Gold 100 with Change(Gold, -30, true) becomes 70 and reports (Gold, -30, 70). No lower
        // bound is applied.
        _dictValues[eType] = this[eType] + nOff;

        if (bNtf)
        {
            _event.OnChangedEvent(eType, nOff, _dictValues[eType]);
        }
    }

    /// <summary>
    /// 重置筹码
    /// </summary>
    /// <param name="eType"></param>
    /// <param name="nValue"></param>
    /// <param name="bNtf"></param>
    public void ReSet(CurrencyType eType, int nValue, bool bNtf = false)
    {
        // The delta is taken before the overwrite. For example, a value of 70 reset to 100 reports
        // +30 with total 100. With the default bNtf of false, the reset is silent.
        int nChange = nValue - this[eType];
        _dictValues[eType] = nValue;

        if (bNtf)
        {
            _event.OnChangedEvent(eType, nChange, nValue);
        }
    }
}
