/*
 * Defines the message numbers and wire layouts for this card game's network traffic. DA_CMD_Define
 * groups scene states, server sub-command IDs and client sub-command IDs. Each CMD_S class decodes
 * one server message in its constructor by reading a ByteBuffer field by field. Its read order,
 * fixed lengths such as 26 and 130, and skipped bytes must therefore match what the server sends.
 * Each client class is filled through its fields and sent by Init, which writes a header carrying
 * the size and the given main and sub IDs, appends the payload and passes the bytes to the network
 * manager.
 */
using DRAVOLIN;


/// 游戏状态
public class DA_CMD_Define
{
    /// <summary>
    /// Scene state values. The numbers 100 to 102 also appear among the server sub-commands below,
    /// so a number alone does not tell which group it belongs to.
    /// </summary>
    public const int GAME_SCENE_FREE = 0; //等待开始
    public const int GAME_SCENE_SEND_CARD = 100; //发牌状态
    public const int GAME_SCENE_PLAY = 101; //游戏进行
    public const int GAME_SCENE_WAIT = 102; //等待下一盘

    #region 服务器命令
    public const int SUB_S_GAME_START = 100; //游戏开始
    public const int SUB_S_SHOW_CARD = 101; //扳主消息
    public const int SUB_S_FAN_CARD = 102; //扳主消息

    public const int SUB_S_LAST_CARD = 103; //发送扑克
    public const int SUB_S_OUT_CARD = 104; //用户出牌
    public const int SUB_S_PASS_CARD = 105; //用户放弃
    public const int SUB_S_CARD_INFO = 106; //当前扑克

    public const int SUB_S_GAME_END = 107; //游戏结束
    public const int SUB_S_WAIT_SHOW = 108; //要求等待
    public const int SUB_S_WAIT_FAN = 109; //要求翻牌
    public const int SUB_S_AUTOMATISM = 110; //游戏托管

    public const int SUB_S_WAIT_SHOW_CIA = 111; //〈 Java 移植添加

    public const int SUB_S_ANDROID_SEN_CARD = 112; //机器人扑克
    public const int SUB_S_REQUEST_SCENE_DATA = 113; //继续游戏

    public const int SUB_S_BEGIN_OUT_CARD = 117; //取牌开始
    public const int SUB_S_TAKE_CARD = 118; //用户取牌

    public const int SUB_S_USER_OFFLINE = 119; //玩家掉线
    public const int SUB_S_USER_RECONNECT = 120; //玩家重连
    #endregion

    #region 客户端命令定义
    public const int SUB_C_OUT_CARD = 1; //出牌消息
    public const int SUB_C_PASS_CARD = 2; //放弃扑克
    public const int SUB_C_SHOW_CARD = 3; //明家消息
    public const int SUB_C_FAN_CARD = 4; //翻牌消息
    public const int SUB_C_SHOW_CI_CARD = 5; //〓 Java 移植添加
    public const int SUB_C_PASS_SHOW_CARD = 6; //明家放弃
    public const int SUB_C_TAKE_CARD = 7; //取牌发送
    public const int SUB_C_AUTOMATISM = 8; //游戏托管
    public const int SUB_C_PASS_FAN_CARD = 9; //放弃翻牌
    public const int SUB_C_SCNE_DATA = 10; //继续游戏
    #endregion
}

#region 游戏类型

public class CMD_S_UserAutomatism_DA
{
    public bool[] bAutoStatus = new bool[DA_Define.GAME_PLAYER];

    public CMD_S_UserAutomatism_DA(ByteBuffer buffer)
    {
        // The array built by the field initializer is replaced by the one read here, one bool per
        // player for DA_Define.GAME_PLAYER players.
        this.bAutoStatus = buffer.ReadBoolArray(DA_Define.GAME_PLAYER);
    }
}

public class CMD_S_UserConnectStatus_DA
{
    //玩家掉线 重连
    public short wChairID; //玩家连接状态改变
    public CMD_S_UserConnectStatus_DA(ByteBuffer buffer)
    {
        // The whole message is a single chair index.
        this.wChairID = (short)buffer.ReadShort();
    }

}

public class CMD_S_StatusFree_DA
{
    public int lCellScore; //底分数目
    public short wHeadUser; //房主椅子
    public short wGameType;
    public bool[] bAutoStatus = new bool[DA_Define.GAME_PLAYER];

