/// <summary>
/// Defines the sub-command ids and packet layouts of the friend-room protocol. Each server packet
/// class reads its fields from a ByteBuffer in declaration order, so field order and fixed string
/// widths must match the server byte for byte; most of these readers keep their defaults when the
/// buffer is null. Each client packet class stores its fields, then Init writes a head through
/// RoomResolveData with a fixed total length, followed by the fields. Init then sends that many
/// bytes through the network manager.
/// </summary>
public class Friend_DA_CMD_Define
{
	public const int GAME_PLAYER = 5;				//游戏人数	
		
	public const int SUB_GR_ROOM_RULE                   = 110;          //房间规则

    public const int SUB_S_FRIEND_TIMERECODE = 121;              //时间录像(开始的玩家)
    public const int SUB_S_FRIEND_TOTALRECODE = 122;             //总体排名录像
    public const int SUB_S_FRIEND_OUTTIME = 123;                 //玩家离线时间
    public const int SUB_S_REQ_LEFT = 124;
    public const int SUB_S_AGREE_RSP = 125;
    public const int SUB_S_FRIEND_RULE = 126;
    public const int SUB_S_FRIEND_DISSGAME = 127;//解散
    public const int SUB_C_SCNE_DATA = 10;           //场景所有数据信息发送到服务器

    public const int SUB_C_REQ_LEFT = 11;
    public const int SUB_C_AGREE_LEFT = 12;
}
/// <summary>
/// CMD_S_FriendTimeRecord时间录像结构数据体 -有开始玩家数据
/// </summary>
public class CMD_S_FriendTimeRecord
{
    /// <summary>
    /// The arrays are sized GAME_PLAYER (5); the constructor replaces them by reading 5 ints, one
    /// int, then 5 more ints.
    /// </summary>
    public int[] m_iUserID = new int[Friend_DA_CMD_Define.GAME_PLAYER];			//用户ID
    public int m_iCurRound;																		//当局局数
    public int[] m_iFriendPoint = new int[Friend_DA_CMD_Define.GAME_PLAYER];
    public CMD_S_FriendTimeRecord(ByteBuffer buffer)
    {
        m_iUserID = buffer.ReadIntArray(Friend_DA_CMD_Define.GAME_PLAYER);
        m_iCurRound = buffer.ReadInt();
        m_iFriendPoint = buffer.ReadIntArray(Friend_DA_CMD_Define.GAME_PLAYER);
    }
}

/// <summary>
/// 总体排名录像结构数据体 -无开始玩家数据
/// </summary>
public class CMD_S_FriendTotalRecord
{
	public int m_iUserID ;
	public short m_iRanking;
	public short m_iRound;
	public int m_itotalFriendPoint;
	
	/// <summary>
	/// Starts as 32 NUL characters, which a null buffer leaves in place; the reading constructor
	/// trims trailing NULs from both strings.
	/// </summary>
	public string szName = new string(new char[32]);
	public string szHerdURL;//头象URL
    public CMD_S_FriendTotalRecord()
    {
    }
    public CMD_S_FriendTotalRecord(ByteBuffer buffer)
	{
		if (buffer == null)
		{return;}
		m_iUserID = buffer.ReadInt();
		m_iRanking = buffer.ReadShort();
		m_iRound = buffer.ReadShort();
		m_itotalFriendPoint = buffer.ReadInt();
		// These are fixed-width fields, 32 characters for the name and 200 for the head URL, read
		// in that order after the four numbers.
		szName = buffer.ReadString(32);
		szHerdURL = buffer.ReadString(200);
        szHerdURL = szHerdURL.TrimEnd('\0');
        szName = szName.TrimEnd('\0');
	}

    /// <summary>
    /// Returns a zeroed record with empty strings, built without reading any data.
    /// </summary>
    public static CMD_S_FriendTotalRecord DefualtData()
	{
		ByteBuffer buf = new ByteBuffer();
        CMD_S_FriendTotalRecord pBody = new CMD_S_FriendTotalRecord();
       pBody.m_iUserID = 0;
		pBody.m_iRanking=0;
		pBody.m_iRound=0;
       	pBody.m_itotalFriendPoint=0;
        pBody.szHerdURL = string.Empty;
        pBody.szName = string.Empty;
       return pBody;

	}
		
}

/// <summary>
/// 请求解散返回封包
/// </summary>
public class CMD_S_HaveThing
{
    public int wChairID;									
    public int[] m_iUserID = new int[Friend_DA_CMD_Define.GAME_PLAYER];	
    public short szLeaveTime;
    public CMD_S_HaveThing()
    {
        // A chair of -1 marks a record not read from the network, and the leave time defaults to
        // 60.
        wChairID = -1;
        szLeaveTime = 60;
    }
    public CMD_S_HaveThing(ByteBuffer buffer)
    {
        if (buffer == null)
        { return; }
        wChairID = buffer.ReadInt();
        m_iUserID = buffer.ReadIntArray(Friend_DA_CMD_Define.GAME_PLAYER);
        szLeaveTime = buffer.ReadShort();
    }
}

