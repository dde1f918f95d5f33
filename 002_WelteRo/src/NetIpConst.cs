/*
 * Holds the numeric command codes of a client-server game protocol, and the classes that turn its
 * binary messages into fields and back. Incoming messages are parsed by constructors (or
 * tagUserInfoHead.Init) that read fields from a ByteBuffer strictly in wire order, with discarded
 * reads covering alignment padding. Outgoing room requests are built by an Init(mainId, subId)
 * method that writes a header through RoomResolveData.Instance.WriteHead, appends the body, and
 * passes the bytes to Global.Instance.NetworkManager.SendMessage. Callers set the public fields
 * first and then call Init, taking mainId and subId from the RoomCmd constants.
 */
using System;
using UnityEngine;

/// <summary>
/// 网络参数
/// </summary>
internal class RoomCmd
{
    /// <summary>
    /// Each value is a separate single bit (1, 2, 4, 0x1000, 0x4000), so a message type can be
    /// tested with a bitwise AND. The same values are repeated below as the int constants SMT_INFO
    /// through SMT_INTERMIT_LINE.
    /// </summary>
    public enum SMT_MessageType
    {
        // 公告消息
        SMT_INFO = 1,

        // 弹出消息
        SMT_EJECT = 0x0002,

        // 公告消息
        SMT_GLOBAL = 0x0004,

        // 关闭房间
        SMT_CLOSE_ROOM = 0x1000,

        // 断线提示消息
        SMT_INTERMIT_LINE = 0x4000,
    };

    /// <summary>
    /// A sub code only has meaning inside its main command group, because the same numbers recur
    /// across groups. For example, 100 is SUB_GR_LOGON_SUCCESS, SUB_GR_COME, SUB_GR_MESSAGE and
    /// SUB_GF_OPTION.
    /// </summary>
    public const int MDM_KN_COMMAND = 0;            //内核命令
    public const int SUB_KN_DETECT_SOCKET = 1;      //网络检测

    //登录信息 最后以 CMD_GR_LogonFinish 消息为准
    public const int MDM_GP_LOGON = 1;              //广场登录
    public const int SUB_GR_LOGON_PHONE = 4;        //手机登录
    public const int SUB_GR_LOGON_SUCCESS = 100;    //登录成功
    public const int SUB_GR_LOGON_ERROR = 101;  //登录失败
    public const int SUB_GR_LOGON_FINISH = 102;  //登录完成

    public const int SUB_GR_COME_PHONE = 107;  //手机登录


    /// <summary>
    /// SUB_GR_COME has the same value, 100, as SUB_GR_LOGON_SUCCESS above, so a handler must look
    /// at the main command to tell them apart.
    /// </summary>
    public const int SUB_GR_COME = 100;             //用户进入    ---游戏登录
    //坐下请求
    public const int SUB_GR_USER_SIT_REQ = 1;       //坐下请求    
    public const int SUB_GR_USER_SIT_IOS = 5;       //iOS坐下请求-----------------------------------
    //用户命令
    public const int SUB_GR_USER_LIST = 6;          //用户列表

    //比赛命令
    public const int SUB_GR_SIT_FAILED = 103;       //坐下失败
    /// <summary>
    /// SUB_GR_USER_SCORE is 102, the same as SUB_GR_LOGON_FINISH. Likewise
    /// SUB_GR_SIT_FAILED/SUB_GR_MATCH_ROUND_END share 103, and SUB_GR_QUEUE/SUB_GR_MATCH_ALL_END
    /// share 104.
    /// </summary>
    public const int SUB_GR_USER_SCORE = 102;       //用户分数 分享用户分数
    //报名提示 报名比赛来判断比赛状态
    public const int SUB_GR_QUEUE = 104;            //报名参赛
    public const int SUB_GR_CANCEL_QUEUE = 105;     //报名结果 退出排队
    public const int SUB_GR_MATCH_USER_COME = 106;  //比赛用户进入
    public const int SUB_GR_MATCH_END_ORDER_TOP = 110;//收到SUB_GR_USER_SCORE的信息后发送
    public const int SUB_GR_MATCH_USER_ORDER = 111; //用户排名 微信分享需要。
    public const int SUB_GR_USER_MATCH_ORDER = 408; //比赛排名
    public const int SUB_GR_USER_MATCH_REWAR = 409; //发送比赛排名奖励
    public const int SUB_GR_USER_SELF_ORDER = 410;//发送自己排名

