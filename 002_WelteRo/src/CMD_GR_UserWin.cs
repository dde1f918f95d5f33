/*
 * Defines the room-protocol messages exchanged with the game server. Outgoing messages fill public
 * fields, then build a packet in a ByteBuffer: a header from RoomResolveData.Instance.WriteHead,
 * then the body fields. The bytes go to Global.Instance.NetworkManager.SendMessage with the same
 * nSize given to the header. Incoming messages take a ByteBuffer and read their fields in the
 * constructor. Reads and writes follow the wire order, so reordering, resizing or skipping any of
 * them shifts every later field. A few types here are plain data holders that neither read nor
 * write.
 */
using System;

/// <summary>
/// 
/// 用户赢金币
/// 
/// </summary>
public class CMD_GR_UserWin
{
    public int dwTableID;

    public CMD_GR_UserWin()
    {
    }

    public void Init(short mainId, short subId)
    {
        // Three ints (12 bytes) are counted, but only one is written below. nSize goes both into
        // the header and into the send length, so it must cover the whole packet and not just
        // dwTableID.
        short nSize = sizeof(int) + sizeof(int) + sizeof(int);
        ByteBuffer buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, nSize, mainId, subId);

        //Data
        buffer.WriteInt(dwTableID);

        byte[] bytes = buffer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(bytes, 0, nSize, 10000);
    }
}

/// <summary>
/// 
/// 加入房间请求
/// 
/// </summary>
public class CMD_GR_JoinRoom
{
    public int dwRoomCode;

    public CMD_GR_JoinRoom()
    {
    }

    public void Init(short mainId, short subId)
    {
        // Computed as an int and cast to short for WriteHead, while the int form is given to
        // SendMessage. Both carry the same value, 12.
        int nSize = sizeof(int) + sizeof(int) + sizeof(int);
        ByteBuffer buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, (short)nSize, mainId, subId);

        //Data
        buffer.WriteInt(dwRoomCode);

        byte[] bytes = buffer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(bytes, 0, nSize, 10000);
    }
}

/// <summary>
/// 加入房间结果
/// </summary>
public class CMD_GR_JoinResult
{
    /// <summary>
    /// The error codes are listed in the comment on dwResult. szErrorDescribe is then read from a
    /// fixed 128-length field whatever the code is.
    /// </summary>
    public int dwResult;//结果：0表示成功，其他均为失败。错误结果值为2表示已经加入游戏，需要切换游戏场景；错误结果值为5表示还没有开通消费钻石功能，需要开通；错误结果值为8表示按时间计费钻石不足10颗
    public short wMessageType;
    public string szErrorDescribe;

    public CMD_GR_JoinResult(ByteBuffer buf)
    {
        dwResult = buf.ReadInt();
        wMessageType = buf.ReadShort();
        szErrorDescribe = buf.ReadString(128);
    }
}

/// <summary>
/// 语音数据
/// </summary>
public class CMD_GR_UserTalk
{
    public int dwTableID;			 //桌子位置
    public int dwChaireID;			 //椅子位置
    public string strTalkURL;        //语音链接

    /// <summary>
    /// Pairs with CMD_GF_UserTalk, which prepends "0@" when sending, so a received URL only counts
    /// if it still carries that marker.
    /// </summary>
    public CMD_GR_UserTalk(ByteBuffer buf)
    {
        dwTableID = buf.ReadInt();
        dwChaireID = buf.ReadInt();
        strTalkURL = buf.ReadString(200);

        // Trailing NULs from the fixed 200-length field are removed before the prefix check. For
        // example, "0@abc\0\0" becomes "0@abc" and then "abc". Any string without the "0@" marker,
        // including one of fewer than two characters, becomes empty.
        strTalkURL = strTalkURL.TrimEnd('\0');
        if (strTalkURL.Length > 1 && strTalkURL[0] == '0' && strTalkURL[1] == '@')
        {
            strTalkURL = strTalkURL.Substring(2);
        }
        else
        {
           strTalkURL = string.Empty;
        }
    }
}

