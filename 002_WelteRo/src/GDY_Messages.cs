/*
 * Decodes the game's server messages from a ByteBuffer and builds one outgoing play-cards packet.
 * Each receiving class reads its fields straight from the buffer in the order they are declared,
 * so the read sequence is the wire layout and must match the sender byte for byte. Array sizes
 * come from GDY_Define's per-seat and per-hand limits. Decoding the play-state message also
 * registers the other seated players with Player and refreshes the main UI's list of other users.
 */
using System;


/// <summary>
/// Read order is the base point, three seat numbers as shorts, three single bytes, then the hand
/// (m_MaxSingleCard bytes) and one card count per seat. Changing the width or position of any read
/// shifts every field after it.
/// </summary>
public class CMD_S_GameStart_GDY   //151
{
    public int m_iBasePoint;
    public short m_Banker;
    public short m_CurrentUser;
    public short m_OutCardUser;
    public Byte m_SendTimes;
    public Byte m_LeftCardCount;
    public Byte m_CardCount;
    public Byte[] m_CardData = new Byte[GDY_Define.m_MaxSingleCard];
    public Byte[] m_AllUserCardCount = new Byte[GDY_Define.m_MaxUserCount];
    public CMD_S_GameStart_GDY(ByteBuffer buf)
    {
        m_iBasePoint = buf.ReadInt();
        m_Banker = buf.ReadShort();
        m_CurrentUser = buf.ReadShort();
        m_OutCardUser = buf.ReadShort();
        m_SendTimes = buf.ReadByte();
        m_LeftCardCount = buf.ReadByte();
        m_CardCount = buf.ReadByte();
        m_CardData = buf.ReadBytes(GDY_Define.m_MaxSingleCard);
        m_AllUserCardCount = buf.ReadBytes(GDY_Define.m_MaxUserCount);
    }
};
/// <summary>
/// End-of-game result with one entry per seat in each array. m_HandCardData is one flat array that
/// holds m_MaxSingleCard bytes for every seat.
/// </summary>
public class CMD_S_GameEnd_GDY
{
    public Int32[] m_EndScore = new Int32[GDY_Define.m_MaxUserCount];
    public Byte[] m_Spring = new Byte[GDY_Define.m_MaxUserCount];
    public Byte[] m_King = new Byte[GDY_Define.m_MaxUserCount];
    public Byte[] m_HandCardCount = new Byte[GDY_Define.m_MaxUserCount];
    public Byte[] m_HandCardData = new Byte[GDY_Define.m_MaxUserCount * GDY_Define.m_MaxSingleCard];
    public CMD_S_GameEnd_GDY(ByteBuffer buf)
    {
        // With a null buffer the object keeps its zero-filled initial arrays instead of throwing.
        if (buf == null) return;
        m_EndScore = buf.ReadIntArray(GDY_Define.m_MaxUserCount);
        m_Spring = buf.ReadBytes(GDY_Define.m_MaxUserCount);
        m_King = buf.ReadBytes(GDY_Define.m_MaxUserCount);
        m_HandCardCount = buf.ReadBytes(GDY_Define.m_MaxUserCount);
        m_HandCardData = buf.ReadBytes(GDY_Define.m_MaxSingleCard * GDY_Define.m_MaxUserCount);
    }
}

public class CMD_S_OutCard_GDY   //153
{
    public short m_CurrentUser;
    public short m_OutCardUser;
    public short m_BombTime;
    public Byte m_OutCardCount;
    public Byte m_HandCardCount;
    public Byte[] m_OutCardData = new Byte[GDY_Define.m_MaxSingleCard];
    public Byte[] m_HandCardData = new Byte[GDY_Define.m_MaxSingleCard];
    public Byte[] m_AllUserCardCount = new Byte[GDY_Define.m_MaxUserCount];
    public Byte[] m_DeskCardCount = new Byte[GDY_Define.m_MaxUserCount];
    /// <summary>
    /// Flat desk-card array sized for every seat, read as one block after the per-seat counts.
    /// </summary>
    public Byte[] m_DeskCardData = new Byte[GDY_Define.m_MaxUserCount * GDY_Define.m_MaxSingleCard];
    public Byte[] m_MagicData = new Byte[GDY_Define.m_MaxUserCount];
    public CMD_S_OutCard_GDY(ByteBuffer buf)
    {
        if (buf == null) return;
        m_CurrentUser = buf.ReadShort();
        m_OutCardUser = buf.ReadShort();
        m_BombTime = buf.ReadShort();
        m_OutCardCount = buf.ReadByte();
        m_HandCardCount = buf.ReadByte();
        m_OutCardData = buf.ReadBytes(GDY_Define.m_MaxSingleCard);
        m_HandCardData = buf.ReadBytes(GDY_Define.m_MaxSingleCard);
        m_AllUserCardCount = buf.ReadBytes(GDY_Define.m_MaxUserCount);
        m_DeskCardCount = buf.ReadBytes(GDY_Define.m_MaxUserCount);
        m_DeskCardData = buf.ReadBytes(GDY_Define.m_MaxSingleCard * GDY_Define.m_MaxUserCount);
        m_MagicData = buf.ReadBytes(GDY_Define.m_MaxUserCount);
    }
}

public class CMD_S_PassCard_GDY   //154
{
    public short m_PassUser;
    public short m_CurrentUser;
    public byte m_bNewTurn;
    public Byte m_SendTimes;
    public Byte m_LeftCardCount;
    public Byte m_SendCard;
    public Byte m_HnadCardCount;
    public Byte[] m_HandCardData = new Byte[GDY_Define.m_MaxSingleCard];
    public Byte[] m_DeskCardCount = new Byte[GDY_Define.m_MaxUserCount];
    public Byte[] m_DeskCardData = new Byte[GDY_Define.m_MaxUserCount * GDY_Define.m_MaxSingleCard];