    public const int SUB_GR_MATCH_ROUND_END = 103;  //比赛轮结
    public const int SUB_GR_MATCH_ALL_END = 104;    //比赛结束

    //系统命令
    public const int SMT_INFO = 0x0001;             //信息消息    
    public const int SMT_EJECT = 0x0002;            //弹出消息
    public const int SMT_GLOBAL = 0x0004;           //全局消息
    public const int SMT_CLOSE_ROOM = 0x1000;		//关闭房间
    public const int SMT_INTERMIT_LINE = 0x4000;    //中断断线提示消息

    //消息类型
    public const int MDM_GR_SYSTEM = 10;                            //系统命令

    public const int SUB_GR_SPEAKERMSG = 101;                      //喇叭消息
    public const int SUB_GR_MESSAGE = 100;                          //系统消息

    public const int SUB_GR_PHONE_MESSAGE       = 103;              //手机系统消息
    public const int SUB_GR_PHONE_ADDITIONMSG   = 104;              //附加消息 无需弹出 最后一条发送 

    public const int SUB_GF_MESSAGE = 300;                          //系统消息


    //游戏状态
    public const int GS_FREE = 0;                   //空闲状态
    public const int GS_PERSONALWATCH = 1;          //个人旁观
    public const int GS_PLAYING = 100;              //游戏状态

    /// <summary>
    /// The GS_WK_ states overlap the GS_ states above: GS_WK_SCORE and GS_PLAYING are both 100.
    /// </summary>
    public const int GS_WK_FREE = 0;                    //等待开始
    public const int GS_WK_SCORE = 100;                 //叫分状态
    public const int GS_WK_PLAYING = 101;               //游戏进行
    public const int GS_WK_PLAYCARD = 102;              //欢乐升级出牌
    public const int GS_WK_WAIT = 103;                   //等待

	public const byte m_CheckCode = 0x0;//校验码
	public const byte m_CheckVer = 0x41;//校验号

    public const int m_PlazaVersion = 1572875; //游戏版本    // 24 BIT + 3 Byte
    //主消息 给server的
    public const int MDM_GR_USER = 2;                               //用户信息
    public const int MDM_GR_STATUS = 4;                             //状态信息
    /// <summary>
    /// MDM_GR_GAME and MDM_GF_GAME are both 100, so either name selects the same main command.
    /// </summary>
    public const int MDM_GR_GAME = 100;                             //游戏信息
    public const int MDM_GF_FRAME = 101;                            //框架信息
    public const int MDM_GF_GAME = 100;                             //游戏信息
    //
    //二级(级别越高,发送优先级越高)
    //
    //状态信息 坐下标记位置
    public const int SUB_GR_TABLE_STATUS = 101;         //桌子状态
    public const int SUB_GR_USER_STATUS = 101;          //用户状态


    public const int SUB_GR_USER_CHAT = 200;            //用户聊天
    public const int SUB_GR_USER_SPEAKER_S = 203;           //喇叭消息
    public const int SUB_GR_USER_VIP_CHAT = 205;            //vip消息

    public const int SUB_GR_USER_ONLINE_STATUS = 406;   //在线信息反馈 
    public const int SUB_GR_USER_ONLINE_GETPRIZE = 407; //领取在线奖励 

    public const int SUB_GR_USER_SHIELD_TALK = 411;     //玩家禁言操作