/// <summary>
/// 发送语音数据到服务器
/// </summary>
public class CMD_GF_UserTalk
{
    public int dwTableID;			 //桌子位置
    public int dwChairID;			 //椅子位置
    public string strTalkURL;        //语音链接

    public CMD_GF_UserTalk()
    {

    }
    public void Init(short mainId, short subId)
    {
        // Four ints (16) plus 200 gives a fixed packet size of 216. Only two ints are written
        // before the URL, so the string slot is expected to fill the remaining space.
        short nSize = sizeof(int) * 4 + 200;
        ByteBuffer buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, nSize, mainId, subId);

        //Data
        buffer.WriteInt(dwTableID);
        buffer.WriteInt(dwChairID);
        // This changes the field itself. Calling Init a second time on the same object would send
        // "0@0@..." and be stripped only once by CMD_GR_UserTalk.
        strTalkURL = "0@" + strTalkURL;
        buffer.WriteString(strTalkURL);

        byte[] bytes = buffer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(bytes, 0, nSize, 10000);
    }
}

/// <summary>
/// 领取在线时长奖励
/// </summary>
public class CMD_GR_UserOnlinePrizeRecord
{		
    public int dwOnlineLevel;				//在线时长等级
	public int dwLeaveTimes;				//离开次数
	public int dwOnlineScore;			    //获得领奖区间需要的时长
	public int dwGetScore;					//实际领取的时长
	public int dwPrizeOver;					//领奖结束时间

    public CMD_GR_UserOnlinePrizeRecord(ByteBuffer buf)
    {
        dwOnlineLevel = buf.ReadInt();
        dwLeaveTimes = buf.ReadInt();
        dwOnlineScore = buf.ReadInt();
        dwGetScore = buf.ReadInt();
        dwPrizeOver = buf.ReadInt();
    }
}


/// <summary>
/// 客户端发送聊天结构
/// </summary>
public class CMD_GR_SendUserChat
{
    public short wChatLength;			    //聊天数据大小
    public int crFontColor;					//字体颜色
    public int dwSendUserID;				//发送玩家ID
    public int dwTargetUserID;				//目标玩家ID ===0 是广播
    public int dwSendVIP;                   //发送玩家VIP
    public int dwTargetVIP;                 //目标玩家VIP

    public string szContent;                //数据内容

    public CMD_GR_SendUserChat()
    {

    }

    /// <summary>
    /// The isVIP flag only picks the sub-command (205 instead of 200). The body layout is the same
    /// either way.
    /// </summary>
    public void Send(bool isVIP = false)
    {
        // Keeps the unpadded length, so the gap to the rounded size can be filled with zero bytes
        // after the content.
        short wTalkConent = wChatLength;

        //聊天大小必须是4的倍数
        if(wChatLength % 4 > 0)
        {
            // Rounds up to the next multiple of 4. For example, 10 becomes (10/4+1)*4 = 12,
            // leaving nTailorCnt = 2 padding bytes; 12 stays 12. This overwrites the field, so a
            // repeat call sees an already rounded value and adds no padding.
            wChatLength = (short)((wChatLength / 4 + 1) * 4);
        }

        //补齐的大小
        int nTailorCnt = wChatLength - wTalkConent;


        //聊天数据长度前需要加入消息类型，玩家索引
        short nSize = (short)(sizeof(int) + sizeof(int) + wChatLength + sizeof(int) * 6);
        ByteBuffer buffer = new ByteBuffer();

        short mainId = 2; //上层业务分为子游戏ID，与协议转发ID
        short subId;
        
        if(isVIP)
        {
            subId = 205;
        }
        else
        {
            subId = 200;
        }
        RoomResolveData.Instance.WriteHead(buffer, nSize, mainId, subId);

        //Data
        buffer.WriteShort(wChatLength);
        // These two zero bytes pad the 2-byte length so the following ints start at a 4-byte
        // boundary.
        buffer.WriteByte(0);
        buffer.WriteByte(0);
        buffer.WriteInt(crFontColor);
        buffer.WriteInt(dwSendUserID);
        buffer.WriteInt(dwTargetUserID);
        buffer.WriteInt(dwSendVIP);
        buffer.WriteInt(dwTargetVIP);
        buffer.WriteString(szContent);

        //补齐4的倍数
        for (int i = 0; i < nTailorCnt; i++)
        {
            buffer.WriteByte(0);
        }
        byte[] bytes = buffer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(bytes, 0, nSize, 10000);
    }
}

