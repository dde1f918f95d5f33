/*
 * Holds the lobby protocol command numbers, the server text-file paths and the message classes
 * exchanged with the lobby server. For outgoing requests, a caller fills the public fields and
 * calls Init with a main and sub command ID. Init builds a ByteBuffer, writes the header through
 * RoomResolveData.Instance.WriteHead with the declared total size, appends the fields in wire
 * order, and hands the bytes to Global.Instance.NetworkManager.SendMessage. For incoming replies,
 * the constructor takes a ByteBuffer and reads the fields in that order. SetAddress rewrites the
 * static path fields for a given sub-site.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DRAVOLIN;
using System.Runtime.InteropServices.ComTypes;

/// <summary>
/// Main command IDs (MDM_) pick a group; sub command IDs (SUB_) name a message within it. Values
/// repeat across groups, so a sub ID alone is ambiguous.
/// </summary>
public class LobbyCmd
{
    //大厅命令
    public const int MDM_GP_LOGON = 1;
    /// <summary>
    /// Same value as SUB_GP_EXCHANGE_GOODS below; main and sub IDs are separate number spaces.
    /// </summary>
    public const int MDM_GP_FRIEND = 14;

    //登录命令
    public const int SUB_GP_GAMEROOM = 6;
    public const int SUB_GP_LOGON_PHONE = 9;
    public const int SUB_GP_REGISTER_PHONE = 10;
    /// <summary>
    /// The reply shape for this query is the CMD_GP_MulitRoom class further down.
    /// </summary>
    public const int SUB_GP_MULITROOM = 12; //查询多游戏房间
    public const int SUB_GP_BUY_SCORE = 13; //购买金币
    public const int SUB_GP_EXCHANGE_GOODS = 14; //兑换商品

    public const int SUB_GP_EXCHANGE_RECORD = 15; //查询兑换记录

    //增加新协议 
    public const int SUB_GP_VIP_GET_SCORE = 16; //领取金币
    public const int SUB_GP_VIP_GET_PACKAGE = 17; //领取礼包
    public const int SUB_GP_GET_GAMEPROPS = 18;//道具库查询
    public const int SUB_GP_BUY_GAMEPROPS = 19;//购买道具
    public const int SUB_GP_REGISTER_ACCOUNTS_WX = 22; //微信注册

    //登录结果
    public const int SUB_GP_LOGON_SUCCESS = 100;
    public const int SUB_GP_LOGON_ERROR = 101; //错误
    public const int SUB_GP_LOGON_FINISH = 102; //其他信息已经登录完毕，游戏列表等都已经发送完毕了
    public const int SUB_GP_LOGON_ADDITION_SCORE = 103; //每天补助

    public const int SUB_GP_LOGON_PHONE_CONTROL = 104;//手机专享
    public const int SUB_GP_LOGON_PHONE_VERSION = 105;//手机版本信息

    public const int SUB_GP_UPDATE_USERINFO = 501; //由GateScrene发送
    public const int SUB_GP_UPDATE_LOGONPASS = 502; //登录密码修改 由GateScrene发送
    public const int SUB_GP_UPDATE_BANKPASS = 503; //银行密码修改
    public const int SUB_GP_USER_BANKOP = 504; //银行密码取钱携带钱
    public const int SUB_GP_UPDATE_USERNAME = 505;

    //签到
    public const int SUB_GP_SIGN_INFO = 506;
    public const int SUB_GP_SIGN_OP = 507;

    //救济协议
    public const int SUB_GP_FREESCORE_INFO = 508;
    public const int SUB_GP_FREESCORE_OP = 509;

    //任务协议
    public const int SUB_GP_DAILYTASK_INFO = 510;
    public const int SUB_GP_DAILYTASK_INFO_FINISH = 511;
    public const int SUB_GP_DAILYTASK_OP = 512;

    //登录推广
    public const int SUB_GR_RECOMMOND_PRIZE = 520;
    public const int SUB_GR_RECOMMOND_ERROR = 521;

    //用户设置信息
    public const int DBR_GP_RETURN_USERMSG_INFO = 513;
    public const int DBR_GP_RETURN_USERMSG_INFO_FINISH = 514;
    public const int SUB_GP_USERMSG_UPDATE = 515;
    public const int SUB_GR_EXCHANGE_RECORDS = 516;
    public const int SUB_GR_EXCHANGE_RECORDS_FINISH = 517;

    // 幸运大转盘
    public const int SUB_GR_GET_LUCKY_PRIZE = 518; // 请求兑换
    public const int SUB_GR_USERHORN_COUNT = 519; // 请求喇叭数量


    /// <summary>
    /// Starts a 6xx range that the friend-room queries below continue.
    /// </summary>
    public const int SUB_GR_ADDITION_INFO = 600;
    //  /// 任务协议
    public const int SUB_GP_DAILYTASK_INFO_KIND = 601;

    public const int SUB_GP_SEARCH_ROOMCODE = 602;

    //好友房查询
    public const int SUB_GP_USER_FRIENDROOM_RECORD = 603;
    /// <summary>
    /// The _FINISH values follow their request value by one, marking the end of a multi-part reply.
    /// </summary>
    public const int SBU_GP_USER_FRIENDROOM_PLAY_RECORD_FINISH = 604;
    public const int SUB_GP_USER_FIRENDROOM_WIN_RECORD = 605;
    public const int SUB_GP_USER_FIRENDROOM_WIN_RECORD_FINISH = 606;
    public const int SUB_GP_USER_FRIENDROOM_CREATE_RECORD = 607;
    public const int SUB_GP_USER_FRIENDROOM_CREATE_RECORD_FINISH = 608;
    public const int SUB_GP_USER_FRIENDROOM_JOIN_RECORD = 609;
    public const int SUB_GP_USER_FRIENDROOM_JOIN_RECORD_FINISH = 610;
    public const int SUB_GP_USER_SHARE_RESULT = 611;
    //    /// 系统命令
    public const int MDM_GP_SYSTEM = 3;

    /// <summary>
    /// Belongs to MDM_GP_SYSTEM (3); it collides with SUB_GP_LOGON_SUCCESS, which belongs to
    /// MDM_GP_LOGON.
    /// </summary>
    public const int SUB_GP_VERSION = 100; //版本更新
    public const int SUB_GP_REGET_USERMONEY = 11; //重新获取银行余额

    //列表命令
    public const int MDM_GP_SERVER_LIST = 2;

    /// <summary>
    /// These sub IDs belong to MDM_GP_SERVER_LIST and run from 100 to 107.
    /// </summary>
    public const int SUB_GP_LIST_TYPE = 100; //类型列表
    public const int SUB_GP_LIST_KIND = 101; //种类列表
    public const int SUB_GP_LIST_STATION = 102; //站点列表
    public const int SUB_GP_LIST_SERVER = 103; //房间列表
    public const int SUB_GP_LIST_FINISH = 104; //发送完成
    public const int SUB_GP_LIST_CONFIG = 105; //列表配置
    public const int SUB_GP_LIST_PROCESS = 106; //房间进程
    public const int SUB_GP_LIST_COUNT = 107; //在线信息

    //数据类型
    public const int DTP_NULL = 0; //无效数据

    public const int DTP_USER_ID = 1; //用户 I D
    public const int DTP_GAME_ID = 2; //游戏 I D
    public const int DTP_USER_ACCOUNTS = 3; //用户帐号
    public const int DTP_USER_PASS = 4; //登陆密码
    public const int DTP_USER_GENDER = 5; //用户性别
    public const int DTP_USER_FACE = 6; //用户头像
    public const int DTP_USER_RIGHT = 7; //用户权限
    public const int DTP_MASTER_RIGHT = 8; //管理权限
    public const int DTP_UNDER_WRITE = 9; //个性签名
    public const int DTP_LOVE_LINESS = 10; //用户魅力
    public const int DTP_USER_NICKNAME = 11; //用户昵称
    public const int DTP_USER_FAG_ACCOUNT = 12; //用户帐号
    public const int DTP_USER_GROUP_ID = 300; //分组 I D
    public const int DTP_USER_GROUP_NAME = 301; //分组名字
    public const int DTP_USER_NOTE = 302; //备注信息
    public const int DTP_USER_DESCRIBE = 303; //描述信息
    public const int DTP_USER_COMPANION = 304; //用户关系

    /// <summary>
    /// A plain step value of 1000, used for adding or subtracting gold amounts.
    /// </summary>
    public const int GOLD_ADD_SUBTRACT_NUMBER = 1000;

    // 服务器路径
    public const string ServerPath_Front = "https://www.gamehost.example/MoblieText/";
    /// <summary>
    /// The genre values are single bits (1, 2, 4, 8), so they can be combined with |, e.g. score
    /// plus gold gives 3.
    /// </summary>
    public const int GAME_GENRE_SCORE = 0x0001; //点值积分场
    public const int GAME_GENRE_GOLD = 0x0002; //金币类型
    public const int GAME_GENRE_MATCH = 0x0004; //比赛类型
    public const int GAME_GENRE_EDUCATE = 0x0008; //训练类型
    public const string ServerPaht_Match = "https://www.gamehost.example/MoblieText/rule_match.txt";
    public const string ServerPath_ContainIsHide = "https://www.gamehost.example/MoblieText/dda/ContainIsHide_Version.txt";
    /// <summary>
    /// A compile-time constant, unlike the static string paths below that SetAddress can overwrite.
    /// </summary>
    public const int ContainIsHideCheckVersion = 0;
    // 游戏具体规则
    public static string ServerPath_Rule_OX = "https://www.gamehost.example/MoblieText/rule_ox.txt";
    public static string ServerPath_Rule_BJ = "https://www.gamehost.example/MoblieText/rule_bj.txt";
    public static string ServerPath_Rule_Thirteen = "https://www.gamehost.example/MoblieText/rule_thirteen.txt";
    public static string ServerPath_Rule_SK = "https://www.gamehost.example/MoblieText/rule_sk.txt";
    public static string ServerPath_Rule_GD = "https://www.gamehost.example/MoblieText/rule_gd.txt";
    public static string ServerPath_Rule_BH = "https://www.gamehost.example/MoblieText/rule_bh.txt";
    public static string ServerPath_Rule_DC = "https://www.gamehost.example/MoblieText/rule_dc.txt";
    public static string ServerPath_Rule_GDY = "https://www.gamehost.example/MoblieText/rule_gdy.txt";//规则
    public static string ServerPath_Rule_DDA = "https://www.gamehost.example/MoblieText/rule_dda.txt";
    public static string ServerPath_Rule_ContactUs = "https://www.gamehost.example/MoblieText/dda/rule_contact.txt";

    // 活动公告
    public static string ServerPath_Active_Notice = "https://www.gamehost.example/MoblieText/dda/active_notice.txt";
    public static string ServerPath_Active_Pay = "https://www.gamehost.example/MoblieText/dda/active_pay.txt";
    public static string ServerPath_Active_Match = "https://www.gamehost.example/MoblieText/dda/active_match.txt";

    public static string ServerPath_GameList = "https://www.gamehost.example/MoblieText/dda/gamelist.txt";
    public static string ServerPath_NameList = "https://www.gamehost.example/MoblieText/dda/namelist.txt";
    public static string ServerPath_VipList = "https://www.gamehost.example/MoblieText/dda/VIP.txt";
    public static string ServerPath_ChatList = "https://www.gamehost.example/MoblieText/dda/Chat.txt";
    public static string ServerPath_LoadingTipList = "https://www.gamehost.example/MoblieText/dda/LoadingTip.txt";
    public static string ServerPath_FirstNameList = "https://www.gamehost.example/MoblieText/dda/firstName_list.txt";
    public static string ServerPath_SecondNameList = "https://www.gamehost.example/MoblieText/dda/secondName_list.txt";
    public static string ServerPath_GDY = "https://www.gamehost.example/MoblieText/gd/GdySet.txt";

    // 服务器游戏网址
    public static string Server_Game_Url = "https://dda.gamehost.example";

    /// <summary>
    /// Mutable statics, unlike the const values above.
    /// </summary>
    public static int Game_Version = 238;
    public static int Game_UnionID = 6061000;

    /// <summary>
    /// Builds the base as ServerPath_Front + address + "/", so "abc" yields ServerPath_Front +
    /// "abc/". Each list path then becomes base + file name + "?v=" with an empty query value for
    /// the caller to append to. The game URL becomes the address as a subdomain of the game host.
    /// Rule paths and the const paths stay unchanged.
    /// </summary>
    public static void SetAddress(string address)
    {
        var s = ServerPath_Front + address + "/";
        ServerPath_Active_Notice = s + "active_notice.txt?v=";
        ServerPath_Active_Pay = s + "active_pay.txt?v=";
        ServerPath_Active_Match = s + "active_match.txt?v=";
        ServerPath_GameList = s + "gamelist.txt?v=";
        ServerPath_NameList = s + "namelist.txt?v=";
        ServerPath_VipList = s + "VIP.txt?v=";
        ServerPath_ChatList = s + "Chat.txt?v=";
        ServerPath_LoadingTipList = s + "LoadingTip.txt?v=";
        ServerPath_FirstNameList = s + "firstName_list.txt?v=";
        ServerPath_SecondNameList = s + "secondName_list.txt?v=";
        ServerPath_GDY = s + "GdySet.txt?v=";
        Server_Game_Url = "https://" + address + ".gamehost.example";
    }
}

/// <summary>
/// The field widths add up to 8 bytes (2 + 1 + 1 + 2 + 2), the same 8 that every Init below adds to
/// its payload size.
/// </summary>
public class CMD_Head_cls
{
    /// <summary>
    /// Int16 caps the declared packet size at 32767.
    /// </summary>
    private Int16 wDataSize; // 数 据 包 大 小
    private byte cbCheckCode; // 检 验 字 段
    private byte cbMessageVer; // 消 息 版 本
    private short wMainCmdID; // 主 命 令 码
    private short wSubCmdID; // 子 命 令 码

    public Int16 WDataSize
        {
            get { return wDataSize; }
            set { wDataSize = value; }
        }

    public byte CbCheckCode
        {
            get { return cbCheckCode; }
            set { cbCheckCode = value; }
        }

    public byte CbMessageVer
        {
            get { return cbMessageVer; }
            set { cbMessageVer = value; }
        }

    public short WMainCmdID
        {
            get { return wMainCmdID; }
            set { wMainCmdID = value; }
        }

    public short WSubCmdID
        {
            get { return wSubCmdID; }
            set { wSubCmdID = value; }
        }
}

/// <summary>
/// A pair of 16-bit values: a data length and a type code.
/// </summary>
public class tagDataDescribe
{
    private Int16 wDataSize; //数据大小

    private Int16 wDataDescribe; //类型

    public Int16 WDataSize
        {
            get { return wDataSize; }
            set { wDataSize = value; }
        }

    public Int16 WDataDescribe
        {
            get { return wDataDescribe; }
            set { wDataDescribe = value; }
        }
}

/// <summary>
/// Same size and type pair as tagDataDescribe, plus the raw bytes in buff.
/// </summary>
public class AddPackData
{
    private Int16 wDataSize;

    private Int16 wDataDescribe;

    public byte[] buff;

    public Int16 WDataSize
        {
            get { return wDataSize; }
            set { wDataSize = value; }
        }

    public Int16 WDataDescribe
        {
            get { return wDataDescribe; }
            set { wDataDescribe = value; }
        }
}

#region 大厅协议

/// <summary>
///客户端登录错误错误
/// </summary>
public class CMD_GP_LogonError
{
    public int lErrorCode;
    //错误代码 
    public string szErrorDescribe; //错误消息 

    public string szAccounts;
    // 用户账号

    public CMD_GP_LogonError(ByteBuffer buf)
    {
        lErrorCode = buf.ReadInt();
        szAccounts = buf.ReadString(32);
        szErrorDescribe = buf.ReadString(128);
    }
}

/// <summary>
///账号登录协议
/// </summary>
public class CMD_GP_LogonInfoByAccounts
{
    public Int32 dwPlazaVersion; // 客户端版本
    public string szAccounts; // 账号
    public string szPassWord; // 密码
    public string szMac;
    public string szHD;

    public CMD_GP_LogonInfoByAccounts()
    {
    }

    // 发送
    public void Init(Int16 mainId, Int16 subId)
    {
        // The declared total length of 588 is fixed; it goes both into the header and into
        // SendMessage as the byte count, so it has to match what the server expects for this
        // message.
        Int16 messageDataSize = 588;

        // 封包
        var buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, messageDataSize, mainId, subId);

        buffer.WriteInt(dwPlazaVersion); // 版本
        buffer.WriteString( szAccounts); // 账号
        buffer.WriteString(szPassWord); // 密码
        buffer.WriteString(szMac);
        buffer.WriteString(szHD) ;//硬盘
        // A single zero byte follows the hardware string.
        buffer.WriteByte(0);

        var buf = buffer.ToBytes();
        // 发送
        Global.Instance.NetworkManager.SendMessage(buf, 0, messageDataSize, 10000);
    }

}

// 检索房间
public class CMD_GP_SearchRoomCode
{
    public Int32 dwRoomCode;
    //房间密码

    public CMD_GP_SearchRoomCode()
    {
    }

    // 发送
    public void Init(Int16 mainId, Int16 subId)
    {
        // 4-byte room code plus the 8-byte header gives 12.
        Int16 messageDataSize = sizeof(Int32) + 8;

        // 封包
        var buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, messageDataSize, mainId, subId);
        // Only this one int follows the header.
        buffer.WriteInt(dwRoomCode);
        byte[] buf = buffer.ToBytes();
        // 发送
        Global.Instance.NetworkManager.SendMessage(buf, 0, messageDataSize, 10000);
    }
}

// 检索返回
public class CMD_GR_RoomCodeInfo
{
    public Int32 dwKindID; //游戏类型ID
    public Int32 dwServerID; //房间ID
    public Int32 dwRoomPort; //房间端口
    public string szLogonUri; //房间IP地址

    public CMD_GR_RoomCodeInfo(ByteBuffer buf)
    {
        dwKindID = buf.ReadInt();
        dwServerID = buf.ReadInt();
        dwRoomPort = buf.ReadInt();
        szLogonUri = buf.ReadString(128);
    }
}

// 请求玩家战绩
public class CMD_GP_FriendRoom_Record
{
    public Int32 dwUserID;
    //玩家ID

    public CMD_GP_FriendRoom_Record()
    {
    }

    // 发送
    public void Init(Int16 mainId, Int16 subId)
    {
        // 4-byte user ID plus 8-byte header gives 12.
        Int16 messageDataSize = sizeof(Int32) + 8;

        // 封包
        var buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, messageDataSize, mainId, subId);
        buffer.WriteInt(dwUserID);
        byte[] buf = buffer.ToBytes();
        // 发送
        Global.Instance.NetworkManager.SendMessage(buf, 0, messageDataSize, 10000);
    }
}

// 请求玩家大赢家
public class CMD_GP_FriendRoom_Win_Record
{
    public Int32 dwUserID;
    //玩家ID
    public Int32 dwRoomIndex;
    //战绩分页

    public CMD_GP_FriendRoom_Win_Record()
    {
    }

    // 发送
    public void Init(Int16 mainId, Int16 subId)
    {
        // Two ints plus the header gives 4 * 2 + 8 = 16; user ID is written before page index.
        Int16 messageDataSize = sizeof(Int32)*2 + 8;

        // 封包
        var buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, messageDataSize, mainId, subId);
        buffer.WriteInt(dwUserID);
        buffer.WriteInt(dwRoomIndex);
        byte[] buf = buffer.ToBytes();
        // 发送
        Global.Instance.NetworkManager.SendMessage(buf, 0, messageDataSize, 10000);
    }
}

// 请求玩家创建的房间数据
public class CMD_GP_FriendRoom_Create_Record
{
    public Int32 dwUserID;
    //玩家ID

    public CMD_GP_FriendRoom_Create_Record()
    {
    }

    // 发送
    public void Init(Int16 mainId, Int16 subId)
    {
        // Same 12-byte layout as the other single-user-ID requests.
        Int16 messageDataSize = sizeof(Int32) + 8;

        // 封包
        var buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, messageDataSize, mainId, subId);
        buffer.WriteInt(dwUserID);
        byte[] buf = buffer.ToBytes();
        // 发送
        Global.Instance.NetworkManager.SendMessage(buf, 0, messageDataSize, 10000);
    }
}

// 请求玩家加入的房间数据
public class CMD_GP_FriendRoom_Join_Record
{
    public Int32 dwUserID;
    //玩家ID

    public CMD_GP_FriendRoom_Join_Record()
    {
    }

    // 发送
    public void Init(Int16 mainId, Int16 subId)
    {
        // Same 12-byte layout as CMD_GP_FriendRoom_Create_Record; only the sub ID passed to Init
        // tells them apart.
        Int16 messageDataSize = sizeof(Int32) + 8;

        // 封包
        var buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, messageDataSize, mainId, subId);
        buffer.WriteInt(dwUserID);
        byte[] buf = buffer.ToBytes();
        // 发送
        Global.Instance.NetworkManager.SendMessage(buf, 0, messageDataSize, 10000);
    }
}

/// <summary>
///请求房间列表协议信息
/// </summary>
public class CMD_GP_GameRoom
{
    /// <summary>
    /// Has no Init, so this class only carries the kind ID and does not send anything itself.
    /// </summary>
    private Int32 kindID; // 游戏类型

    public CMD_GP_GameRoom()
    {
    }

    public Int32 KindID
        {
            get { return kindID; }
            set { kindID = value; }
        }
}

/// <summary>
///  账号注册协议
/// </summary>
public class CMD_GP_RegisterAccounts
{
    public UInt16 wFaceID; // 头像

    public byte cbGender; // 性别
    public Int32 dwPlazaVersion; // 客户端版本 
    public string szSpreader; // 推广员账号

    public string szAccounts; // 账号

    public string szPassWord; // 密码

    public string szNickName; // 昵称

    public string szMachineID; //机器码
    public Int32 dwUiondID;

    public CMD_GP_RegisterAccounts()
    {
    }

    // 发送
    public void Init(Int16 mainId, Int16 subId)
    {
 
        // Fixed total of 202, header included.
        Int16 wDataSize = 202;

        // 封包
        var buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, wDataSize, mainId, subId);
        buffer.WriteUShort(wFaceID);
        buffer.WriteByte(cbGender);
        // After the 2-byte face ID and 1-byte gender, this zero byte puts the version at payload
        // offset 4.
        buffer.WriteByte(0);
        buffer.WriteInt(dwPlazaVersion);
        buffer.WriteString(szSpreader);
        buffer.WriteString(szAccounts);
        buffer.WriteString(szPassWord);
        buffer.WriteString(szNickName);
        buffer.WriteString(szMachineID);
        // Three zero bytes pad before the union ID int.
        buffer.WriteBytes(new byte[3]);
        buffer.WriteInt(dwUiondID);

        byte[] buf = buffer.ToBytes();
        // 发送
        Global.Instance.NetworkManager.SendMessage(buf, 0, wDataSize, 10000);
    }
}

/// <summary>
///  微信账号注册协议
/// </summary>
public class CMD_GP_RegisterAccounts_WX
{
    public UInt16 wFaceID; // 头像

    public byte cbGender; // 性别
    public Int32 dwPlazaVersion; // 客户端版本 
    public string szSpreader; // 推广员账号

    public string szAccounts; // 账号

    public string szPassWord; // 密码

    public string szNickName; // 昵称

    public string szMachineID; //机器码
    public Int32 dwUiondID;

    public string szWXUnionID;
    public Int32 dwFromCategory; //注册来源
    public Int32 dwFromType; //小游戏是属于那个运营商提供的类型
    public string szWXHeadURL; //微信头像

    public CMD_GP_RegisterAccounts_WX()
    {
    }

    // 发送
    public void Init(Int16 mainId, Int16 subId)
    {
        // Fixed total of 444, header included; the WeChat fields follow the same layout as
        // CMD_GP_RegisterAccounts.
        Int16 wDataSize = 444; 

        // 封包
        var buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, wDataSize, mainId, subId);
        buffer.WriteUShort(wFaceID);
        buffer.WriteByte(cbGender);
        buffer.WriteByte(0);
        buffer.WriteInt(dwPlazaVersion);
        buffer.WriteString(szSpreader);
        buffer.WriteString(szAccounts);
        buffer.WriteString(szPassWord);
        buffer.WriteString(szNickName);
        buffer.WriteString(szMachineID);
        buffer.WriteBytes(new byte[3]);
        buffer.WriteInt(dwUiondID);
        buffer.WriteString(szWXUnionID);
        // Two zero bytes pad before the two category ints.
        buffer.WriteBytes(new byte[2]);
        buffer.WriteInt(dwFromCategory);
        buffer.WriteInt(dwFromType);
        buffer.WriteString(szWXHeadURL);
        // The nickname and UnionID are written to the debug log before sending.
        DRAVOLIN.Debug.Log("发送注册昵称:" + szNickName);
        DRAVOLIN.Debug.Log("发送注册UnionID:" + szWXUnionID);
        byte[] buf = buffer.ToBytes();
        // 发送
        Global.Instance.NetworkManager.SendMessage(buf, 0, wDataSize, 10000);
    }
}

/// <summary>
///  修改资料协议
/// </summary>
public class CMD_GP_UpdateUserInfo
{
    public Int32 dwUserID; // 用户Id
    public byte cbGender; // 性别
    public string szPassWord; // 密码
    public string szUserNickName; // 昵称

    public CMD_GP_UpdateUserInfo()
    {
    }

    public void Init(Int16 mainId, Int16 subId)
    {
        // Fixed total of 80, header included.
        Int16 messageDataSize = 80;

        // 封包
        var buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, messageDataSize, mainId, subId);

        buffer.WriteInt(dwUserID); // 用户Id
        buffer.WriteByte(cbGender); // 性别
        buffer.WriteString(szPassWord); // 密码
        buffer.WriteString(szUserNickName); // 昵称
        // The trailing two bytes are padding, as the existing comment says.
        buffer.WriteBytes(new byte[2]); // 对齐

        var buf = buffer.ToBytes();
        // 发送
        Global.Instance.NetworkManager.SendMessage(buf, 0, messageDataSize, 10000);
    }
}

/// <summary>
///登录密码修改协议
/// </summary>
public class CMD_GP_UpdateLogonPass
{
    public Int32 dwUserID; // 用户Id
    public string szOldPassWord; // 旧密码
    public string szNewPassWord; // 新密码

    public CMD_GP_UpdateLogonPass()
    {
    }

    public void Init(Int16 mainId, Int16 subId)
    {
        // 4 + 33 + 33 + 2 + 8 = 80: the ID, two 33-byte password slots, the trailing 2 pad bytes
        // and the header.
        Int16 messageDataSize = sizeof(Int32) // 用户Id
                                +sizeof(byte)*33 // 旧密码
                                +sizeof(byte)*33+ sizeof(byte)*2 + 8; // 新密码
        // 封包
        var buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, messageDataSize, mainId, subId);

        buffer.WriteInt(dwUserID); // 用户Id
        buffer.WriteString(szOldPassWord); // 旧密码
        buffer.WriteString(szNewPassWord); // 新密码
        buffer.WriteBytes(new byte[2]);
        var buf = buffer.ToBytes();
        // 发送
        Global.Instance.NetworkManager.SendMessage(buf, 0, messageDataSize, 10000);
    }
}

/// <summary>
///银行密码修改协议
/// </summary>
public class CMD_GP_UpdateBankPass
{
    public Int32 dwUserID; // 用户Id
    public string szOldPassWord; // 旧密码
    public string szNewPassWord; // 新密码

    public CMD_GP_UpdateBankPass()
    {
    }

    public void Init(Int16 mainId, Int16 subId)
    {
        // The same 80-byte layout as CMD_GP_UpdateLogonPass; only the sub ID differs.
        Int16 messageDataSize = sizeof(Int32) // 用户Id
                                + sizeof(byte) * 33 // 旧密码
                                + sizeof(byte) * 33 +sizeof(byte)*2 + 8; // 新密码

        // 封包
        var buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, messageDataSize, mainId, subId);

        buffer.WriteInt(dwUserID); // 用户Id
        buffer.WriteString(szOldPassWord); // 旧密码
        buffer.WriteString(szNewPassWord); // 新密码
        buffer.WriteBytes(new byte[2]);
        var buf = buffer.ToBytes();
        Core.Loger.Show("C -> S 修改银行密码");
        // 发送
        Global.Instance.NetworkManager.SendMessage(buf, 0, messageDataSize, 10000);
    }
}

/// <summary>
/// 银行取钱
/// </summary>
public class CMD_GP_UserBankOp
{
    /// <summary>
    /// Both the amount and the operation type travel in one message; cbType picks the operation.
    /// </summary>
    public Int32 dwUserID;
    public string szBankPass;
    public Int32 dwScore;
    public byte cbType;

    public CMD_GP_UserBankOp()
    {
    }

    public void Init(Int16 mainId, Int16 subId)
    {
        // 4 + 33 + 3 + 4 + 1 + 3 + 8 = 56. The 3 pad bytes after the 33-byte password put the
        // score at offset 40; the 3 after the type byte end the payload at 48.
        Int16 messageDataSize = sizeof(Int32) // 用户Id
                                + sizeof(byte) * 33 + sizeof(byte) * 3
                                + sizeof(Int32)
                                + 1
                                + sizeof(byte) * 3 + 8;

        // 封包
        var buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, messageDataSize, mainId, subId);

        buffer.WriteInt(dwUserID); // 用户Id
        buffer.WriteString(szBankPass);
        // Matches the sizeof(byte) * 3 term in the size sum above.
        buffer.WriteBytes(new byte[3]);
        buffer.WriteInt(dwScore);
        buffer.WriteByte(cbType);
        // Matches the final sizeof(byte) * 3 term.
        buffer.WriteBytes(new byte[3]);
        var buf = buffer.ToBytes();
        Core.Loger.Show("C->S 银行取钱操作");
        // 发送
        Global.Instance.NetworkManager.SendMessage(buf, 0, messageDataSize, 10000);
    }
}

/// <summary>
///  修改用户名协议
/// </summary>
public class CMD_GP_UpdateUserName
{
    public Int32 dwUserID; // ID
    public string szUserPass;
    public string newPassword;
    public string szOldUserName; // 旧帐号
    public string szNewUserName; // 新帐号

    public CMD_GP_UpdateUserName()
    {
    }

    public void Init(Int16 mainId, Int16 subId)
    {
       
        // Fixed total of 144, header included.
        Int16 messageDataSize = 144;

        // 封包
        var buffer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buffer, messageDataSize, mainId, subId);

        buffer.WriteInt(dwUserID); 
        buffer.WriteString(szUserPass);
        buffer.WriteString(newPassword);
        buffer.WriteString(szOldUserName);
        buffer.WriteString(szNewUserName);
        // Two pad bytes end the payload, as in the other update messages.
        buffer.WriteBytes(new byte[2]);
        var buf = buffer.ToBytes();
        // 发送
        Global.Instance.NetworkManager.SendMessage(buf, 0, messageDataSize, 10000);
    }
}

/// <summary>
/// 修改资料或者设置协议结果反馈
/// </summary>
public class CMD_GP_OperateResult
{
    public Int32 lErrorCode; // 错误 
    public string szErrorDescribe; // 错误描述
    public Int32 dwScore;
    public Int32 dwBank;

    /// <summary>
    /// Reads the error code, a 128-length description, then score and bank values in that order.
    /// </summary>
    public CMD_GP_OperateResult(ByteBuffer buf)
    {
        lErrorCode = buf.ReadInt();
        szErrorDescribe = buf.ReadString(128);
        dwScore = buf.ReadInt();
        dwBank = buf.ReadInt();
    }
}

public class CMD_GP_MulitRoom
{
    public Int32 dwCount;
    /// <summary>
    /// The array is created with 20 slots when the object is built.
    /// </summary>
    public Int32[] dwKindID = new Int32[20];

    public CMD_GP_MulitRoom()
    {
    }
}

/// <summary>
///系统消息
/// </summary>
public class CMD_SysMsg
{
    /// <summary>
    /// A plain data holder; nothing here reads or writes a buffer.
    /// </summary>
    public string szContent; //  消息内容
    public Int32 dwMsgUserID; //  用户ID
    public Int32 dwUserVip; //  用户VIP等级
    public string szNickName; // 用户昵称
    public Int32 dwMsgType; // 消息类型
    public byte bBigSpeaker;

    public CMD_SysMsg()
    {
    }
}

/// <summary>
///所有游戏消息 
/// </summary>
public class CMD_All_GameMsg
{
    /// <summary>
    /// Carries two sets of user ID, VIP level and nickname, plus a loop count and flags.
    /// </summary>
    public string szContent; //  消息内容
    public Int32 dwMsgUserID; //  用户ID
    public Int32 dwUserVip; // 用户VIP等级
    public string szNickName; // 用户昵称
    public int wMessageLoopCount;

    public Int32 dwMsgUserID2; //  用户ID
    public Int32 dwUserVip2; // 用户VIP等级
    public string szNickName2; // 用户昵称
    public Int32 dwMsgType; // 消息类型
    public byte bBigSpeaker;
    public byte bVipOverTime; //vip是否过期

    public CMD_All_GameMsg()
    {
    }
}

#endregion