    public const int SUB_GR_USER_ONLINE_RECORD = 412;   //用户游戏记录


    public const int SUB_GF_INFO = 1;                   //游戏信息
    public const int SUB_GF_USER_READY = 2;             //用户同意
    public const int SUB_GR_USER_SIT_EXCHANGE = 8;	//切换座位
    public const int SUB_GR_USER_STANDUP_REQ = 3;		//游戏发送的请求的那个数据--------------------
    public const int SUB_GR_USER_LEFT_GAME_REQ = 4;		//游戏发送的离开那个信息--------------------

    //游戏状态
    public const int SUB_C_LAND_SCORE = 1;          //叫分
    public const int SUB_C_OUT_CART = 2;            //出牌
    public const int SUB_C_PASS_CARD = 3;           //不出
    public const int SUB_C_TRUSTEE = 4;             //出牌


    public const int SUB_GF_OPTION = 100;               //游戏状态 状态场景信息
    public const int SUB_GF_SCENE = 101;                //游戏场景
    public const int SUB_GF_MATCH_TIME = 102;           //时间消息


    //发送
    public const int SUB_S_SEND_CARD = 100;             //发牌
    public const int SUB_S_LAND_SCORE = 101;//叫分提示
    public const int SUB_S_GAME_START = 102;//比赛开始
    public const int SUB_S_OUT_CARD = 103;              //出牌
    public const int SUB_S_PASS_CARD = 104;             //不出
    public const int SUB_S_GAME_END = 105;              //比赛结束
    /// <summary>
    /// SUB_S_TRUSTEE is 4, the same value as SUB_C_TRUSTEE, while the other SUB_S_ codes run from
    /// 100.
    /// </summary>
    public const int SUB_S_TRUSTEE = 4;             //出牌



    ///房间命令(好友房)
    public const int MDM_GR_FRIEND = 14;					//好友房间命令

    public const int SUB_GR_CREAT_ROOM = 100;							//创建房间请求
    public const int SUB_GR_JOIN_ROOM = 101;							//加入房间请求
    public const int SUB_GR_AGREE_REQUEST = 102;						//同意请求
    public const int SUB_GR_ROOM_INFO = 103;							//房间信息
    public const int SUB_GR_AGREE_OP = 104;							//同意操作
    public const int SUB_GR_DIMISS_GAME = 105;							//解散游戏
    public const int SUB_GR_KICK_USER = 106;							//踢人操作
    public const int SUB_GR_USER_WIN = 107;							//加入房间  
    public const int SUB_GR_ROOM_RULE = 110;							//房主更改规则

    //聊天命令
    public const int SUB_GF_USER_TALK = 201;							//发送表情
    public const int SUB_GR_USER_TALK = 304;							//[server->client]转发表情消息

    //新手任务命令
    public const int SUB_GR_USER_RANDGAME_TASK	= 305;					//新手任务进度
    public const int SUB_GR_USER_RANDGAME_TASK_FINISH = 306;			//完成新手任务
}

public class tagUserInfoHead 
{
    //属性资料
    public short wFaceID;                         //头像标识
    public int dwUserID;                        //用户 I D
    public int dwGameID;                        //游戏 I D
    public int dwGroupID;                        //社团 I D
    public int dwUserRight;                        //用户权限
    public int dwLoveliness;                        //用户魅力
    public int dwMasterRight;                        //管理权限

    //用户属性
    public byte cbGender;                        //用户性别
    public byte cbMemberOrder;                    //会员等级
    public byte cbMasterOrder;                    //管理等级

    //用户状态
    public short wTableID;                        //桌子 I D
    public short wChairID;                        //椅子 I D
    public byte cbUserStatus;                    //用户状态

    //用户积分

    public int lScore;                            //用户分数
    public int lWinCount;                        //胜利盘数
    public int lLostCount;                        //失败盘数
    public int lDrawCount;                        //和局盘数
    public int lFleeCount;                        //逃跑盘数
    public int lExperience;                        //用户经验  

