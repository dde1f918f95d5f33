/*
 * Static helpers for a card game that read byte card ids, group cards by rank, sort them, read UI
 * card objects, tint card images and convert seat numbers. A card id's suit type is id/16 cast to
 * DDZCardType, and its rank index is derived from id%16, except ids 78 and 79, which are handled
 * as the two jokers. ListToMap sorts the caller's list in place before grouping it, and
 * ListToBigMap filters ListToMap's groups. The seat helpers wrap values into 0 to
 * m_MaxUserCount-1.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using System.Linq;

public class GDY_Define : MonoBehaviour
{
    public static float fGameScale = 1;
    public static float fGameScaleWidth = 1;
    public static float fGameScaleHeight = 1;

    public static float m_EndCardScal = 1.24f;
    public static float m_StartCardScal = 0.4f;

    public static int m_MaxUserCount = 5;
    public static int m_MaxSingleCard = 27;

    /// <summary>
    /// GetCardIndex assigns these rank indices to rank value 2 and the two jokers, placing them
    /// above index 14, the highest a plain card reaches through id%16 alone.
    /// </summary>
    public static int m_Index_2 = 15;
    public static int m_Index_L1 = 16;
    public static int m_Index_L2 = 17;

    public static DDZCardType GetBigType(int id)
    {
        DDZCardType type = DDZCardType.Diamonds;
        if (id == 78)
        {
            type = DDZCardType.Joker_1;
        }
        else if (id == 79)
        {
            type = DDZCardType.Joker_2;
        }
        else
        {
            // Integer division, so id 35 gives (DDZCardType)2.
            type = (DDZCardType)(id / 16);//大的类型
        }
        return type;
    }
    /// <summary>
    /// 根据值，获取池子索引位置
    /// </summary>
    /// <param name="nId"></param>
    /// <returns></returns>
    public static int GetCardPath(int nId)
    {
        // The id is returned unchanged.
        int index = nId;

        return index;
    }
    /// <summary>
    /// 通过值，获取实际的索引
    /// </summary>
    /// <param name="nId"></param>
    /// <returns></returns>
    public static int GetCardIndex(int nId)
    {
        // The jokers are tested before the remainder is used, since 78%16 is 14 and 79%16 is 15,
        // which would clash with the plain-card indices. Remainders 0 to 2 are lifted by 13, so id
        // 34 (remainder 2) gives 15, equal to m_Index_2.
        int index = nId % 16;

        if (nId == 79)
        {
            index = m_Index_L2;
        }
        else if (nId == 78)
        {
            index = m_Index_L1;
        }
        else if (index <= 2)
        {
            index += 13;
        }

        return index;
    }
    /// <summary>
    /// 置牌的灰度
    /// </summary>
    /// <param name="flag"></param>
    /// <param name="go"></param>
    public static void SetGray(bool flag, GameObject go)
    {
        // The object must carry an Image component, as the color is set through it.
        if (flag == true)
        {
            go.GetComponent<Image>().color = Color.gray;
        }
        else
        {
            go.GetComponent<Image>().color = Color.white;
        }
    }
    public static bool IsGray(GameObject go)
    {
        // True only while the tint equals Color.gray, which is the value SetGray applies.
        if (go.GetComponent<Image>().color == Color.gray)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 获求byte的牌数值
    /// </summary>
    public static byte[] GetCardByteValue(List<GameObject> listGameObject)
    {
        // A null list yields an empty array rather than null.
        if (listGameObject == null)
        {
            return new byte[0];
        }
        byte[] byteTemp = new byte[listGameObject.Count];
        Card_GDY card = null;
        for (int i = 0; i < listGameObject.Count; i++)
        {
            card = listGameObject[i].GetComponent<CardList_GDY>().m_cardInfo;

            // Each object must hold a CardList_GDY component, and the id is narrowed to a byte.
            byteTemp[i] = (byte)card.m_nId;
        }
        return byteTemp;
    }

    public static List<Card_GDY> GetCardList(List<GameObject> listGameObject)
    {
        List<Card_GDY> retList=new List<Card_GDY>();
        if (listGameObject == null)
        {
            return retList;
        }
        for (int i = 0; i < listGameObject.Count; i++)
        {
            Card_GDY card = listGameObject[i].GetComponent<CardList_GDY>().m_cardInfo;

            retList.Add(card);
        }
        return retList;
    }

    public static List<Card_GDY> GetCardList(byte[] bytes,int len)
    {
        List<Card_GDY> retList = new List<Card_GDY>();
        // Only the first len bytes are read, so len must not exceed bytes.Length.
        for (int i = 0; i < len; i++)
        {
            Card_GDY card = new Card_GDY(bytes[i]);
            retList.Add(card);
        }
        return retList;
    }
    /// <summary>
    /// 将牌按索引转字典往外传
    /// </summary>
    /// <returns></returns>
    public static List<CardMap_GDY> ListToMap(List<Card_GDY> list)
    {
        // Returns null, not an empty list, for null or empty input, so callers such as
        // ListToBigMap must guard for it.
        if(list==null||list.Count<=0)
        {
            return null;
        }
        // This reorders the caller's list, sorting it by descending rank so equal ranks sit next
        // to each other.
        list.Sort(CompareByIndex);
        List<CardMap_GDY> retMap = new List<CardMap_GDY>();
        int tempIndex = -1;
        foreach(Card_GDY gy in list)
        {
            // Starting tempIndex at -1 makes the first card open a group. Because of the sort, a
            // new rank always opens a new group, and a repeated rank always belongs to the last
            // group.
            if(gy.m_Index!=tempIndex)
            {
                CardMap_GDY map = new CardMap_GDY();
                map.index = gy.m_Index;
                map.cardlist.Add(gy);
                retMap.Add(map);
                tempIndex = gy.m_Index;
            }
            else
            {
                for(int i=0;i<retMap.Count;i++)
                {
                    if(retMap[i].index==gy.m_Index)
                    {
                        retMap[i].cardlist.Add(gy);
                    }
                }
            }
        }

        // Counts are filled after grouping, so ranks 5,5,3 give groups {5, count 2} and {3, count
        // 1}.
        for(int i=0;i<retMap.Count;i++)
        {
            retMap[i].count = retMap[i].cardlist.Count;
        }

        return retMap;
    }
    /// <summary>
    /// 将牌按索引转字典往外传
    /// </summary>
    /// <returns></returns>
    public static List<CardMap_GDY> ListToBigMap(List<Card_GDY> list, int lineNum, int desKey)
    {
        // Keeps only groups with at least lineNum cards whose rank is strictly above desKey.
        List<CardMap_GDY> retMap = ListToMap(list) ?? new List<CardMap_GDY>();
        List<CardMap_GDY> ttmMap = new List<CardMap_GDY>();
        foreach(CardMap_GDY map in retMap)
        {
            if(map.count<lineNum)
            {
                continue;
            }

            if(map.cardlist[0].m_Index>desKey)
            {
                ttmMap.Add(map);
            }
        }
        return ttmMap;
    }
    /// <summary>
    /// 按指名比较大小
    /// </summary>
    public static int CompareByIndex(Card_GDY x, Card_GDY y)
    {
        int result1 = y.m_Index.CompareTo(x.m_Index);
        int result2 = y.m_nBigType.CompareTo(x.m_nBigType);
        int result3 = y.m_Num.CompareTo(x.m_Num);

        // The rank result is weighted 4, so it outweighs the other two together (at most 2+1). All
        // three compare y to x, giving a descending order; for x rank 10 and y rank 12 the result
        // is positive, so y sorts first.
        int result = (result1 * 4) + (result2 * 2) + result3;

        return result;
    }
    public static int CompareByCount(CardMap_GDY x, CardMap_GDY y)
    {
        int result1 = y.index.CompareTo(x.index);
        int result2 = y.count.CompareTo(x.count);

        // Count weighs 2 against 1 for rank, so larger groups come first, and groups of equal
        // count go by descending rank.
        int result = (result2 * 2) + result1;

        return result;
    }

    public static int CompareByNoticeCount(CardMap_GDY x, CardMap_GDY y)
    {
        int result1 = x.count.CompareTo(y.count);
        int result2 = x.index.CompareTo(y.index);

        // Unlike CompareByCount, this orders ascending: fewest cards first, then lowest rank.
        int result = (result1 * 2) + result2;

        return result;
    }
    /// <summary>
    /// 获取，是否能组成连牌
    /// </summary>
    public static bool IsLineType(int type)
    {
        // Only types 3 and 4 count as line types.
        if (type == 3 || type == 4)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 获.取，连牌组成的牌数
    /// </summary>
    public static int GetLineSameNum(int type)
    {
        // Type 3 yields 1 and type 4 yields 2; any other type yields 0.
        int result = 0;
        switch (type)
        {
            case 3:
                result = 1;
                break;
            case 4:
                result = 2;
                break;
            default:
                break;
        }
        return result;
    }

    public static int GetLineCount(int type,int count)
    {
        int sernum = GetLineSameNum(type);

        // A zero group size returns 0 and avoids dividing by zero. For type 4 with count 6 the
        // result is 6/2 = 3.
        if(sernum==0)
        {
            return 0;
        }

        int retCount = count / (sernum);
        return retCount;
    }
    /// <summary>
    /// 获取，癞子数量
    /// </summary>
    public static int GetKingChangeNum(List<Card_GDY> list)
    {
        // Counts the cards whose m_Need is false.
        int num = 0;
        foreach(Card_GDY gy in list)
        {
            if(gy.m_Need==false)
            {
                num++;
            }
        }
        return num;
    }
    /// <summary>
    /// 获取，状态
    /// </summary>
    public static int GetOrderByState(int order)
    {
        // Maps 4, 5 and 6 to 1, 2 and 3; any other value gives 0.
        int num = 0;
        //在输
        if (order == 4)
        {
            num = 1;
        } //在赢
        else if (order == 5)
        {
            num = 2;
        }//平
        else if (order == 6)
        {
            num = 3;
        }
        return num;
    }
    /// <summary>
    /// 获.取，自己的牌
    /// </summary>
    public static byte[] GetSelfCarsBytes(int sitID,byte[] bytes,int count=27)
    {
        // Each seat's data starts at sitID*27, so seat 2 starts at byte 54. The loop runs to the
        // end of bytes but stores only the first count values, and slots past the end of the data
        // stay 0.
        byte[] value = new byte[count];

        int start = sitID * 27;
        int tempCount = 0;

        for (; ; )
        {
            if(start>=bytes.Length)
            {
                break;
            }
            if (tempCount < count)
            {
                value[tempCount] = bytes[start];
            }
            start++;
            tempCount++;
        }
        return value;
    }
    /// <summary>
    /// 获.取实际的座位
    /// </summary>
    public static int GetSitID(int mySitID,int otherID)
    {
        // The result is the other seat's offset from this seat, counted forward and wrapped by
        // m_MaxUserCount: with 5 players, my seat 3 and other seat 1 give -2, then +5, which is 3.
        int tt = otherID - mySitID;

        if (tt > 0)
        {
            for (; ; )
            {
                if (tt < m_MaxUserCount)
                {
                    break;
                }
                tt = tt - m_MaxUserCount;
            }
        }
        else if (tt < 0)
        {
            for (; ; )
            {
                if (tt >= 0)
                {
                    break;
                }
                tt = tt + m_MaxUserCount;
            }
        }

        return tt;
    }
    /// <summary>
    /// 获取座位ID
    /// </summary>
    public static int GetSitPos(int mySitID, DirectionType_GDY dir)
    {
        // The direction's integer value is added to this seat and then wrapped: seat 4 plus 2 is
        // 6, and 6 minus 5 gives seat 1.
        int value = (int)dir;

        int sitID;
        sitID = value + mySitID;

        if (sitID > 0)
        {
            for (; ; )
            {
                if (sitID < m_MaxUserCount)
                {
                    break;
                }
                sitID = sitID - m_MaxUserCount;
            }
        }
        else if (sitID < 0)
        {
            for (; ; )
            {
                if (sitID >= 0)
                {
                    break;
                }
                sitID = sitID + m_MaxUserCount;
            }
        }
        return sitID;
    }

    public static int GetSendTimes(int m_SendTimes)
    {
        // The value doubles every 10 steps from 1 up to a cap of 32, so 25 gives 4 and anything of
        // 50 or more gives 32.
        int value = 1;
        if (m_SendTimes >= 50)
        {
            value = 32;
        }
        else if (m_SendTimes >= 40)
        {
            value = 16;
        }
        else if (m_SendTimes >= 30)
        {
            value = 8;
        }
        else if (m_SendTimes >= 20)
        {
            value = 4;
        }
        else if (m_SendTimes >= 10)
        {
            value = 2;
        }
        return value;
    }
}
