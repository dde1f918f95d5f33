/*
 * Holds one seat's player data, filled either from the local Player singleton or from a received
 * user-info header, plus fixed-size byte-array containers for card search results, play results,
 * per-slot counts and a magic/normal card split. Each container's constructor allocates every
 * nested array element, so indexing a fresh object never finds a null slot. The Clear methods set
 * the arrays back to zero so one instance can be reused.
 */
using UnityEngine;

//玩家数据
public class Player_Data
{
    short   m_wChairID;					//数据
    int     m_lScore;                   //分数
    string  m_strNickName;              //昵称
    byte    m_cbGender;					//性别
    int     m_wUserID;                  //UserID
    byte    m_State;					//状态
    public Player_Data()
    {
        // -1 means no seat is assigned; it stays until InitMySelfData or InitData sets a real
        // chair.
        m_wChairID = -1;				//数据
    }

    public void InitMySelfData()
    {
        m_wChairID = (short)Player.Instance.nSeatID;
        // Scene type 4 takes the score from m_MatchScore; every other scene type uses lUserScore.
        if (Player.Instance.m_SceneType == 4)
        {
            m_lScore = Player.Instance.m_MatchScore;
        }
        else
        {
            m_lScore = Player.Instance.lUserScore;
        }
        m_cbGender = Player.Instance.cbGender;
        m_strNickName = Player.Instance.szNickName;
        m_wUserID = Player.Instance.dwUserID;
        m_State = Player.Instance.m_UserState;
    }

    /// <summary>
    /// Copies each header field one-to-one with no checks, so a null nickname or an out-of-range
    /// chair is stored as it arrives.
    /// </summary>
    public void InitData(tagUserInfoHead userInfo)
    {
        m_wChairID = userInfo.wChairID;
        m_cbGender = userInfo.cbGender;
        m_lScore = userInfo.lScore;
        m_strNickName = userInfo.szNickName;
        m_wUserID = userInfo.dwUserID;
        m_State = userInfo.cbUserStatus;
    }

    public int lScore
    {
        get { return m_lScore; }
        set { m_lScore = value; }
    }

    public byte cbGender
    {
        get { return m_cbGender; }
        set { m_cbGender = value; }
    }

    public string StrNickName
    {
        get { return m_strNickName; }
        set { m_strNickName = value; }
    }

    public short wChairID
    {
        get { return m_wChairID; }
        set { m_wChairID = value; }
    }

    public byte State
    {
        get { return m_State; }
        set { m_State = value; }
    }

    public int dwUserID
    {
        // The public dwUserID property reads and writes the m_wUserID field.
        get { return m_wUserID; }
        set { m_wUserID = value; }
    }

}

//二维数组
public class CardDataArr_DA
{
    //数据
    public byte[] cbCardData = new byte[26];

    //构造函数
    public CardDataArr_DA()
    {
        Clear();
    }

    //数据设置
    public void Clear()
    {
        // A byte counter is enough because the array length is fixed at 26.
        for (byte i = 0; i < cbCardData.Length; ++i)
        {
            cbCardData[i] = 0;
        }
    }
};

//搜索结果
public class tagResult_DA
{
    //变量定义
    public byte[] cbBlockCount = new byte[8];		//扑克数目
    public CardDataArr_DA[] cbCardData = new CardDataArr_DA[8];			//扑克数据

    //构造函数
    public tagResult_DA()
    {

        for (byte i = 0; i < cbBlockCount.Length; ++i)
        {
            cbBlockCount[i] = 0;
        }

        // A new array of 8 holds only null references, so each slot gets its own CardDataArr_DA;
        // sharing one instance would make all eight slots change together.
        for (byte i = 0; i < cbCardData.Length; ++i)
        {
            CardDataArr_DA cardData = new CardDataArr_DA();
            cbCardData[i] = cardData;
        }
    }
};

//分析结果
public class tagOutCardResult_DA
{
    //变量定义
    public byte cbCardCount;					//扑克数目
    public byte[] cbResultCard = new byte[26];				//结果扑克

    //构造函数
    public tagOutCardResult_DA()
    {
        Clear();
    }

    //数据设置
    public void Clear()
    {
        // Resets the count and all 26 bytes, so a reused result keeps no cards from an earlier
        // search.
        cbCardCount = 0;
        for (byte i = 0; i < cbResultCard.Length; ++i)
        {
            cbResultCard[i] = 0;
        }
    }
};

public class Distrbuting_DA
{
	//变量定义
	public byte[] Distributing = new byte[6];					//扑克数目

	//构造函数
	public Distrbuting_DA()
	{
		Clear();
	}

	//数据设置
	public void Clear()
	{
		for (byte i = 0; i < Distributing.Length; ++i)
		{
			Distributing[i] = 0;
		}
	}
};

public class tagDistributing_DA
{
    public byte cbCardCount;
    public Distrbuting_DA[] cbDistributing = new Distrbuting_DA[15];

    //构造函数
    public tagDistributing_DA()
    {
        cbCardCount = 0;
        // Gives each of the 15 slots its own zeroed 6-byte Distributing array.
        for (byte i = 0; i < cbDistributing.Length; ++i)
        {
            Distrbuting_DA distributing = new Distrbuting_DA();
            cbDistributing[i] = distributing;
        }
    }
};

public class tagMagicResult_DA
{
    public byte cbMagicCardCount;
    public byte cbNormalCardCount;
    public byte[] cbMagicCard = new byte[2];
    public byte[] cbNormalCard = new byte[26];

    /// <summary>
    /// Counts and arrays start at zero; this class has no Clear, so a used object keeps its values
    /// until it is replaced.
    /// </summary>
    public tagMagicResult_DA()
    {
        cbMagicCardCount = 0;
        cbNormalCardCount = 0;
        for (byte i = 0; i < cbMagicCard.Length; ++i)
        {
            cbMagicCard[i] = 0;
        }

        for (byte i = 0; i < cbNormalCard.Length; ++i)
        {
            cbNormalCard[i] = 0;
        }
    }
}