    public byte bHasVideo;                        //是否带摄像
    public byte bInhibitTalk;                     //是否禁止聊天
    public int lInhibitTime;                     //禁止到期

    public string strUserHeadURL;                 //用户头像url
    public byte bGiftScore;                       //用于标志是否领取新手福利
    public byte bPhoneClient;                     //手机登录标识

    /// <summary>
    /// Before Init runs, this holds 32 '\0' characters, not an empty string.
    /// </summary>
    public string szNickName = new string(new char[32]); //用户昵称

    public tagUserInfoHead()
    {
        
    }
    /// <summary>
    /// Fills the fields from one user record. A null buffer leaves every field at its default. The
    /// reads must keep exactly this order and count. Each discarded read pads a run of short fields
    /// out to a full int: a short after wFaceID, one byte after the three rank bytes, three bytes
    /// after cbUserStatus, and two bytes after bInhibitTalk. Dropping any one of them shifts every
    /// later field.
    /// </summary>
    public void Init(ByteBuffer buf)
    {
        if (buf == null)
            return;

        wFaceID = buf.ReadShort();
        buf.ReadShort();
        dwUserID = buf.ReadInt();
        dwGameID = buf.ReadInt();
        dwGroupID = buf.ReadInt();
        dwUserRight = buf.ReadInt();
        dwLoveliness = buf.ReadInt();
        dwMasterRight = buf.ReadInt();
        cbGender = buf.ReadByte();
        cbMemberOrder = buf.ReadByte();
        cbMasterOrder = buf.ReadByte();
        buf.ReadByte();
        wTableID = buf.ReadShort();
        wChairID = buf.ReadShort();
        cbUserStatus = buf.ReadByte();
        buf.ReadBytes(3); // cb padding
        lScore = buf.ReadInt();
        lWinCount = buf.ReadInt();
        lLostCount = buf.ReadInt();
        lDrawCount = buf.ReadInt();
        lFleeCount = buf.ReadInt();
        lExperience = buf.ReadInt();
        bHasVideo = buf.ReadByte();
        bInhibitTalk = buf.ReadByte();
        buf.ReadBytes(2); // cb padding
        lInhibitTime = buf.ReadInt();

        // The fixed-width text fields arrive padded with '\0'. Trimming the end keeps that padding
        // out of display and comparisons. The URL is read after the nickname, so declaration order
        // does not reflect the wire order.
        szNickName = buf.ReadString(32);
        szNickName = szNickName.TrimEnd(new char[]{ '\0'});
        strUserHeadURL = buf.ReadString(200);
        strUserHeadURL = strUserHeadURL.TrimEnd(new char[] { '\0' });
        // These two flags follow the 200-wide URL directly, with no padding read in between.
        bGiftScore = buf.ReadByte();
        bPhoneClient = buf.ReadByte();
    }
}
/// <summary>
/// 系统消息
/// </summary>
public class CMD_GR_Message
{
    public short wMessageType;
    public short wMessageLength;
    public string szContent;

    /// <summary>
    /// The content width comes from wMessageLength in the same message, so the string read depends
    /// on the two shorts before it. No trimming is applied here.
    /// </summary>
    public CMD_GR_Message(ByteBuffer buf)
    {
        wMessageType = buf.ReadShort();
        wMessageLength = buf.ReadShort();
        szContent = buf.ReadString(wMessageLength);
    }
}

/// <summary>
/// 附加消息
/// </summary>
public class CMD_GR_Addition_Message
{
    //附加消息
    public int wMessageType;							//消息类型
    public int wMessageLength;						//消息长度
    public int wMessageLoopCount;						//消息滚动次数
    public int wMessageLootTimes;						//消息滚动次数
    public int dwMsgUserID;							//消息ID
    public int dwUserVip;
    public byte bVipOverTime;
    public string szNickName;                           // 昵称
    //消息内容