public class CMD_GR_SPEAKER
{ 
    public int wChatLength;			//聊天数据大小
	public int crFontColor;				//字体颜色
	public int dwSendUserID;				//发送玩家ID

	public string szChatMessage;

    public CMD_GR_SPEAKER()
    { 
    
    }
    public void Send()
    {
        // This takes wChatLength as given, with no rounding. The value must already match the
        // bytes szChatMessage writes, or the declared size and the sent data will differ.
        short nSize = (short)(sizeof(int) + sizeof(int) + wChatLength + 4 * 3);
        ByteBuffer buffer = new ByteBuffer();

        short mainId = 2; //上层业务分为子游戏ID，与协议转发ID
        short subId = 203;
        RoomResolveData.Instance.WriteHead(buffer, nSize, mainId, subId);

        //Data 
        buffer.WriteInt(wChatLength);
        buffer.WriteInt(crFontColor);
        buffer.WriteInt(dwSendUserID);

        buffer.WriteString(szChatMessage);

        byte[] bytes = buffer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(bytes, 0, nSize, 10000);
    }
}

public class CMD_GR_SPEAKER_ToClient
{ 
    public int dwUserID;
    public int dwUserVIP;
    public byte bBigSpeaker;
    public byte bVipOverTime;
	public short wChatLength;			//聊天数据大小
	public int crFontColor;				//字体颜色
    public string szNickName;

	public string szChatMessage;

    public CMD_GR_SPEAKER_ToClient(ByteBuffer buf)
    {
        dwUserID = buf.ReadInt();
        dwUserVIP = buf.ReadInt();
        bBigSpeaker = buf.ReadByte();
        bVipOverTime = buf.ReadByte();
        // wChatLength is read here and then sets how many bytes of szChatMessage are read, so a
        // wrong length shifts or truncates the message.
        wChatLength = buf.ReadShort();
        crFontColor = buf.ReadInt();
        szNickName = buf.ReadString(32);
        szChatMessage = buf.ReadString(wChatLength);

        string temp = szChatMessage;
        // Splits on NUL via Define.GetSplitStrArr and joins the pieces with no separator. If the
        // call returns null or an empty array, the string read from the buffer is kept as it is.
        string[] strNames = Define.GetSplitStrArr(temp,"\0");
        if (strNames!=null&&strNames.Length>0)
        { 
             temp = string.Empty;
            foreach(string itemstr in strNames)
            {
                temp += itemstr;
            }
        }
        szChatMessage = temp;
    }
}

public class CMD_GR_LogonError
{
    public int lErrorCode;   //错误代码
    public string szErrorDescribe; //错误消息

    public CMD_GR_LogonError(ByteBuffer buffer)
    {
        // A null buffer returns early and leaves lErrorCode at 0 and szErrorDescribe null. Callers
        // have to handle that default.
        if (buffer == null)
        {
            return;
        }
        lErrorCode = buffer.ReadInt();
        szErrorDescribe = buffer.ReadString(128);
    }
}

/// <summary>
/// 坐下请求
/// </summary>
public class CMD_GR_UserSitReq
{
    public short wTableID;
    public short wChairID;
    public byte cbPassLen;
    public string szTablePass;

    public CMD_GR_UserSitReq()
    {
    }