    public CMD_S_StatusFree_DA(ByteBuffer buffer)
    {
        // Wire order: cell score, head user, per-player auto flags, one skipped byte, then game
        // type.
        this.lCellScore = (int)buffer.ReadInt();
        this.wHeadUser = buffer.ReadShort();
        this.bAutoStatus = buffer.ReadBoolArray(DA_Define.GAME_PLAYER);
        // Discarded byte. Without it wGameType would be read one byte early.
        buffer.ReadByte();
        this.wGameType = buffer.ReadShort();
    }
}

/// <summary>
/// 进入房间信息 打A
/// </summary>
public class CMD_S_StatusCall_DA
{
    //游戏变量
    public int lCellScore;  // 底分数目
    public byte cbGameStatus;  // 游戏状态

    public byte cbDaACard;  // 打A数值

    public bool m_bMingDa;	//是否明打
    public short wHeader;  // 等级头像
    public short[] wDaAPos = new short[2];  // 打A位置
    public bool[] bAutoStatus = new bool[DA_Define.GAME_PLAYER];  // 托管状态

    public byte[] cbHandCardData = new byte[26];
    public byte[] cbHandCardCount = new byte[DA_Define.GAME_PLAYER];

    public CMD_S_StatusCall_DA(ByteBuffer buffer)
    {
        // The read order differs from the declaration order: the position pair comes before
        // wHeader, and m_bMingDa after it. Only the constructor's order has to match the server.
        this.lCellScore = (int)buffer.ReadInt();
        this.cbGameStatus = buffer.ReadByte();
        this.cbDaACard = buffer.ReadByte();
        wDaAPos = buffer.ReadShortArray(2);
        this.wHeader = buffer.ReadShort();
        this.m_bMingDa = buffer.ReadBool();
        this.bAutoStatus = buffer.ReadBoolArray(DA_Define.GAME_PLAYER);  // 托管状态

        // Hand cards arrive as a fixed 26-byte block, followed by one count byte per player.
        this.cbHandCardData = buffer.ReadBytes(26);
        this.cbHandCardCount = buffer.ReadBytes(DA_Define.GAME_PLAYER);

    }
}
/// <summary>
/// 进入房间信息 打A
/// </summary>
public class CMD_S_StatusPlay_DA
{
    public int lCellScore;  // 单元积分
    public short wCurrentUser;  // 当前用户
    public short wWinCount;		// 胜利人数
    public short[] wWinOrder = new short[DA_Define.GAME_PLAYER];  //胜利列表

    public byte cbDaACard;  // 打A数值
    public short[] wDaAPos = new short[2];  // 打A位置
    public bool bMingDa;	// 是否明打

    public short wTurnWiner;  // 胜利玩家
    public byte cbTurnCardType;		// 扑克类型
    public byte cbTurnCardCount;  // 出牌数目
    public byte[] cbTurnCardData = new byte[26];  // 出牌扑克

    public byte[] cbHandCardData = new byte[26];  // 手上扑克
    public byte[] cbHandCardCount = new byte[DA_Define.GAME_PLAYER];  // 手上数目
    public bool[] bAutoStatus = new bool[DA_Define.GAME_PLAYER];  // 托管状态

    public bool[] bExit = new bool[DA_Define.GAME_PLAYER];  // 退出玩家
    public byte[] cbGender = new byte[DA_Define.GAME_PLAYER];  //用户性别
    public int[] lScore = new int[DA_Define.GAME_PLAYER];  // 游戏分数
    public int[] UserID = new int[DA_Define.GAME_PLAYER];  // 玩家ID
    public string[] szGameName = new string[DA_Define.GAME_PLAYER];  // 玩家昵称