    public string szContent;						//消息内容

    /// <summary>
    /// The two leading shorts widen into int fields. wMessageLength then sets the width of the
    /// content read after the fixed 32-wide nickname.
    /// </summary>
    public CMD_GR_Addition_Message(ByteBuffer buf)
    {
        wMessageType = buf.ReadShort();
        wMessageLength = buf.ReadShort();
        wMessageLoopCount = buf.ReadInt();
        wMessageLootTimes = buf.ReadInt();
        dwMsgUserID = buf.ReadInt();

        dwUserVip = buf.ReadInt();
        bVipOverTime = buf.ReadByte();

        szNickName = buf.ReadString(32);
        szContent = buf.ReadString(wMessageLength);

        // The content is split on '\0' and the pieces are joined back with nothing between them,
        // so every null is removed, not only trailing ones. For example, pieces "ab" and "cd"
        // become "abcd". If the split yields null or no pieces, the raw content is kept.
        string tmpStr = szContent;
        string[] tmparr = Define.GetSplitStrArr(tmpStr, "\0");
        if (tmparr != null && tmparr.Length > 0)
        {
            tmpStr = string.Empty;
            for (int i = 0; i < tmparr.Length; i++)
            {
                tmpStr += tmparr[i];
            }
        }
        szContent = tmpStr;
    }
}

/// <summary>
/// 用户发送的聊天消息
/// </summary>
public class CMD_GR_UserChat
{
    public int wChatLength;						//信息长度
    public int crFontColor;						//信息颜色
    public int dwSendUserID;					//发送用户
    public int dwTargetUserID;					//目标用户
    public int dwSendVIP;
    public int dwTargetVIP;
    public string szContent;					//聊天信息

    /// <summary>
    /// The second short is read and discarded, so crFontColor starts after a full int's worth of
    /// two shorts. wChatLength sets the width of the final content read.
    /// </summary>
    public CMD_GR_UserChat(ByteBuffer buf)
    {
        wChatLength = buf.ReadShort();
        buf.ReadShort();
        crFontColor = buf.ReadInt();
        dwSendUserID = buf.ReadInt();
        dwTargetUserID = buf.ReadInt();

        dwSendVIP = buf.ReadInt();
        dwTargetVIP = buf.ReadInt();

        szContent = buf.ReadString(wChatLength);
    }
}

/// <summary>
/// 用户发送的聊天消息
/// </summary>
public class CMD_GR_UserChat_Client
{
    public int wChatLength;						//信息长度
    public int crFontColor;						//信息颜色
    public int dwSendUserID;					//发送用户
    public int dwTargetUserID;					//目标用户
    public int dwSendVIP;                       //发送玩家vip
    public int dwTargetVIP;                     //目标玩家vip
    public string szSendNickName;               //发送玩家昵称
    public string szTargetNickName;             //目标玩家昵称
    public string szContent;					//聊天信息

    /// <summary>
    /// The read prefix matches CMD_GR_UserChat up to dwTargetVIP. This form then has two 32-wide
    /// nicknames before the content, so the two classes cannot parse each other's messages.
    /// </summary>
    public CMD_GR_UserChat_Client(ByteBuffer buf)
    {
        wChatLength = buf.ReadShort();
        buf.ReadShort();
        crFontColor = buf.ReadInt();
        dwSendUserID = buf.ReadInt();
        dwTargetUserID = buf.ReadInt();

        dwSendVIP = buf.ReadInt();
        dwTargetVIP = buf.ReadInt();

        szSendNickName = buf.ReadString(32);
        szTargetNickName = buf.ReadString(32);

        szContent = buf.ReadString(wChatLength);
    }
}
#region -------------------------房间命令헞헞헞헞헞헞헞헞
/// <summary>
/// Fields are set by the caller before Init. Unlike the parsing classes, Init here serializes the
/// fields and sends them rather than reading anything.
/// </summary>
public class CMD_GR_CreateRoom
{
    public byte cbRoomKind;  /*玩法*/
    public int dwRoomCard; /*房卡*/
    public int dwRoomTimes;  /*局数*/
    public int dwRoomBase;   /*底分*/
    public byte cbRoomType;   /*类型*/
    public bool bAgreeSit;/*同意后是否入座*/

