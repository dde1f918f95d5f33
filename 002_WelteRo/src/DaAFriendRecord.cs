/*
 * Keeps per-round and whole-game score records for a friend room in one shared manager instance.
 * Per-round data arrives as CMD_S_FriendTimeRecord messages. Each one becomes a
 * DaARecodDataCurrent with up to five seat entries keyed by seat index, stored under its round
 * index. Totals arrive as CMD_S_FriendTotalRecord and are appended to a list in arrival order.
 * Lookups for a missing round or an out-of-range total index fall back to a default record instead
 * of returning null, and both stores stay filled until the matching Clear method runs.
 */
using System;
using System.Collections.Generic;

//战绩数据

public class DaARecodDataCurrent
{
    /// <summary>
    /// Round index this record belongs to. DefualtData sets it to 1, and AddRecodDataCurrent sets
    /// it to the round index it was called with.
    /// </summary>
    public int _currentRound;
    /// <summary>
    /// 头像数据，姓名数据，局数分数数据
    /// </summary>
    public Dictionary<int, playerData> _playerDataDic = new Dictionary<int, playerData>();

    /// <summary>
    /// 头像数据，姓名数据，局数分数数据
    /// </summary>
    public struct playerData
    {
        /// <summary>
        /// 玩家ID
        /// </summary>
        public int _userID;
        /// <summary>
        /// 玩家头像
        /// </summary>
        public string _headURL;
        /// <summary>
        /// 玩家姓名
        /// </summary>
        public string _name;
        /// <summary>
        /// 玩家分数
        /// </summary>
        public int _fen;
    }
    /// <summary>
    /// 获取默认数据
    /// </summary>
    /// <returns></returns>
    public static DaARecodDataCurrent DefualtData()
    {
        // Builds a placeholder with five empty seats keyed 0 to 4, zero IDs and scores, and round
        // 1. It is returned for a missing round, so a row showing round plus one displays 2.
        DaARecodDataCurrent dataCurrent = new DaARecodDataCurrent();
        dataCurrent._playerDataDic.Clear();
        //初始化5个角色
        for (int i = 0, count = 5; i < count; i++)
        {
            playerData playerData;
            playerData = new playerData();
            playerData._headURL = string.Empty;
            playerData._name = string.Empty;
            playerData._userID = 0;
            playerData._fen = 0;
            dataCurrent._playerDataDic.Add(i, playerData);
        }
        dataCurrent._currentRound = 1;
        return dataCurrent;
    }

    public void Add(int indx, playerData data)
    {
        // A negative user ID drops the entry. An existing seat key is overwritten, so the last
        // call for a seat wins.
        if (data._userID < 0)
        {
            return;
        }
        if (!_playerDataDic.ContainsKey(indx))
        {
            _playerDataDic.Add(indx, data);
        }
        else
            _playerDataDic[indx] = data;
    }

}
public class DaARecodDataTotal
{

}


public class DaARecodDataManager : Singleton<DaARecodDataManager>
{

    /// <summary>
    /// 当局数据管理
    /// </summary>
    public Dictionary<int, DaARecodDataCurrent> dataCurrentDic = new Dictionary<int, DaARecodDataCurrent>();

    /// <summary>
    /// 总战绩数据管理
    /// </summary>
    public List<CMD_S_FriendTotalRecord> dataTotalDic = new List<CMD_S_FriendTotalRecord>();

    /// <summary>
    /// 局数
    /// </summary>
    public int _currentRound
    {
        get;
        set;
    }




    /// <summary>
    /// 添加当局
    /// </summary>
    /// <param name="nIndex"></param>
    /// <param name="kPgm"></param>
    public void AddRecodDataCurrent(int nIndex, CMD_S_FriendTimeRecord kPgm)
    {
        // Only round indexes below the current round count are stored. With _currentRound at 3,
        // indexes 0 to 2 go through, while 3 or higher return without logging.
        if (_currentRound <= nIndex)
        {
            return;
        }
        // A round index that is already stored keeps its first record, and the new message is only
        // logged.
        if (!dataCurrentDic.ContainsKey(nIndex))
        {
            DaARecodDataCurrent dataCurrent = new DaARecodDataCurrent();

            //头像数据，姓名数据，局数分数数据
            DaARecodDataCurrent.playerData playerData = new DaARecodDataCurrent.playerData();
            dataCurrent._currentRound = nIndex;
            _currentRound = _currentRound < nIndex ? nIndex : _currentRound;
            tagUserInfoHead kUser = null;
            for (int i = 0; i < 5; i++)
            {
                // Seat i is matched by user ID against the room's user list. A seat whose user is
                // not found is skipped, so that key stays absent.
                kUser = Player.Instance.FindRoomUserById(kPgm.m_iUserID[i]);
                if (null == kUser)
                {
                    DRAVOLIN.Debug.Log("<color=red>找不到用户 seatid = </color>" + i);
                    continue;
                }
                playerData._fen = kPgm.m_iFriendPoint[i];
                playerData._userID = kPgm.m_iUserID[i];
                playerData._name = kUser.szNickName;
                playerData._headURL = kUser.strUserHeadURL;
                dataCurrent.Add(i, playerData);
            }
            dataCurrentDic[nIndex] = dataCurrent;
        }
        else
        {
            DRAVOLIN.Debug.Log("已存在此键");
        }
    }