    public CMD_S_StatusPlay_DA(ByteBuffer buffer)
    {
        // Here wDaAPos is read before cbDaACard, the reverse of the field declarations above.
        // Decoding depends only on this read sequence.
        this.lCellScore = (int)buffer.ReadInt();
        this.wCurrentUser = buffer.ReadShort();
        this.wWinCount = buffer.ReadShort();
        this.wWinOrder = buffer.ReadShortArray(DA_Define.GAME_PLAYER);
        this.wDaAPos = buffer.ReadShortArray(2);
        this.cbDaACard = buffer.ReadByte();
        this.bMingDa = buffer.ReadBool();
        this.wTurnWiner = buffer.ReadShort();
        this.cbTurnCardType = buffer.ReadByte();
        this.cbTurnCardCount = buffer.ReadByte();
        // The turn's cards and the hand each take a fixed 26 bytes, whatever cbTurnCardCount
        // holds.
        this.cbTurnCardData = buffer.ReadBytes(26);

        this.cbHandCardData = buffer.ReadBytes(26);
        this.cbHandCardCount = buffer.ReadBytes(DA_Define.GAME_PLAYER);
        this.bAutoStatus = buffer.ReadBoolArray(DA_Define.GAME_PLAYER);
        this.bExit = buffer.ReadBoolArray(DA_Define.GAME_PLAYER);
        this.cbGender = buffer.ReadBytes(DA_Define.GAME_PLAYER);
        this.lScore = buffer.ReadIntArray(DA_Define.GAME_PLAYER);
        this.UserID = buffer.ReadIntArray(DA_Define.GAME_PLAYER);
        // Exactly four names are read, each with length argument 32, independent of GAME_PLAYER.
        // The fixed indices 0 to 3 need szGameName to have at least four slots.
        this.szGameName[0] = buffer.ReadString(32);
        this.szGameName[1] = buffer.ReadString(32);
        this.szGameName[2] = buffer.ReadString(32);
        this.szGameName[3] = buffer.ReadString(32);
    }
}

/// <summary>
/// 进入房间信息 打A
/// </summary>
public class CMD_S_StatusWait_DA
{
    public int lCellScore;  // 单元积分
    public byte[] cbContinue = new byte[DA_Define.GAME_PLAYER];  //继续游戏

    public byte cbDaAValue;  // 赔偿积分倍数
    public bool[] bAutoStatus = new bool[DA_Define.GAME_PLAYER];  // 托管状态

    public CMD_S_StatusWait_DA(ByteBuffer buffer)
    {
        this.lCellScore = (int)buffer.ReadInt();
        // One continue byte per player comes before the single value byte and the auto flags.
        this.cbContinue = buffer.ReadBytes(DA_Define.GAME_PLAYER);

        this.cbDaAValue = buffer.ReadByte();
        this.bAutoStatus = buffer.ReadBoolArray(DA_Define.GAME_PLAYER);

    }
}

/// <summary>
/// 游戏开始  扣牌
/// </summary>
public class CMD_S_GameStart_DA
{
    public int lCellScore;  // 底分数目
    public short wFanCount;  // 扣底两人的座位号
    public short wCurrentUser;  // 当前玩家
    public short wHeader;  // 等级头像玩家座位号

    public byte[] cbHandCardCount = new byte[DA_Define.GAME_PLAYER];     // 扑克数目
    public byte[] cbCardData = new byte[26];      // 用户扑克

    public CMD_S_GameStart_DA(ByteBuffer buffer)
    {
        this.lCellScore = (int)buffer.ReadInt();
        // Three shorts are read, then the per-player counts, then a 26-byte hand, in that order.
        this.wFanCount = buffer.ReadShort();
        this.wCurrentUser = buffer.ReadShort();
        this.wHeader = buffer.ReadShort();
        this.cbHandCardCount = buffer.ReadBytes(DA_Define.GAME_PLAYER);
        this.cbCardData = buffer.ReadBytes(26);
    }
}
/// <summary>
/// 游戏开始  扣牌
/// </summary>
public class CMD_S_BeginOutCardStruct_DA
{
    public short wCurrentUser;    // 当前玩家

    public CMD_S_BeginOutCardStruct_DA(ByteBuffer buffer)
    {
        this.wCurrentUser = buffer.ReadShort();
    }
}
/// <summary>
/// 用户出牌
/// </summary>
public class CMD_S_OutCard_DA
{
    public byte cbCardCount;   // 出牌数目
    public short wCurrentUser;    // 当前用户
    public short wOutCardUser;    // 出牌用户
    public byte[] cbCardData = new byte[26];  // 扑克列表
    /// <summary>
    /// The parameterless constructor keeps the zero-filled 26-byte card array, for building a
    /// record locally instead of decoding one.
    /// </summary>
    public CMD_S_OutCard_DA() { }
    public CMD_S_OutCard_DA(ByteBuffer buffer)
    {
        this.cbCardCount = buffer.ReadByte();
        // The byte after the count is read and dropped so the two shorts start where the server
        // places them.
        var popNullByte = buffer.ReadByte();
        this.wCurrentUser = buffer.ReadShort();
        this.wOutCardUser = buffer.ReadShort();
        this.cbCardData = buffer.ReadBytes(26);

    }
}