    public void Init(short mainId, short subId)
    {
        // Each sender sets wDataSize to its body length plus 8, and only that many bytes go to
        // SendMessage. Here the body is 1+3+4+4+4+1+3+1+3 = 24 bytes, giving 32, so adding a body
        // field means raising this size too.
        int wDataSize = 32;
        ByteBuffer buf = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buf, (short)wDataSize, mainId, subId);

        // Each one-byte field is followed by three zero bytes, so it fills a four-byte slot and
        // the ints stay on four-byte boundaries.
        buf.WriteByte(cbRoomKind);
        buf.WriteByte(0);
        buf.WriteByte(0);
        buf.WriteByte(0);
        buf.WriteInt(dwRoomCard);
        buf.WriteInt(dwRoomTimes);
        buf.WriteInt(dwRoomBase);
        buf.WriteByte(cbRoomType);
        buf.WriteByte(0);
        buf.WriteByte(0);
        buf.WriteByte(0);
        // The bool goes out as a single byte, 1 or 0.
        buf.WriteByte(bAgreeSit ? (byte)1 : (byte)0);
        buf.WriteByte(0);
        buf.WriteByte(0);
        buf.WriteByte(0);

        byte[] data = buf.ToBytes();
        Global.Instance.NetworkManager.SendMessage(data, 0, wDataSize, 10000);
    }
}
public class CMD_GR_CreateResult
{
    public int dwResult;
    public string szErrorDescribe;
    public int dwRoomCode;

    /// <summary>
    /// The error text is a fixed 128-wide field between the two ints. It is not trimmed, so padding
    /// stays in the string.
    /// </summary>
    public CMD_GR_CreateResult( ByteBuffer buf)
    {
        dwResult = buf.ReadInt();
        szErrorDescribe = buf.ReadString(128);
        dwRoomCode = buf.ReadInt();
    }
}
public class CMD_GR_RoomInfo
{
    public int dwRoomCode; /*房间ID*/
    public int dwTableID; /*桌子ID*/
    public int dwBaseScore; /*底分*/
    public int dwRoomTimes;  /*局数*/
    public int dwRoomOwner; /*房主*/
    public int dwRoomCard;  /*房卡*/
    public int dwRoomBaseScore; /*底分*/
    public int dwRoomId;    /*房间*/
    public int dwRoomRound;  /*圈数*/
    public int dwRoomLeaveTime; /*离开时间*/
    public byte cbRoomKind;  /*类型*/
    public byte cbRoomType;   /*配置*/
    public bool bNeedAgree;   /*需要同意*/
    public string cbOwnerName;   /*房主名称 */

    /// <summary>
    /// Ten ints come first, then two bytes and a bool read with no padding between them and the
    /// 32-wide owner name.
    /// </summary>
    public CMD_GR_RoomInfo(ByteBuffer buf)
    {
        dwRoomCode = buf.ReadInt();
        dwTableID = buf.ReadInt();
        dwBaseScore = buf.ReadInt();
        dwRoomTimes = buf.ReadInt();
        dwRoomOwner = buf.ReadInt();
        dwRoomCard = buf.ReadInt();
        dwRoomBaseScore = buf.ReadInt();
        dwRoomId = buf.ReadInt();
        dwRoomRound = buf.ReadInt();
        dwRoomLeaveTime = buf.ReadInt();
        cbRoomKind = buf.ReadByte();
        cbRoomType = buf.ReadByte();
        bNeedAgree = buf.ReadBool();
        cbOwnerName = buf.ReadString(32);
    }
}
public class CMD_GR_AgreeOP
{
    public int dwTargetUserID;
    public int dwTableID;
    public int dwChairID;
    public bool bAgree;