    public void Init(short mainId, short subId)
    {
        // This is a fixed size, not computed from the fields. The body is 2+2+1 bytes plus the
        // password string, so szTablePass has to fit the slot the server expects.
        short nSize = 46;
        ByteBuffer buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, nSize, mainId, subId);

        //Data
        buffer.WriteShort(wTableID);
        buffer.WriteShort(wChairID);
        buffer.WriteByte(cbPassLen);
        buffer.WriteString(szTablePass);

        byte[] bytes = buffer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(bytes, 0, nSize, 10000);
    }
}

/// <summary>
/// 请求失败
/// </summary>
public class CMD_GR_SitFailed
{
    public string szFailedDescribe; //错误描述

    public CMD_GR_SitFailed(ByteBuffer buffer)
    {
        if (buffer == null)
        {
            return;
        }
        // The whole body is one fixed 256-length string. A null buffer leaves it null.
        szFailedDescribe = buffer.ReadString(256);
    }
}

/// <summary>
/// 桌子状态
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct CMD_GR_TableStatus
{
    public short wTableID;    //桌子 ID
    public byte bTableLock;   //锁定标志
    public byte bPlayStatus;  //游戏标志

    public CMD_GR_TableStatus(ByteBuffer buf)
    {
        wTableID = buf.ReadShort();
        bTableLock = buf.ReadByte();
        bPlayStatus = buf.ReadByte();
    }
}

public class tagOrderData
{
	public int dwUserID;
    public int dwGameID;
    public int dwUserVip;
    public int lScore;
	public int lOrder;
	public byte cbUserStatus;
    public byte cbVipOverTime;
    
    public string czNickName;
	
}

public class tagMatchRankData
{
    public int dwRank;					
	public int dwRewardScore;
	public int dwRewardIngot;
	public int dwRewardLottery;

}

/// <summary>
/// Only holds the fields. Nothing here reads them from a buffer.
/// </summary>
public class CMD_GR_ShieldTalk
{
  public int lErrorCode; //错误代码
  public string szErrorDescribe; //错误消息

  public  CMD_GR_ShieldTalk()
  {

  }
}

public class CMD_GR_MatchTopOrder
{
    public int dwTotal;			//本次上报总数
    /// <summary>
    /// Both arrays hold 10 entries; dwTotal says how many are in use.
    /// </summary>
    public int[] dwUserID = new int[10]; //用户ID
    public int[] dwRank = new int[10];
}


public class CMD_GR_UserScore
{
    public int dwUserID;
    /// <summary>
    /// tagUserScore is a struct, so its fields can be assigned directly in the constructor without
    /// creating an instance first.
    /// </summary>
    public tagUserScore UserScore;

    public CMD_GR_UserScore(ByteBuffer buf)
    {
        dwUserID = buf.ReadInt();
        UserScore.lScore = buf.ReadInt();
        UserScore.lWinCount = buf.ReadInt();
        UserScore.lLostCount = buf.ReadInt();
        UserScore.lDrawCount = buf.ReadInt();
        UserScore.lFleeCount = buf.ReadInt();
        UserScore.lExperience = buf.ReadInt();
    }
}
public class CMD_Save_GameMsg
{
	public int m_wSubID;
	public int m_wSize;
	public byte[] m_gamepacket;

    public CMD_Save_GameMsg(ByteBuffer buf, int wSubID, int wSize)
    { 
        m_wSubID = wSubID;
        m_wSize = wSize;
        // The sub-id and size come from the caller, and exactly wSize raw bytes are taken from the
        // buffer, which advances it past this packet's body.
        m_gamepacket = buf.ReadBytes(wSize);
    }
}
/// <summary>
/// 用户状态
/// </summary>
public class CMD_GR_UserStatus
{
    public int dwUserID; // 用户 I D
    public short wTableID; // 桌子号码
    public short wChairID; // 椅子位置
    public byte cbUserStatus; // STATUS_SIT