public class CMD_S_PassCard_DA
{
    public byte cbTurnOver;     // 一轮结束
    public short wCurrentUser;    // 当前用户
    public short wPassCardUser;    // 出牌用户

    public CMD_S_PassCard_DA(ByteBuffer buffer)
    {
        this.cbTurnOver = buffer.ReadByte();
        // Same dropped byte after cbTurnOver as in CMD_S_OutCard_DA, keeping the shorts in
        // position.
        var popNullByte = buffer.ReadByte();
        this.wCurrentUser = buffer.ReadShort();
        this.wPassCardUser = buffer.ReadShort();
    }
}

/// <summary>
/// 用户取牌
/// </summary>
public class CMD_S_TakeCard_DA
{
    public byte cbCardCount;   // 出牌数目
    public byte cbTakeCout;
    public short wTakeUser;
    public short wCurrentUser;    // 当前用户
    public short wOutCardUser;    // 出牌用户
    public byte[] cbCardData = new byte[26];  // 扑克列表
    public byte[] cbTakeData = new byte[26];

    public CMD_S_TakeCard_DA() { }
    public CMD_S_TakeCard_DA(ByteBuffer buffer)
    {
        this.cbCardCount = buffer.ReadByte();
        // Here two single-byte fields fill the space before the shorts, so no byte is skipped.
        this.cbTakeCout = buffer.ReadByte();
        this.wTakeUser = buffer.ReadShort();
        this.wCurrentUser = buffer.ReadShort();
        this.wOutCardUser = buffer.ReadShort();
        this.cbCardData = buffer.ReadBytes(26);
        // Played cards and taken cards follow as two fixed 26-byte blocks.
        this.cbTakeData = buffer.ReadBytes(26);  // 扑克列表
    }
}
/// <summary>
/// 游戏结束
/// </summary>
public class CMD_S_GameEnd_DA
{
    public int[] lGameScore = new int[DA_Define.GAME_PLAYER];  // 游戏积分
    public short[] wWinOrder = new short[DA_Define.GAME_PLAYER];  // 胜利列表
    public short[] wWinType = new short[DA_Define.GAME_PLAYER];    // 胜利类型 1：投降 2：双扣 3：正常回正常 4：失败有牌
    public bool[] bTaoPaoFlag = new bool[DA_Define.GAME_PLAYER];   // 是否逃跑

    public byte[] cbCardCount = new byte[DA_Define.GAME_PLAYER]; // 所剩牌数
    public byte[] cbCardData = new byte[130];  // 剩余扑克

    public CMD_S_GameEnd_DA(ByteBuffer buffer)
    {
        // Read order: scores, win order, win type, per-player card counts, then a fixed 130-byte
        // block of remaining cards.
        this.lGameScore = buffer.ReadIntArray(DA_Define.GAME_PLAYER);
        this.wWinOrder = buffer.ReadShortArray(DA_Define.GAME_PLAYER);
        this.wWinType = buffer.ReadShortArray(DA_Define.GAME_PLAYER);
        this.cbCardCount = buffer.ReadBytes(DA_Define.GAME_PLAYER);
        this.cbCardData = buffer.ReadBytes(130);

    }
}
/// <summary>
/// 发送牌数据结构体
/// </summary>
public class CMD_S_Send_LastCard_DA
{
    public byte cbLastCard;				// 底牌
    public CMD_S_Send_LastCard_DA(ByteBuffer buffer)
    {
        this.cbLastCard = buffer.ReadByte();
    }
}
/// <summary>
/// 翻底
/// </summary>
public class CMD_S_ShowA_DA
{
    public short wChairID;  // 打牌玩家
    public short wColorVaue;  // 主约颜色+数值
    public byte cbCardData;  // 扣牌

    public CMD_S_ShowA_DA(ByteBuffer buffer)
    {
        // Chair index, then one short combining color and value, then one card byte.
        this.wChairID = buffer.ReadShort();
        this.wColorVaue = buffer.ReadShort();
        this.cbCardData = buffer.ReadByte();
    }
}
/// <summary>
/// 扑克明牌
/// </summary>
public class CMD_S_FanA
{
    public short wLastShowAPayer;  // 上局明家
    public short wChairID;  // 打牌玩家
    public byte cbColorValue;  // 主约颜色
    public byte cbCardData;  // 扣牌

