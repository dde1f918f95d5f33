/*
 * Singleton, reached through Sing_SK, that holds the client's state for one table. It keeps
 * reconnect snapshots, seat indices for banker, turn and last player, and desk cards per seat in
 * flat byte arrays. It also keeps other players' info keyed by chair and the local hand as
 * GameObjects carrying CardList_GDY. Helpers convert between server card bytes, Card_GDY objects
 * and hand GameObjects. Hint lookup caches candidates from GDY_Logic until FirstNotice is set true
 * again. The reconnect updates copy out-card and pass messages into m_Data_Play only while
 * m_bReLoad is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class GDY_Data : Sing_SK<GDY_Data>
{
    public bool m_bReLoad = false;                                                                            //是否重连
    public CMD_S_StatusSend_GDY m_Data_Score;
    public CMD_S_StatusPlay_GDY m_Data_Play;
    public bool m_bDelay = false;
    public SceneType_GDY m_State = SceneType_GDY.Socre;
    public bool m_bTurstee;
    public List<byte> m_MyStartData;

    public bool m_bBreakLine = false;
    public CMD_GR_UserScore m_UserScore;

    public byte[] m_PlayingUser = new byte[GDY_Define.m_MaxUserCount];

    public byte[] m_DeskCardCount = new byte[GDY_Define.m_MaxUserCount];
    /// <summary>
    /// Flat layout: seat s owns slots s * m_MaxSingleCard onward, and m_DeskCardCount[s] says how
    /// many of those slots are valid.
    /// </summary>
    public byte[] m_DeskCardData = new byte[GDY_Define.m_MaxUserCount * GDY_Define.m_MaxSingleCard];
    /// <summary>
    /// Holds the desk GameObjects per seat. An entry may remain with a null value after
    /// ClearDeskCard.
    /// </summary>
    public Dictionary<int, List<GameObject>> m_DeskCardList = new Dictionary<int, List<GameObject>>();

    public tagOrderData m_OrderData = null;  //单局数据

    public int m_LeftCount = 54;

    public int m_BaseScore = 0;

    /// <summary>
    /// Seat fields use -1 for "none". GetOutListData returns null for any m_OutCardUser outside
    /// 0..m_MaxUserCount-1.
    /// </summary>
    public int m_Banker = -1;

    public int m_CurUser = -1;

    public int m_OutCardUser = -1;

    public int m_BombTimes = 0;

    public int m_SendTimes = 0;

    public List<GameObject> m_MyCardList = new List<GameObject>();

    public bool[] m_SoundOne = new bool[GDY_Define.m_MaxUserCount];

    public int m_RoomLev;

    public GDY_RoomType m_RoomType = GDY_RoomType.Thousand;

    public Dictionary<int, tagUserInfoHead> m_OtheData = new Dictionary<int, tagUserInfoHead>();

    /// <summary>
    /// 我的SitID
    /// </summary>
    public int m_MySitID;

    public List<string> m_MaskList = new List<string>();

    public List<int> m_ForceOut = new List<int>();

    public void InitSoundOne()
    {
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++)
        {
            m_SoundOne[i] = false;
        }
    }

    /// <summary>
    /// Zeros only the byte arrays. Desk GameObjects in m_DeskCardList are left in place until
    /// ClearAllDeskCard runs.
    /// </summary>
    public void InitDeskCard()
    {
        for (int i = 0; i < m_DeskCardCount.Length; i++)
        {
            m_DeskCardCount[i] = 0;
        }

        for(int i = 0; i < m_DeskCardData.Length;i++)
        {
            m_DeskCardData[i] = 0;
        }
    }

    /// <summary>
    /// True when any seat other than sitID still has cards on the desk. Example: seat 1 asks while
    /// seat 3 shows 2 cards, so the result is true; if only seat 1 has desk cards, it is false. An
    /// out-of-range sitID gives false.
    /// </summary>
    public bool IsYaPai(int sitID)
    {
        if (sitID < 0 || sitID >= GDY_Define.m_MaxUserCount)
        {
            return false;
        }

        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++)
        {
            if (i == sitID)
            {
                continue;
            }
            if (m_DeskCardCount[i] > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Builds new Card_GDY objects from the last player's desk slice, indices from outUser *
    /// m_MaxSingleCard up to that plus count. Because they are new instances, they never match hand
    /// cards by reference. Returns null when no valid player is set or the count is zero.
    /// </summary>
    public List<Card_GDY> GetOutListData()
    {
        if (m_OutCardUser < 0 || m_OutCardUser >= GDY_Define.m_MaxUserCount)
        {
            return null;
        }
        int count = m_DeskCardCount[m_OutCardUser];
        if (count == 0)
        {
            return null;
        }

        List<Card_GDY> newList = new List<Card_GDY>();
        for (int i = m_OutCardUser * GDY_Define.m_MaxSingleCard; i < m_OutCardUser * GDY_Define.m_MaxSingleCard + count; i++)
        {
            Card_GDY info = new Card_GDY(m_DeskCardData[i]);
            newList.Add(info);
        }
        return newList;
    }

    /// <summary>
    /// Destroys the seat's previous desk objects before storing the new list. The stored list is
    /// then destroyed on the next clear for that seat.
    /// </summary>
    public void AddDeskCard(int sitID, List<GameObject> list)
    {
        if (sitID >= GDY_Define.m_MaxUserCount || sitID < 0)
        {
            return;
        }

        ClearDeskCard(sitID);

        m_DeskCardList[sitID] = list;
    }

    /// <summary>
    /// Destroys each non-null desk object for the seat, then empties the list and stores null under
    /// the key. The key stays present, which is why the null check above is needed.
    /// </summary>
    public void ClearDeskCard(int sitID)
    {
        if (!m_DeskCardList.ContainsKey(sitID))
        {
            return;
        }
        List<GameObject> list = m_DeskCardList[sitID];
        if (list == null)
        {
            return;
        }

        for (int i = list.Count - 1; i >= 0; --i)
        {
            GameObject o = list[i];
            if (o == null)
            {
                continue;
            }
            // Object.Destroy is deferred until the end of the frame. Detaching first removes the
            // card from its parent's children right away.
            o.transform.SetParent(null);
            Object.Destroy(o);
        }
        m_DeskCardList[sitID].Clear();
        m_DeskCardList[sitID] = null;
    }

    public void ClearAllDeskCard()
    {
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++)
        {
            ClearDeskCard(i);
        }
    }

    #region 其它玩家
    /// 添加数据
    public void AddOtherData(tagUserInfoHead data)
    {
        if (data == null)
        {
            return;
        }
        if (m_OtheData.ContainsKey(data.wChairID))
        {
            m_OtheData[data.wChairID] = data;
        }
        else
        {
            m_OtheData.Add(data.wChairID, data);
        }
        string text = "添加新玩家， sitID = " + data.wChairID +" name = " + data.szNickName;
        Debug.Log(text);
        RoomResolveData.Instance.RecordMsg(text);
    }

    /// 清空数据
    public void ClearOtherData()
    {
        m_OtheData.Clear();
        Debug.Log("-------------------清空玩家列表-----------------");
    }

    /// 获取数据
    public tagUserInfoHead GetOtherData(int sitID)
    {
        if (m_OtheData.ContainsKey(sitID))
        {
            return m_OtheData[sitID];
        }
        return null;
    }
    /// 通过userId获取sitID
    public int GetOtherSitIDByUserID(int userID)
    {
        foreach (KeyValuePair<int, tagUserInfoHead> kv in m_OtheData)
        {
            if (kv.Value == null)
            {
                continue;
            }
            if (kv.Value.dwUserID == userID)
            {
                return kv.Key;
            }
        }
        return -1;
    }

    /// 修改其它玩家的分数
    public void UpdateOtherDataScore(int userID, int score)
    {
        foreach (KeyValuePair<int, tagUserInfoHead> kv in m_OtheData)
        {
            if (kv.Value == null)
            {
                continue;
            }
            if (kv.Value.dwUserID == userID)
            {
                kv.Value.lScore = score;
            }
        }
    }

    /// 移除数据
    public void RemoveOtherData(int sitID)
    {
        if (m_OtheData.ContainsKey(sitID))
        {
            Debug.Log("移除其它玩家信息 新坐位号 = " + sitID);
            m_OtheData.Remove(sitID);
        }
    }
    /// 通过id移除数据
    public void RemoveOtherByID(int userID)
    {
        foreach (KeyValuePair<int, tagUserInfoHead> kv in m_OtheData)
        {
            if (kv.Value == null)
            {
                continue;
            }
            if (kv.Value.dwUserID == userID)
            {
                m_OtheData.Remove(kv.Key);
                break;
            }
        }
    }

    /// 获取sitID对应的方向
    public DirectionType_GDY GetSitDirection(int sitID)
    {
        return (DirectionType_GDY)GDY_Define.GetSitID(Player.Instance.nSeatID, sitID);
    }

    /// <summary>
    /// Converts a direction back into a seat relative to Player.Instance.nSeatID, using
    /// GDY_Define.GetSitPos.
    /// </summary>
    public int GetDirectionBySit(int mySit, DirectionType_GDY dir)
    {
        return GDY_Define.GetSitPos(Player.Instance.nSeatID, dir);
    }

    #endregion 

    #region 我的扑克

    public void AddStartData(byte[] byteCard, int count = 5)
    {
        m_MyStartData = GetBytesBySitID(byteCard, count);
    }

    /// <summary>
    /// Copies the first count bytes. byteCard must hold at least count bytes, or the indexer
    /// throws.
    /// </summary>
    public List<byte> GetBytesBySitID(byte[] byteCard, int count)
    {
        List<byte> list = new List<byte>();
        for (int i = 0; i < count; i++)
        {
            list.Add(byteCard[i]);
        }
        return list;
    }

    /// <summary>
    /// Returns -1 past the end of the list. AddStartData must have run first, because m_MyStartData
    /// starts out null.
    /// </summary>
    public int GetStartData(int index)
    {
        if (index < m_MyStartData.Count)
        {
            return m_MyStartData[index];
        }
        return -1;
    }

    public void AddMyCard(GameObject o)
    {
        m_MyCardList.Add(o);
    }

    public void ClearMyCard()
    {
        m_MyCardList.Clear();
    }
    /// 移除
    public void RemoveMyCard(List<GameObject> list)
    {
        for (int i = m_MyCardList.Count - 1; i >= 0; --i)
        {
            if (list.IndexOf(m_MyCardList[i]) >= 0)
            {
                m_MyCardList.RemoveAt(i);
            }
        }
    }
    /// 获取我的牌信息
    public List<Card_GDY> GetMyCardData()
    {
        List<Card_GDY> list = new List<Card_GDY>();
        foreach (GameObject m in m_MyCardList)
        {
            if (m == null)
            {
                continue;
            }
            CardList_GDY info = m.GetComponent<CardList_GDY>();
            Card_GDY c = info.m_cardInfo;
            list.Add(c);
        }
        return list;
    }
    /// 根据服务器Id获取gameObject
    public GameObject FindCardByServerId(int id)
    {
        for (int i = 0; i < m_MyCardList.Count; ++i)
        {
            if (m_MyCardList[i] == null)
            {
                continue;
            }
            CardList_GDY info = m_MyCardList[i].GetComponent<CardList_GDY>();
            if (info.m_cardInfo.m_nId == id)
            {
                return m_MyCardList[i];
            }
        }
        return null;
    }
    /// 获取已经上升的扑克
    public List<GameObject> FindCardListByUp()
    {
        List<GameObject> list = new List<GameObject>();

        foreach (GameObject m in m_MyCardList)
        {
            if (m == null)
            {
                continue;
            }
            CardList_GDY info = m.GetComponent<CardList_GDY>();
            if (info.m_blUp)
            {
                list.Add(m);
            }
        }
        return list;
    }
    /// 让所有的牌下去
    public void SetAllCardDown()
    {
        foreach (GameObject m in m_MyCardList)
        {
            if (m == null)
            {
                continue;
            }
            CardList_GDY info = m.GetComponent<CardList_GDY>();
            if (info.m_blUp)
            {
                m.GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, GDY_CardDef.CARD_SELECT_GAP);
                info.m_blUp = false;
            }
        }
    }
    /// 获取已经置灰的牌
    public List<GameObject> FindCardListByGray()
    {
        List<GameObject> list = new List<GameObject>();

        foreach (GameObject m in m_MyCardList)
        {
            if (m == null)
            {
                continue;
            }
            bool isGray = GDY_Define.IsGray(m);
            if (isGray)
            {
                list.Add(m);
            }
        }
        return list;
    }

    bool m_FirstNotice = true;
    List<List<Card_GDY>> m_Result;
    int m_NoticeIndex = 0;

    /// <summary>
    /// Setting FirstNotice also resets NoticeIndex to 0, so setting it true restarts the hint cycle
    /// from its first candidate.
    /// </summary>
    public bool FirstNotice
    {
        get { return m_FirstNotice; }
        set {
            m_FirstNotice = value;
            NoticeIndex = 0;
        }
    }

    public int NoticeIndex
    {
        get { return m_NoticeIndex; }
        set { m_NoticeIndex = value; }
    }

    /// 获取下一个提示
    public List<Card_GDY> FindCurNotice(List<Card_GDY> src, List<Card_GDY> des)
    {
        if (FirstNotice)
        {
            m_Result = Sing_SK<GDY_Logic>.Instance.IsAllCard(src, des);
            if (m_Result == null || m_Result.Count == 0)
            {
                m_Result = Sing_SK<GDY_Logic>.Instance.FindCardList(src, des);
            }
            FirstNotice = false;
        }
        if (m_Result == null || m_Result.Count == 0)
        {
            return null;
        }
        if (NoticeIndex >= m_Result.Count)
        {
            NoticeIndex = 0;
        }

        List<Card_GDY> curResult = m_Result[m_NoticeIndex];

        return curResult;
    }
    /// 还原上升状态
    public void ResetCardNotice(List<Card_GDY> list)
    {
        for (int i = 0; i < m_MyCardList.Count; i++)
        {
            GameObject m = m_MyCardList[i];
            if (m == null)
            {
                continue;
            }
            CardList_GDY info = m.GetComponent<CardList_GDY>();
            if (list.IndexOf(info.m_cardInfo) >= 0)
            {
                info.m_blUp = true;
                m.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, GDY_CardDef.CARD_SELECT_GAP);
            }
            else
            {
                info.m_blUp = false;
            }
        }
    }
    /// 获取提示的Object
    public List<GameObject> GetNoticeObjList(List<Card_GDY> list)
    {
        if (list == null || list.Count == 0)
        {
            return null;
        }

        List<GameObject> newList = new List<GameObject>();
        for (int i = 0; i < m_MyCardList.Count; ++i)
        {
            GameObject m = m_MyCardList[i];
            if (m == null)
            {
                continue;
            }
            CardList_GDY info = m.GetComponent<CardList_GDY>();
            if (list.IndexOf(info.m_cardInfo) >= 0)
            {
                newList.Add(m);
            }
        }
        return newList;
    }

    /// <summary>
    /// Uses the first count server ids, and each id is matched to only one hand object. Example:
    /// ids [5, 5, 9] against a hand with two 5s and one 9 give three distinct objects. The result
    /// follows hand order. Returns null for a null or empty array, or when count exceeds its
    /// length.
    /// </summary>
    public List<GameObject> GetSendObjList(byte[] list, int count)
    {
        if (list == null || list.Length == 0 || count > list.Length)
        {
            return null;
        }
        
        List<byte> newL = new List<byte>();

        for (int i = 0; i < count; i++)
        {
            newL.Add(list[i]);
        }

        List<GameObject> newList = new List<GameObject>();
        for (int i = 0; i < m_MyCardList.Count; ++i)
        {
            GameObject m = m_MyCardList[i];
            if (m == null)
            {
                continue;
            }
            CardList_GDY info = m.GetComponent<CardList_GDY>();
            for (int j = newL.Count - 1; j >= 0; --j)
            {
                if (info.m_cardInfo.m_nId == newL[j])
                {
                    newList.Add(m);
                    newL.RemoveAt(j);
                    break;
                }
            }
        }
        return newList;
    }
    #endregion 


    #region 断线数据更新
    /// 更新牌局记录
    public void UpdateBreakLineData_Out(CMD_S_OutCard_GDY outCard)
    {
        if (!Sing_SK<GDY_Data>.Instance.m_bReLoad)
        {
            return;
        }
        if (Player.Instance.m_SceneState == 101)
        {
            Sing_SK<GDY_Data>.Instance.m_Data_Play.m_CurrentUser = outCard.m_CurrentUser;
            Sing_SK<GDY_Data>.Instance.m_Data_Play.m_BombTime = outCard.m_BombTime;
            Sing_SK<GDY_Data>.Instance.m_Data_Play.m_HandCardCount = outCard.m_HandCardCount;
            // CopyTo throws if the destination array is shorter than the source, so m_Data_Play's
            // arrays must be at least as long as the message's.
            outCard.m_HandCardData.CopyTo(Sing_SK<GDY_Data>.Instance.m_Data_Play.m_HandCardData, 0);
            outCard.m_AllUserCardCount.CopyTo(Sing_SK<GDY_Data>.Instance.m_Data_Play.m_AllUserCardCount, 0);
            outCard.m_DeskCardCount.CopyTo(Sing_SK<GDY_Data>.Instance.m_Data_Play.m_DeskCardCount, 0);
            outCard.m_DeskCardData.CopyTo(Sing_SK<GDY_Data>.Instance.m_Data_Play.m_DeskCardData, 0);
        }

        string str = "=断线更新=当前出牌玩家 = " + outCard.m_OutCardUser + " 下一出牌玩家 = " + outCard.m_CurrentUser + " 牌= " + Sing_SK<GDY_Data>.Instance.GetRecordText(outCard.m_OutCardData, outCard.m_OutCardCount);
        Debug.Log(str);
        RoomResolveData.Instance.RecordMsg(str);
    }
    /// pass
    public void UpdateBreakLineData_Pass(CMD_S_PassCard_GDY outCard)
    {
        if (!Sing_SK<GDY_Data>.Instance.m_bReLoad)
        {
            return;
        }
        if (Player.Instance.m_SceneState == 101)
        {
            Sing_SK<GDY_Data>.Instance.m_Data_Play.m_CurrentUser = outCard.m_CurrentUser;
            Sing_SK<GDY_Data>.Instance.m_Data_Play.m_LeftCardCount = outCard.m_LeftCardCount;
            Sing_SK<GDY_Data>.Instance.m_Data_Play.m_SendTimes = outCard.m_SendTimes;

            outCard.m_HandCardData.CopyTo(Sing_SK<GDY_Data>.Instance.m_Data_Play.m_HandCardData, 0);
            outCard.m_DeskCardCount.CopyTo(Sing_SK<GDY_Data>.Instance.m_Data_Play.m_DeskCardCount, 0);
            outCard.m_DeskCardData.CopyTo(Sing_SK<GDY_Data>.Instance.m_Data_Play.m_DeskCardData, 0);
            
        }
        string str = "=断线更新=过牌玩家 = " + outCard.m_PassUser + " 下一出牌玩家 = " + outCard.m_CurrentUser;
        Debug.Log(str);
        RoomResolveData.Instance.RecordMsg(str);
    }
    #endregion

    #region 牌局记录

    /// <summary>
    /// Joins the labels of the first count bytes, each followed by a comma, and then appends " | "
    /// and the count. Example: bytes 27 and 1 with count 2 give "J,A, | 2".
    /// </summary>
    public string GetRecordText(byte[] list, int count)
    {
        string text = string.Empty;
        for (int i = 0; i < count; ++i)
        {
            text += ByteToCardSprite(list[i]) + ",";
        }
        text += " | " + count;
        return text;
    }

    /// <summary>
    /// Uses only b % 16, so any bits above the low four are ignored. Example: 27 gives 11, shown as
    /// "J". The value 14 gives "小王" and 15 gives "大王". Any other value is printed as its number,
    /// such as 10 → "10".
    /// </summary>
    public string ByteToCardSprite(int b)
    {
        string name = string.Empty;
        int place = b % 16;
        if (place == 11)
        {
            name = "J";
        }
        else if (place == 12)
        {
            name = "Q";
        }
        else if (place == 13)
        {
            name = "K";
        }
        else if (place == 1)
        {
            name = "A";
        }
        else if (place == 14)
        {
            name = "小王";
        }
        else if (place == 15)
        {
            name = "大王";
        }
        else
        {
            name = place.ToString();
        }
        return name;
    }
    #endregion
}