    public CMD_GR_UserStatus(ByteBuffer buf)
    { 
        dwUserID = buf.ReadInt();
        wTableID = buf.ReadShort();
        wChairID = buf.ReadShort();
        cbUserStatus = buf.ReadByte();
    }

}

/// <summary>
/// --钓鱼任务数据
/// </summary>
public class CMD_GR_FishingTask
{
	 public short		_wOrder;							//序号
	 public short		_wID;								//本服任务ID
	 public short		_wTaskID;							//任务ID
     public int     _dwGiftMoney;						//奖励-黄金
     public int     _dwGiftLottery;					//奖励-钻石
     public byte     _cbTaskType;							//任务类型
	 public byte		_cbStatus;							//完成状态 true表示完成
     public int     _dwProgressNum;					//完成进度
     public int     _dwTotalNum;						//任务完成需求条件（完成这么多次，或赢取这么多金币或猎获这么多数量的炸弹等）
     public short     _wExtend;              //扩展任务
     public string _czTaskContent;

    public CMD_GR_FishingTask(ByteBuffer buffer)
    {
        _wOrder = buffer.ReadShort();
        _wID = buffer.ReadShort();
        _wTaskID = buffer.ReadShort();
        // These two discarded bytes move the read position from offset 6 to 8, so the following
        // ints start on a 4-byte boundary. The later pairs of skipped bytes do the same after the
        // two task bytes and after _wExtend.
        buffer.ReadByte();
        buffer.ReadByte();
        _dwGiftMoney = buffer.ReadInt();
        _dwGiftLottery = buffer.ReadInt();
        _cbTaskType = buffer.ReadByte();
        _cbStatus = buffer.ReadByte();
        buffer.ReadByte();
        buffer.ReadByte();
        _dwProgressNum = buffer.ReadInt();
        _dwTotalNum = buffer.ReadInt();
        _wExtend = buffer.ReadShort();
        buffer.ReadByte();
        buffer.ReadByte();
        // The task text is a fixed 50-length field at the end of the record.
        _czTaskContent = buffer.ReadString(50);
    }
}

public class CMD_GF_Message
{
    public ushort wMessageType;
	public ushort wMessageLength;
	public string szContent ;

    public CMD_GF_Message(ByteBuffer buffer)
    {
        if (buffer == null)
        {
            return;
        }
        wMessageType = buffer.ReadUShort();
        wMessageLength= buffer.ReadUShort();
        // The string length is taken from the packet itself, so wMessageLength must be read first.
        // A null buffer returns with every field left at its default.
        szContent = buffer.ReadString(wMessageLength);
    }

 }

public struct tagUserScore
{
    public int lScore;
    public int lWinCount;
    public int lLostCount;
    public int lDrawCount;
    public int lFleeCount;
    public int lExperience;
}

/// <summary>
/// 房间登录 (body 52: version, video byte + 3 pad, process version, user id, 33-byte password + 3 pad)
/// </summary>
public class CMD_GR_LogonByUserID
{
    public int dwPlazaVersion;
    public byte bHasVideo;
    public int dwProcessVersion;
    public int dwUserID;
    public string szPassWord;

    public void Init(short mainId, short subId)
    {
        // Sixty is the 52-byte body described in the summary plus 8 more that the header accounts
        // for.
        short nSize = 60;
        ByteBuffer buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, nSize, mainId, subId);
        buffer.WriteInt(dwPlazaVersion);
        buffer.WriteByte(bHasVideo);
        // Three zero bytes after the one-byte video flag, so dwProcessVersion starts on a 4-byte
        // boundary.
        buffer.WriteBytes(new byte[3]);
        buffer.WriteInt(dwProcessVersion);
        buffer.WriteInt(dwUserID);
        buffer.WriteString(szPassWord);
        // Trailing zero padding after the password, bringing the body to the fixed 52 bytes
        // counted in nSize.
        buffer.WriteBytes(new byte[3]);
        Global.Instance.NetworkManager.SendMessage(buffer.ToBytes(), 0, nSize, 10000);
    }
}