    /// <summary>
    /// 清楚当局数据（退出、解散房间）
    /// </summary>
    public void ClearCurrentDic()
    {
        // The early return only skips Clear on an empty dictionary; either way it ends up empty.
        if (dataCurrentDic.Count == 0)
        {
            return;
        }
        dataCurrentDic.Clear();
    }
    /// <summary>
    /// 移除当局数据（删除单局）
    /// </summary>
    /// <param name="id"></param>
    public void RemoveRecodDataCurrent(int id)
    {
        // Removing a round index that is not present only logs and does not throw.
        if (dataCurrentDic.ContainsKey(id))
        {
            dataCurrentDic.Remove(id);
        }
        else
        {
            DRAVOLIN.Debug.Log("查无此id");
        }
    }
    /// <summary>
    /// 获取当局数据
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    public DaARecodDataCurrent GetRecodDataCurrent(int nIndex)
    {
        // A missing round returns a fresh default record rather than null, so callers can read its
        // fields without a null check.
        if (dataCurrentDic.ContainsKey(nIndex))
        {
            return dataCurrentDic[nIndex];
        }
        DRAVOLIN.Debug.Log("查无此nIndex");
        return DaARecodDataCurrent.DefualtData();
    }

    /// <summary>
    /// 添加总战绩数据
    /// </summary>
    /// <param name="kPgm"></param>
    public void AddRecodDataTotal(CMD_S_FriendTotalRecord kPgm)
    {
        DRAVOLIN.Debug.Log(string.Format("<color=red>收到总战绩 ： length = {0} ,id = {1} , point  ={2} , name={3} </color>", kPgm.szName.Length,  kPgm.m_iUserID, kPgm.m_itotalFriendPoint, kPgm.szName));
        // The name sent by the server is replaced with the local room user's nickname when that
        // user is still in the room.
        var player = Player.Instance.FindRoomUserById(kPgm.m_iUserID);
        if (player != null)
            kPgm.szName = player.szNickName;
        // Entries are appended in arrival order, and that order becomes the index
        // GetRecodDataTotal uses. Repeated messages for the same user are all kept.
        dataTotalDic.Add(kPgm);
    }
    /// <summary>
    /// 总战绩管理数组
    /// </summary>
    public void ClearTotalDic()
    {
        if (dataTotalDic.Count == 0)
        {
            return;
        }
        dataTotalDic.Clear();
    }

    /// <summary>
    /// 总战绩管理数组
    /// </summary>
    public int GetTotalRecordRound()
    {
        // Returns m_iRound of the first non-null entry, or 0 when the list is empty or holds only
        // nulls.
        if (dataTotalDic.Count <= 0)
        {
            return 0;
        }
        for (int i = 0; i < dataTotalDic.Count; i++)
        {
            if (dataTotalDic[i] == null)
            {
                continue;
            }
            return dataTotalDic[i].m_iRound;
        }
        return 0;
    }
    /// <summary>
    /// 总战绩管理数组
    /// </summary>
    public CMD_S_FriendTotalRecord GetRecodDataTotal(int indx)
    {
        // Negative or past-the-end indexes both yield CMD_S_FriendTotalRecord.DefualtData(). With
        // three entries stored, index 3 logs and returns the default.
        if (indx < 0)
            return CMD_S_FriendTotalRecord.DefualtData();
        if (dataTotalDic.Count > indx)
        {
            return dataTotalDic[indx];
        }
        DRAVOLIN.Debug.Log("查无此nIndex");
        return CMD_S_FriendTotalRecord.DefualtData();
    }

}