    public CMD_S_PassCard_GDY(ByteBuffer buf)
    {
        m_PassUser = buf.ReadShort();
        m_CurrentUser = buf.ReadShort();
        m_bNewTurn = buf.ReadByte();
        m_SendTimes = buf.ReadByte();
        m_LeftCardCount = buf.ReadByte();
        m_SendCard = buf.ReadByte();
        m_HnadCardCount = buf.ReadByte();
        m_HandCardData = buf.ReadBytes(GDY_Define.m_MaxSingleCard);
        m_DeskCardCount = buf.ReadBytes(GDY_Define.m_MaxUserCount);
        m_DeskCardData = buf.ReadBytes(GDY_Define.m_MaxUserCount * GDY_Define.m_MaxSingleCard);
    }
};

public class CMD_S_StatusSend_GDY
{
    public CMD_S_StatusSend_GDY()
    {
    }
};

/// <summary>
/// Play-state snapshot: the same card fields as the other messages, followed by a profile block for
/// each seat.
/// </summary>
public class CMD_S_StatusPlay_GDY   //GameStatus_Play
{
    public int m_iBasePoint;
    public short m_Banker;
    public short m_BombTime;
    public short m_OutCardUser;
    public short m_CurrentUser;
    public Byte m_LeftCardCount;
    public Byte m_SendTimes;
    public Byte m_HandCardCount;
    public Byte[] m_HandCardData = new Byte[GDY_Define.m_MaxSingleCard];
    public Byte[] m_AllUserTrustee = new Byte[GDY_Define.m_MaxUserCount];
    public Byte[] m_AllUserCardCount = new Byte[GDY_Define.m_MaxUserCount];
    public Byte[] m_DeskCardCount = new Byte[GDY_Define.m_MaxUserCount];
    public Byte[] m_DeskCardData = new Byte[GDY_Define.m_MaxUserCount * GDY_Define.m_MaxSingleCard];

    public string[] czNickName = new string[GDY_Define.m_MaxUserCount];
    public byte[] cbCender = new byte[GDY_Define.m_MaxUserCount];
    public int[] lScore = new int[GDY_Define.m_MaxUserCount];
    public int[] lUserID = new int[GDY_Define.m_MaxUserCount];
    public CMD_S_StatusPlay_GDY(ByteBuffer buffer)
    {
        if (buffer == null) return;
        m_iBasePoint = buffer.ReadInt();
        m_Banker = buffer.ReadShort();
        m_BombTime = buffer.ReadShort();
        m_OutCardUser = buffer.ReadShort();
        m_CurrentUser = buffer.ReadShort();
        m_LeftCardCount = buffer.ReadByte();
        m_SendTimes = buffer.ReadByte();
        m_HandCardCount = buffer.ReadByte();
        m_HandCardData = buffer.ReadBytes(GDY_Define.m_MaxSingleCard);
        m_AllUserTrustee = buffer.ReadBytes(GDY_Define.m_MaxUserCount);
        m_AllUserCardCount = buffer.ReadBytes(GDY_Define.m_MaxUserCount);
        m_DeskCardCount = buffer.ReadBytes(GDY_Define.m_MaxUserCount);
        m_DeskCardData = buffer.ReadBytes(GDY_Define.m_MaxSingleCard * GDY_Define.m_MaxUserCount);


        // Each seat's nickname is a fixed field of length 32, so every seat is read even when it
        // is empty.
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++)
        {
            czNickName[i] = buffer.ReadString(32);   //昵称
        }

        cbCender = buffer.ReadBytes(GDY_Define.m_MaxUserCount);        //性别
        // Three bytes between the gender array and the score array are read and discarded.
        // Dropping this read would misalign the scores and the user IDs.
        buffer.ReadBytes(3);
        lScore = buffer.ReadIntArray(GDY_Define.m_MaxUserCount);      //分数
        lUserID = buffer.ReadIntArray(GDY_Define.m_MaxUserCount);   //A 玩家ID


        // Registers every other occupied seat with Player. The local seat is skipped, and a seat
        // counts as empty when its user ID is 0 or its nickname is empty. The loop index is passed
        // on as the seat number, cast to short.
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++)
        {
            if (i == Player.Instance.nSeatID) continue;
            if (lUserID[i] == 0 || string.IsNullOrEmpty(czNickName[i])) continue;
            Player.Instance.SetTableListData(lUserID[i], czNickName[i], cbCender[i], lScore[i], (short)i);
        }

        // When no main UI instance exists the decode still completes and only the refresh is
        // skipped.
        if (GDY_UI_Main.Instance != null)
        {
            GDY_UI_Main.Instance.m_centerModule.GetOtherUser();
        }
    }
};

/// <summary>
/// Outgoing play: fill in m_iOutCardCount and m_iUserOutCard, then call Init to send them.
/// </summary>
public class CMD_C_OutCard_GDY   //153
{
    public CMD_C_OutCard_GDY()
    {

    }

    public Byte m_iOutCardCount;
    public Byte[] m_iUserOutCard = new Byte[GDY_Define.m_MaxSingleCard];

    public void Init(short mainId, short subId)
    {
        short sMainID = mainId;
        short sSubID = subId;
        // The same fixed size of 36 is written into the header and passed to SendMessage as the
        // byte count. Any payload change must keep both values in step with the header and the
        // card array length.
        int iSendSize = 36;

        ByteBuffer buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, (short)iSendSize, sMainID, sSubID);
        buffer.WriteByte(m_iOutCardCount);
        buffer.WriteBytes(m_iUserOutCard);
        byte[] sendByte_Out = buffer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(sendByte_Out, 0, iSendSize, 10000);
    }
}