    public CMD_S_FanA(ByteBuffer buffer)
    {
        // Four fields in order: the previous round's showing player, the current chair, then a
        // color byte and a card byte.
        this.wLastShowAPayer = (short)buffer.ReadShort();
        this.wChairID = buffer.ReadShort();
        this.cbColorValue = (byte)buffer.ReadByte();
        this.cbCardData = (byte)buffer.ReadByte();
    }
}
#endregion


public class CMD_C_Automatism_DA
{
    private byte m_Automatism;
    public CMD_C_Automatism_DA()
    {
    }

    public void Init(short mainId, short subId)
    {
        int size;
        // Size 9 covers the header plus the one automatism byte. It is passed both to WriteHead
        // and as the length argument of SendMessage.
        size = 9;

        ByteBuffer buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, (short)size, mainId, subId);
        buffer.WriteByte(this.m_Automatism);

        byte[] data = buffer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(data, 0, size, 10000);
    }
    /// <summary>
    /// Holds the byte Init sends. Set it before calling Init.
    /// </summary>
    public byte bAutomatism
    {
        set
        {
            m_Automatism = value;
        }

        get
        {

            return m_Automatism;

        }
    }

}

public class CMD_C_OutCard_DA
{
    public byte cbCardCount;       //出牌数目
    public byte[] cbCardData = new byte[26];   //扑克列表

    public CMD_C_OutCard_DA() { }

    /// <summary>
    /// Set cbCardCount and fill the first cbCardCount slots of cbCardData before calling Init.
    /// </summary>
    public void Init(short mainId, short subId)
    {
        int size;
        // The size grows with the card count: 3 cards give 9 + 3 = 12. That size goes to WriteHead
        // and as the length passed to SendMessage, even though all 26 bytes of cbCardData are
        // written to the buffer.
        size = 9 + cbCardCount;

        ByteBuffer buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, (short)size, mainId, subId);
        buffer.WriteByte(this.cbCardCount);
        buffer.WriteBytes(this.cbCardData);

        byte[] data = buffer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(data, 0, size, 10000);

    }
}

/// <summary>
/// 明打
/// </summary>
public class CDM_C_LiangCard
{
    /// <summary>
    /// One-byte payload sent by Init. Set it before calling Init.
    /// </summary>
    public byte cbCardValue;     // A牌数据

    public CDM_C_LiangCard() { }
    public void Init(short mainId, short subId)
    {
        int size;
        // Same fixed size as the automatism message: the header plus one payload byte.
        size = 9;

        ByteBuffer buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, (short)size, mainId, subId);
        buffer.WriteByte(this.cbCardValue);

        byte[] data = buffer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(data, 0, size, 10000);

    }
}

/// <summary>
/// 翻牌
/// </summary>
public class CMD_C_FanCard
{
    /// <summary>
    /// Single payload byte sent by Init, whatever the trailing comment says. Set it before calling
    /// Init.
    /// </summary>
    public byte cbCardValue;     // 出牌数目

    public CMD_C_FanCard() { }
    public void Init(short mainId, short subId)
    {
        int size;
        // Fixed size 9: the header plus the one card byte written after it.
        size = 9;

        ByteBuffer buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, (short)size, mainId, subId);
        buffer.WriteByte(this.cbCardValue);

        byte[] data = buffer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(data, 0, size, 10000);

    }
}
/// <summary>
///收取出牌
/// </summary>
public class CMD_C_TakeCard
{
    /// <summary>
    /// Set this and fill the first cbCardCount slots of cbCardData before calling Init.
    /// </summary>
    public byte cbCardCount;       //出牌数目
    public byte[] cbCardData = new byte[26];   //扑克列表

    public CMD_C_TakeCard() { }

    public void Init(short mainId, short subId)
    {
        int size;
        // Same layout and size rule as CMD_C_OutCard_DA: 2 cards give size 11, while the full
        // 26-byte array is still written to the buffer.
        size = 9 + cbCardCount;

        ByteBuffer buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, (short)size, mainId, subId);
        buffer.WriteByte(this.cbCardCount);
        buffer.WriteBytes(this.cbCardData);

        byte[] data = buffer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(data, 0, size, 10000);

    }
}