/// <summary>
/// 玩家同意离开
/// </summary>
public class CMD_S_LeaveResult
{
    public int wChairID;						//与同意用户的椅子ID
    public int mUserID;
    public int bArgeeLeave;
    public CMD_S_LeaveResult()
    {
        // All three fields default to -1 until the reading constructor overwrites them.
        wChairID = -1;
        mUserID = -1;
        bArgeeLeave = -1;
    }
    public CMD_S_LeaveResult(ByteBuffer buffer)
    {
        if (buffer == null)
        { return; }
        wChairID = buffer.ReadInt();
        mUserID = buffer.ReadInt();
        bArgeeLeave = buffer.ReadInt();
    }
}

/// <summary>
/// CMD_S_FriendOutTime  
/// </summary>
public class CMD_S_FriendOutTime
{
    public int wChairID;						//掉线的用户的椅子ID
    public int wUserID;
    public int wTime;
    public string szName;
    public CMD_S_FriendOutTime()
    {
    }
    public CMD_S_FriendOutTime(ByteBuffer buffer)
    {
        if (buffer == null)
        { return; }
        wChairID = buffer.ReadInt();
        wUserID = buffer.ReadInt();
        wTime = buffer.ReadInt();
        szName = buffer.ReadString(32);
    }
}

/// <summary>
/// CMD_S_FriendRule  房间规则
/// </summary>
public class CMD_S_FriendRule
{
    public int wFriendTableID;					//私人放桌子ID
    public short wFriendRound;					//约定局数
    public short wFriendShowCardCount;			//显示牌数
    public int m_iCurRound;
    public CMD_S_FriendRule()
    {
    }
    public CMD_S_FriendRule(ByteBuffer buffer)
    {
        if (buffer == null)
        { return; }
        wFriendTableID = buffer.ReadInt();
        wFriendRound = buffer.ReadShort();
        wFriendShowCardCount = buffer.ReadShort();
        m_iCurRound = buffer.ReadInt();
    }
}

public class CMD_S_DissGame    //是否解散标志
{
    public int mDissGame;
    public CMD_S_DissGame()
    {
    }
    public CMD_S_DissGame(ByteBuffer buffer)
    {
        mDissGame = buffer.ReadInt();
    }
}

public class DA_CMD_C_FriendRule
{
    public int wFriendTableID;						//私人放桌子ID
    public short wFriendRound;						//约定局数
    public short wFriendShowCardCount;				//显示牌数
    public int mCurRound;
    public int _nRoomOwner;//房间拥有者
    public DA_CMD_C_FriendRule()
    {
    }
    public void Init(short mainId, short subId)
    {
        // 24 is the whole packet: the fields below take 4+2+2+4+4 = 16 bytes, leaving 8 for the
        // head, so adding a field means raising this count.
        int length = 24;
        ByteBuffer buffer = new ByteBuffer();
        // The head carries the length, main id and sub id; the only caller shown passes main id 14
        // with SUB_GR_ROOM_RULE.
        RoomResolveData.Instance.WriteHead(buffer, (short)length, mainId, subId);

        buffer.WriteInt(wFriendTableID);
        buffer.WriteShort(wFriendRound);
        buffer.WriteShort(wFriendShowCardCount);
        buffer.WriteInt(mCurRound);
        buffer.WriteInt(_nRoomOwner);

        byte[] sendbuf = buffer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(sendbuf, 0, length, 10000);
    }
}

public class DA_CMD_C_HaveThing //发送请求解散入库结构体
{
    private short bDeskStation;
    public DA_CMD_C_HaveThing(int bStation)
    {
        bDeskStation = (short)bStation;
    }
    public void Init(short mainId, short subId)
    {
        // 10 bytes: the head plus the 2-byte seat.
        int length = 10;
        ByteBuffer buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, (short)length, mainId, subId);
        buffer.WriteShort(bDeskStation);

        byte[] sendbuf = buffer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(sendbuf, 0, length, 10000);
    }
}

public class DA_CMD_C_LeaveResult //发送同意解散结构体
{
    private short bDeskStation;
    private int bArgeeLeave;
    public DA_CMD_C_LeaveResult(int bStation, int bArgee)
    {
        // The seat is cast to short, so values above 32767 don't survive unchanged.
        bDeskStation = (short)bStation;
        bArgeeLeave = bArgee;
    }
    public void Init(short mainId, short subId)
    {
        // 16 bytes: the head, the 2-byte seat, two zero bytes, then the 4-byte vote.
        int length = 16;
        ByteBuffer buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, (short)length, mainId, subId);
        buffer.WriteShort(bDeskStation);
        // The two zero bytes place the int 4 bytes after the start of the seat.
        buffer.WriteByte(0);
        buffer.WriteByte(0);
        buffer.WriteInt(bArgeeLeave);
        byte[] sendbuf = buffer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(sendbuf, 0, length, 10000);
    }
}