    public void Init(short mainId, short subId)
    {
        // The body is three ints plus a bool padded to four bytes, 16 in all, and 16 + 8 = 24.
        int wDataSize = 24;
        ByteBuffer buf = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buf, (short)wDataSize, mainId, subId);

        buf.WriteInt(dwTargetUserID);
        buf.WriteInt(dwTableID);
        buf.WriteInt(dwChairID);
        buf.WriteByte(bAgree ? (byte)1 : (byte)0);
        buf.WriteByte(0);
        buf.WriteByte(0);
        buf.WriteByte(0);
        byte[] data = buf.ToBytes();
        Global.Instance.NetworkManager.SendMessage(data, 0, wDataSize, 10000);
    }
}
public class CMD_GR_AgreeRequest
{
    public int dwTargetUserID;
    public int dwTableID;
    public int dwChairID;
    public byte cbGender;
    public string szHeadUrl;
    public string szNickName;

    /// <summary>
    /// The URL is trimmed of '\0' padding but the nickname is not. The three byte reads after the
    /// nickname consume the record's trailing padding and discard it.
    /// </summary>
    public CMD_GR_AgreeRequest(ByteBuffer buf)
    {
        dwTargetUserID = buf.ReadInt();
        dwTableID = buf.ReadInt();
        dwChairID = buf.ReadInt();
        cbGender = buf.ReadByte();
        szHeadUrl = buf.ReadString(200);
        szHeadUrl = szHeadUrl.TrimEnd(new char[] { '\0' });
        szNickName = buf.ReadString(32);
        buf.ReadByte();
        buf.ReadByte();
        buf.ReadByte();
    }
}
public class CMD_GR_DissMissGame
{
    public int dwTableID;

    public void Init(short mainId, short subId)
    {
        // The body is a single int, so the size is 4 + 8 = 12.
        int wDataSize = 12;
        ByteBuffer buf = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buf, (short)wDataSize, mainId, subId);

        buf.WriteInt(dwTableID);
        byte[] data = buf.ToBytes();
        Global.Instance.NetworkManager.SendMessage(data, 0, wDataSize, 10000);
    }
}
/// <summary>
/// As a struct, this is copied on each assignment or pass by value. Its constructor must assign
/// both fields before returning.
/// </summary>
struct CMD_GR_DissMissResult
{
    public int dwResult;
    public string szErrorDescribe;
    public CMD_GR_DissMissResult(ByteBuffer buf)
    {
        dwResult = buf.ReadInt();
        szErrorDescribe = buf.ReadString(128);
    }
}
public class CMD_GR_KickUser
{
    public int dwTargetID;
    public int dwTableID;

    public void Init(short mainId, short subId)
    {
        // The size is declared as a short here and passed to WriteHead without a cast. The body is
        // two ints, giving 8 + 8 = 16.
        short wDataSize = 16;
        ByteBuffer buf = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buf, wDataSize, mainId, subId);

        buf.WriteInt(dwTargetID);
        buf.WriteInt(dwTableID);
        byte[] data = buf.ToBytes();
        Global.Instance.NetworkManager.SendMessage(data, 0, wDataSize, 10000);
    }
}
public class CMD_GR_KickUserResult
{
    public int dwResult;
    public string szErrorDescribe;

    /// <summary>
    /// Same layout as CMD_GR_DissMissResult: a result int followed by a 128-wide error text.
    /// </summary>
    public CMD_GR_KickUserResult(ByteBuffer buf)
    {
        dwResult = buf.ReadInt();
        szErrorDescribe = buf.ReadString(128);
    }
}

#endregion
