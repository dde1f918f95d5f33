public enum ActiveType 
{
    Notice,             // 公告
    Pay,                // 充值
    Match,              // 比赛
}

public enum AnimationType
{
    Idle_0,
    Idle_1,
    Idle_2,
    Stand_0,
    Stand_1,
    Stand_2,
    Stand_3,
    PlayCard,
    PlayCard_2,
    Succeed,
    Succeed_2,
    Fail,
    Fail_2,
    BeHit,
    Think_0,
    Think_1,
    Bomb_Simal,
    BeHit2,
    NotSend
}
/// <summary>
/// Values are implicit, so Disabled is 0 and is the default. Unity stores enum fields as their
/// integer value, so inserting a member renumbers every later one in saved data.
/// </summary>
public enum AudioPickSubItemMode
{
    Disabled,
    Random,                     // 随机
    RandomNotSameTwice,         // 随机不重复
    Sequence,                   // 顺序
    SequenceWithRandomStart,    // 随机开始顺序
    AllSimultaneously,          // 同时播放
    TwoSimultaneously,          // 挑选两个随机播放,不重复
    StartLoopSequenceWithFirst, // 顺序循环，有一个启动标记
    RandomNotSameTwiceOddsEvens,// 两个不一样类型随机不重复
}

public enum AudioSubItemType
{
    Clip,       // clip
    Item        // item
}
public enum BackCardType
{
    Kint_Double,        // 王炸 BT_KingBoom
    Small_All,          // 小弹 BT_SmallBoom
    Three_Same,         // 三炸 BT_ThreeBoom
    Color_Same,         // 花同 BT_Color
    Line_Single,        // 顺子 BT_Line
    Two_Double,         // 连对 BT_DoubleLine
    King_Single,        // 将牌 BT_Color_Bomb
}

public enum BezierControlPointMode
{
    Free,
    Aligned,
    Mirrored
}

/// <summary>
/// Max is 2, equal to the number of real members before it.
/// </summary>
public enum BreakLineType
{
    DDZ,
    BuYu, // 金蛋捕鱼
    
    Max
}
public enum BtnType_GDY
{
    NoCard,       //没牌
    Prompt,       // 提示 
    OutCard,      // 出牌
}
public enum BubbleType
{
    System,
    Player,
    Me   
}
/// <summary>
/// Each purchase group starts at a multiple of 100, so dividing by 100 gives the group index:
/// Gold_50 = 102 gives 1, RoomCard_8 = 501 gives 5. Each *_Max member sits one past the last real
/// item of its group.
/// </summary>
public enum BuyType
{
    /// <summary>
    /// 钻石类型充值
    /// </summary>
    Rmb_6 = 0,
    Rmb_30,
    Rmb_68,
    Rmb_128,
    Rmb_328,
    Rmb_648,
    /// <summary>
    /// Rmb_Max is 6, so Rmb_Max - Rmb_6 counts the six diamond items.
    /// </summary>
    Rmb_Max,

    /// <summary>
    /// 金币类型购买
    /// </summary>
    Gold_5 = 100,
    Gold_20,
    Gold_50,
    Gold_100,
    Gold_200,
    Gold_400,
    /// <summary>
    /// Gold_Max is 106, and Gold_Max - Gold_5 = 6 members.
    /// </summary>
    Gold_Max,

    /// <summary>
    /// 兑换类型
    /// </summary>
    Exchange_10 = 200,
    Exchange_50,
    Exchange_Money_10,
    Exchange_Money_100,
    Exchange_Money_1000,
    /// <summary>
    /// Exchange_Max is 205, five members above Exchange_10.
    /// </summary>
    Exchange_Max,

    /// <summary>
    /// 道具购买
    /// </summary>
    Prop_5 = 300,
    Prop_10,
    Prop_30,
    /// <summary>
    /// Prop_Max is 303, three members.
    /// </summary>
    Prop_Max,

    /// <summary>
    /// 记牌器购买
    /// </summary>
    Prop_Card_3 = 400,
    Prop_Card_24,
    Prop_Card_148,
    /// <summary>
    /// Prop_Card_Max is 403, three members.
    /// </summary>
    Prop_Card_Max,

    /// <summary>
    /// 房卡
    /// </summary>
    RoomCard_2 = 500,
    RoomCard_8,
    RoomCard_24,
    RoomCard_64,
    RoomCard_164,
    RoomCard_324,
    /// <summary>
    /// RoomCardMax is 506, covering six room-card items. It is spelled without the underscore the
    /// other group ends use.
    /// </summary>
    RoomCardMax,
}

/// <summary>
/// Pack = 1 with two shorts gives 4 bytes: wMainCmdID at offset 0 and wSubCmdID at offset 2. Field
/// order is byte order, so reordering changes the message.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct CMD_Command
{
    ///主命令
    public short wMainCmdID;
    ///子命令
    public short wSubCmdID;
}
/// <summary>
/// Three ints, 12 bytes, in declaration order.
/// </summary>
public struct CMD_GF_MatchTimeInfo
{
    public int dwAllTimes;
    public int dwCurrentRounds;
    public int dwCurrentTimes;
}

/// <summary>
/// Pack = 4 caps alignment at four bytes. The ints after byte fields are still padded to a
/// four-byte boundary: 2 bytes after bVipGetScore and 3 bytes after bPhone.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct CMD_GP_AdditionScore
{
    /// <summary>
    /// 彩金
    /// </summary>
    public int dwLottery;
    /// <summary>
    /// 钻石数量
    /// </summary>
    public int dwIngot;
    /// <summary>
    /// Vip等级
    /// </summary>
    public int dwVip;
    /// <summary>
    /// 算牌器时间
    /// </summary>
    public int dwCalCardTime;
    /// <summary>
    /// 免费抽奖时间
    /// </summary>
    public int dwFreeLuckyTime;
    /// <summary>
    /// Vip大礼包领取次数
    /// </summary>
    public int dwVipOverTimes;
    /// <summary>
    /// 小喇叭数量
    /// </summary>
    public int dwHornCount;
    /// <summary>
    /// Vip值
    /// </summary>
    public int VIP_Value;
    /// <summary>
    /// 领取低保金额
    /// </summary>
    public int dwMinimum;
    /// <summary>
    /// VIP礼物
    /// </summary>
    public string szVipGift;
    /// <summary>
    /// 是否可以领取Vip礼包
    /// </summary>
    public byte bVipOverTime;
    /// <summary>
    /// 是否可以领取低保
    /// </summary>
    public byte bVipGetScore;
    /// <summary>
    /// 推荐获得总计金币
    /// </summary>
    public int dwRecommondScore;
    /// <summary>
    /// 推荐获得次数
    /// </summary>
    public int dwRecommondGet;
    /// <summary>
    /// 绑定手机
    /// </summary>
    public byte bPhone;
    /// <summary>
    /// 房卡数
    /// </summary>
    public int dwRoomCard;
    /// <summary>
    /// 是否领取分享礼物
    /// </summary>
    public bool bCardShared;
}

public struct CMD_GP_CountConfig
{
    /// <summary>
    /// 是否显示计数器
    /// </summary>
    public byte bShowCount;
    /// <summary>
    /// 是否开启倒计时
    /// </summary>
    public byte bStartTime;
    /// <summary>
    /// 倒计时时间（分钟）
    /// </summary>
    public int dwTimes;
}

public struct CMD_GP_ExChangeGoodsRecord
{
    /// <summary>
    /// 玩家ID
    /// </summary>
    public int dwUserID;
    /// <summary>
    /// 页数
    /// </summary>
    public int dwPageIndex;
}

public struct CMD_GP_ReturnUserMoney
{
    /// <summary>
    /// 金币数量
    /// </summary>
    public int dwScore;
    /// <summary>
    /// 彩金
    /// </summary>
    public int dwLottery;
    /// <summary>
    /// 钻石
    /// </summary>
    public int dwIngot;
    /// <summary>
    /// 房卡
    /// </summary>
    public int dwRoomCard;
}

public struct CMD_GP_ReturnVipScore
{
    /// <summary>
    /// 当天获取金豆数量
    /// </summary>
    public int dwScore;
    /// <summary>
    ///  错误描述
    /// </summary>
    public string szErrorDescribe;
}

public struct CMD_GP_UserDailyTaskInfoOpResult
{
    /// <summary>
    /// 任务ID
    /// </summary>
    public int dwResult;
    /// <summary>
    /// 任务值
    /// </summary>
    public int dwTaskValue;
    /// <summary>
    /// 奖励类型
    /// </summary>
    public int dwGiftType;
    /// <summary>
    /// 描述信息
    /// </summary>
    public string szErrorDescribe;
}

public struct CMD_GP_UserDailyTaskInfoResult
{
    /// <summary>
    /// 任务ID
    /// </summary>
    public int dwTaskID;
    /// <summary>
    /// 奖励类型
    /// </summary>
    public int dwGiftType;
    /// <summary>
    /// 奖励数量
    /// </summary>
    public int dwGiftValue;
    /// <summary>
    /// 任务状态
    /// </summary>
    public int dwTaskStatus;
    /// <summary>
    /// 当前次数
    /// </summary>
    public int dwCurrentCount;
    /// <summary>
    /// 总计次数
    /// </summary>
    public int dwTotalCount;
    /// <summary>
    /// 任务类型
    /// </summary>
    public int dwTaskType;
    /// <summary>
    /// 任务内容
    /// </summary>
    public string szTaskContent;
}

public struct CMD_GP_UserFreeScoreInfoResult
{
    /// <summary>
    /// 领取次数
    /// </summary>
    public int dwCount;
}

public struct CMD_GP_UserFreeScoreOpResult
{
    /// <summary>
    /// 领取金币数
    /// </summary>
    public int dwFreeMoney;
    /// <summary>
    /// 描述信息
    /// </summary>
    public string szErrorDescribe;
}

public struct CMD_GP_UserSignInfoResult
{
    /// <summary>
    /// 签到天数
    /// </summary>
    public int dwSignCount;
    /// <summary>
    /// 是否能够签到
    /// </summary>
    public int bCanSign;
}

public struct CMD_GP_UserSignOpResult
{
    /// <summary>
    /// 签到获取的金额
    /// </summary>
    public int dwSignScore;
    /// <summary>
    /// 实际获得的金额
    /// </summary>
    public int dwRealScore;
}

/// <summary>
/// Layout is 2 flag bytes, 2 bytes of padding, then two ints: dwCurrentVersion at offset 4,
/// dwUpdateVersion at 8, 12 bytes in total.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct CMD_GP_Version
{
    public byte bNewVersion;
    /// <summary>
    /// 允许链接
    /// </summary>
    public byte bAllowConnect;
    /// <summary>
    /// 当前版本号
    /// </summary>
    public int dwCurrentVersion;
    /// <summary>
    /// 更新版本号
    /// </summary>
    public int dwUpdateVersion;
}

public struct CMD_GR_AdditionInfo
{
    /// <summary>
    /// 钻石
    /// </summary>
    public int dwIngot;
    /// <summary>
    /// 彩金
    /// </summary>
    public int dwLottery;
    /// <summary>
    /// Vip大礼包领取次数
    /// </summary>
    public int dwVipOverTimes;
    /// <summary>
    /// VIP值
    /// </summary>
    public int dwVipValue;
    /// <summary>
    /// VIP等级
    /// </summary>
    public int dwVip;
    /// <summary>
    /// 小喇叭数量
    /// </summary>
    public int dwHornCount;
    /// <summary>
    /// 算牌器过期时间
    /// </summary>
    public int dwCalCardOVerTime;
    /// <summary>
    /// 积分
    /// </summary>
    public int dwScore;
}

public struct CMD_GR_BuyGameProps
{
    /// <summary>
    /// 返回标示
    /// </summary> 
    public int dwReturn;
    /// <summary>
    /// 当前VIP
    /// </summary>
    public int dwNewVip;
    /// <summary>
    /// 当前VIP值
    /// </summary>
    public int dwNewVipValue;
    /// <summary>
    /// 小喇叭数量
    /// </summary>
    public int dwNewHorCount;
    /// <summary>
    /// 算牌器过期时间
    /// </summary>
    public int dwNewCalCardOverTime;
    /// <summary>
    /// Vip大礼包领取次数
    /// </summary>
    public int dwVipOverTimes;
    /// <summary>
    /// 操作详情
    /// </summary>
    public string szDescribeInfo;
}

public struct CMD_GR_ExChangeGoodsRecord
{
    /// <summary>
    /// 兑换花费
    /// </summary>
    public int dwPayLottery;
    /// <summary>
    /// 商品名称
    /// </summary>
    public string szGoodsName;
    /// <summary>
    /// 兑换时间
    /// </summary>
    public string szDateTime;
}

public struct CMD_GR_GetLuckyPrize
{
    /// <summary>
    /// 玩家ID
    /// </summary>
    public int dwUserID;
    public string szUserPass;
    /// <summary>
    /// 支付方式
    /// </summary>
    public byte dwType;
}

public struct CMD_GR_GetVipPackage
{
    /// <summary>
    /// 返回标示
    /// </summary>
    public int dwReturn;
    /// <summary>
    /// 小喇叭数量
    /// </summary>
    public int dwHornCount;
    /// <summary>
    /// 算牌器增加小时数
    /// </summary>
    public int dwCalCardTimes;
    /// <summary>
    /// 操作详情
    /// </summary>
    public string szDescribeInfo;
}

/// <summary>
/// A single int, so the message body is 4 bytes.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct CMD_GR_LogonSuccess
{
    /// <summary>
    /// 用户 I D
    /// </summary>
    public int dwUserID;
}

public struct CMD_GR_ReturnLuckyPrize
{
    /// <summary>
    /// 返回标致
    /// </summary>
    public int dwReturn;
    /// <summary>
    /// 兑换金币数
    /// </summary>
    public int dwPayScore;
    /// <summary>
    /// 兑换彩金数
    /// </summary>
    public int dwPayIngot;
    /// <summary>
    /// 兑换方式
    /// </summary>
    public int dwType;
    /// <summary>
    /// 幸运礼包ID
    /// </summary>
    public int dwLuckyID;
    /// <summary>
    /// 金币剩余数量
    /// </summary>
    public int dwScore;
    /// <summary>
    /// 彩金数量
    /// </summary>
    public int dwLottery;
    /// <summary>
    /// 小喇叭数
    /// </summary>
    public int dwHornCount;
    /// <summary>
    /// 算牌器剩余小时数
    /// </summary>
    public int dwCalCardTime;
    /// <summary>
    /// vip值
    /// </summary>
    public int dwVipValue;
    /// <summary>
    /// 错误描述
    /// </summary>
    public string szErrorDescribe;
}

public struct CMD_GR_UserBuyScore
{
    /// <summary>
    /// 返回标示： 0成功 1：充值金币大于彩金 2：游戏币不足 3：其他错误
    /// </summary>   
    public int dwReturn;
    /// <summary>
    /// 玩家剩余金币
    /// </summary>
    public int dwScore;
    /// <summary>
    /// 玩家剩余钻石
    /// </summary>
    public  int dwIngot;
    /// <summary>
    /// 玩家当前VIP
    /// </summary>
    public  int dwNewVip;
    /// <summary>
    /// 玩家当前VIP剩余值
    /// </summary>
    public  int dwNewVipValue;
    /// <summary>
    /// 错误信息
    /// </summary>
    public string szErrorDescribe;
}

public struct CMD_GR_UserExChangeGoods
{
    /// <summary>
    /// 返回标示
    /// </summary>
    public int dwReturn;
    /// <summary>
    /// 玩家彩金
    /// </summary>
    public int dwLottery;
    /// <summary>
    /// 兑换用数量
    /// </summary>
    public int dwPayLottery;
    /// <summary>
    /// 兑换商品描述
    /// </summary>
    public string szGoodsName;
    /// <summary>
    /// 兑换时间
    /// </summary>
    public string szDateTime;
    /// <summary>
    /// 错误描述
    /// </summary>
    public string szErrorDescribe;
    /// <summary>
    /// 赠送金币
    /// </summary>
    public int dwAddScore;
}

/// <summary>
/// CmdInfo sits at offset 0 and CommandInfo at offset 4. Both are 4 bytes with at most 2-byte
/// alignment, so Pack = 4 adds no padding and the head is 8 bytes.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct CMD_Head
{
    /// <summary>
    /// 数据描述
    /// </summary>
    public CMD_Info CmdInfo;
    /// <summary>
    /// 命令结构    
    /// </summary>
    public CMD_Command CommandInfo;
}

/// <summary>
/// 4 bytes: wDataSize at 0, cbCheckCode at 2, cbMessageVer at 3. wDataSize is a signed 16-bit
/// value, so a size above 32767 reads as negative.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct CMD_Info
{
    ///数据大小
    public short wDataSize;
    ///检验码
    public byte cbCheckCode;
    ///版本标识
    public byte cbMessageVer;
}

/// <summary>
/// Implicit values; NotGarb is 0 and is the default.
/// </summary>
public enum CallType
{
    NotGarb,        // 不抢
    Grab,           // 抢
    Call,           // 叫
    NotCall,        // 不叫
    NotSend,        // 不出
}
/// <summary>
/// One delegate name overloaded by type-parameter count, covering zero to four arguments.
/// </summary>
public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
public delegate void Callback<T, U, V, W>(T arg1, U arg2, V arg3, W arg4);

/// <summary>
/// Implicit values 0 to 14, so Index_J is 8, Index_A is 11 and Index_L2 is 14. Reordering changes
/// what an int cast maps to.
/// </summary>
public enum CardIndex
{
    Index_0,
    Index_1,
    Index_2,
    Index_3,
    Index_4,
    Index_5,
    Index_6,
    Index_7,
    Index_J,
    Index_Q,
    Index_K,
    Index_A,
    Index_Z,
    Index_L1,
    Index_L2
}
public enum CardListType
{
    Self,
    Back,
    Choice,
    Send
}

/// <summary>
/// Copying this struct copies the UI references and the UserInfo array reference, not the objects
/// or the array elements.
/// </summary>
internal struct Clearing_Data
{
    public UnityEngine.GameObject m_WinLosObj;
    public Clearing_UserInfo[] UserInfo;
    public UnityEngine.UI.Text m_DiZhuText;
    public UnityEngine.UI.Text m_GameTypeText;
    public UnityEngine.UI.Text m_MingText;
    public UnityEngine.UI.Text m_DuText;
}

internal struct Clearing_UserInfo
{
    public UnityEngine.UI.Text m_NickNameText;
    public UnityEngine.UI.Text m_SocreText;
    public UnityEngine.GameObject m_GoldIconObj;
    public UnityEngine.GameObject m_ScoreIconObj;
    public UnityEngine.GameObject m_HeadManObj;
    public UnityEngine.GameObject m_HeadWomanObj;
    public UnityEngine.GameObject m_PartnerFlag;
    public UnityEngine.GameObject m_TaoPaoFlag;
    public UnityEngine.GameObject[] m_OrderImage;
}

/// <summary>
/// With params, a call with no arguments receives an empty array rather than null.
/// </summary>
public delegate string ConsoleCommandCallback(params string[] args);
public enum CurrencyType
{
    RoomCard,         // 房卡
    Gold,             // 金币
    Trophy,           // 奖杯
    PersonalRoomScore,// 房卡场（记录某个用户在其当前房间积分的情况） 
    Exchange          // 兑换券    
}
public enum DA_BUTTON_TYPE
{
    BT_Chat,                //聊天
    BT_RecordCard,          //记牌
    BT_PassCard,            //不出
    BT_Prompt,              //提示
    BT_OutCard,             //出牌
    BT_Hert,                //红桃
    BT_Clubs,               //梅花
    BT_Spade,               //黑桃
    BT_Diamond,             //方块
    BT_ShowA,               //明A
    BT_PassShowA,           //不出明A
    BT_Fan,                 //反春
    BT_PassFan,             //不出反春
}

/// <summary>
/// In default(DA_PromptCard) the count is 0 and m_CardPromptData is null until assigned.
/// </summary>
public struct DA_PromptCard
{
    public byte m_CardPromptCount;                        //数目
    public byte[] m_CardPromptData;                       //数据
}

/// <summary>
/// The character after "Single" in the first thirteen names is a full-width underscore, a different
/// identifier character from "_", so typing an ASCII underscore will not match those members.
/// </summary>
public enum DA_SoundType
{
    Sound_Single＿A                     = 1,
    Sound_Single＿2                     = 2,      
    Sound_Single＿3                     = 3,    
    Sound_Single＿4                     = 4,    
    Sound_Single＿5                     = 5,    
    Sound_Single＿6                     = 6,    
    Sound_Single＿7                     = 7,    
    Sound_Single＿8                     = 8,    
    Sound_Single＿9                     = 9,    
    Sound_Single＿10                    = 10,    
    Sound_Single＿J                     = 11,    
    Sound_Single＿Q                     = 12,    
    Sound_Single＿K                     = 13,    
    Sound_W_Small                       = 14,    
    Sound_W_Big                         = 15,    
    Sound_Double_A                      = 16,    
    Sound_Double_2                      = 17,    
    Sound_Double_3                      = 18,    
    Sound_Double_4                      = 19,    
    Sound_Double_5                      = 20,    
    Sound_Double_6                      = 21,    
    Sound_Double_7                      = 22,    
    Sound_Double_8                      = 23,    
    Sound_Double_9                      = 24,    
    Sound_Double_10                     = 25,    
    Sound_Double_J                      = 26,    
    Sound_Double_Q                      = 27,    
    Sound_Double_K                      = 28,    
    Sound_Three_A                       = 29,    
    Sound_Three_2                       = 30,    
    Sound_Three_3                       = 31,    
    Sound_Three_4                       = 32,    
    Sound_Three_5                       = 33,    
    Sound_Three_6                       = 34,    
    Sound_Three_7                       = 35,    
    Sound_Three_8                       = 36,    
    Sound_Three_9                       = 37,    
    Sound_Three_10                      = 38,    
    Sound_Three_J                       = 39,    
    Sound_Three_Q                       = 40,    
    Sound_Three_K                       = 41,
    Sound_Four_A                        = 42,    
    Sound_Four_2                        = 43,    
    Sound_Four_3                        = 44,    
    Sound_Four_4                        = 45,    
    Sound_Four_5                        = 46,    
    Sound_Four_6                        = 47,    
    Sound_Four_7                        = 48,    
    Sound_Four_8                        = 49,    
    Sound_Four_9                        = 50,    
    Sound_Four_10                       = 51,    
    Sound_Four_J                        = 52,    
    Sound_Four_Q                        = 53,    
    Sound_Four_K                        = 54,    
    Sound_Sinlg_Long                    = 55,    
    Sound_Double_Long                   = 56,    
    Sound_LiangZhuDan                   = 57,    
    Sound_DaDan_Zi                      = 58,    
    Sound_ZhenQi                        = 59,    
    Sound_JiaBa                         = 60,    
    Sound_PassCard                      = 61,    
    Sound_Double_W                      = 62,    
    Sound_San_W                         = 63,    
    Sound_Si_W                          = 64,    
    Sound_Show_A                        = 65,    
    Sound_Show_DoubleA                  = 66,    
    Sound_Ming_Da                       = 67,    
    Sound_An_Da                         = 68,    
    /// <summary>
    /// Values 70 to 81 have no member, so casting them yields an enum with no name.
    /// </summary>
    Sound_Qi                            = 69,

    /// <summary>
    /// The common sounds use 82 to 99, above the card-play range.
    /// </summary>
    Sound_Common_Ready                    = 82,   //准备
    Sound_Common_A                        = 83,   //速度啊
    Sound_Common_SelectCard               = 84,   //选牌声音
    Sound_Common_BegingOutCard            = 85,   //按下出牌按钮
    Sound_Common_OutCard                  = 86,   //出牌
    Sound_Common_Bomb3                    = 87,   //炸弹
    Sound_Common_Bomb4                    = 88,   //炸弹
    Sound_Common_Bomb5                    = 89,   //炸弹
    Sound_Common_Bomb6                    = 90,   //炸弹
    Sound_Common_Bomb7                    = 91,   //炸弹
    Sound_Common_Loss                     = 92,   //失败
    Sound_Common_Win                      = 93,   //成功
    Sound_Common_Ping                     = 94,   //平
    Sound_Common_Dispatch                 = 95,   //发牌
    Soundk_Common_Fan                     = 96,   // 反
    Sound_Common_Pass                     = 97,   //不出
    Sound_Common_Chu_A                    = 98,   //效出明A
    Sound_Common_Take_Card                = 99, //拿牌（丢张之后会播放拿牌）
}


/// <summary>
/// m_EventID is a byte, so timer IDs range from 0 to 255.
/// </summary>
public struct DA_Timer
{
    public byte     m_EventID;		                //时间标识
    public float    m_uElapse;		                //时间定时器
    public int      m_wChairID;		                //玩家位置
}
public struct DA_tagScoreInfo
{
    public int m_ChairID;
    public int m_GameScore;
    public int m_nGender;
    public string m_StrUserName;
    public bool m_bIsMySelf;
    public int m_wWinOrder;
    public bool m_bPartner;
    public bool m_bTaoPoaFlag;
}
/// <summary>
/// String fields are null in a default instance, not empty.
/// </summary>
public struct DBR_GP_UserMsgInfoResult
{
    public int dwID;
    public int dwType;
    public int dwStatus;
    public string szTitle;
    public string szMsg;
}

/// <summary>
/// Same fields as DBR_GR_FriendRoomJoinRecord, except that the time field is szCreatedTime instead
/// of szJoinedTime.
/// </summary>
public struct DBR_GR_FriendRoomCreateRecord
{
    public int dwRoomCode;
    public int dwRoomKind;
    public int dwRoomTimes;
    public int dwRoomPort;
    public int dwRoomType;
    public int dwKindID;
    public byte cbAgree;
    public string szCreatedTime;
    public string szKindName;
    public string szOwnerName;
    public string szLogonUri;
}

public struct DBR_GR_FriendRoomJoinRecord
{
    public int dwRoomCode;
    public int dwRoomKind;
    public int dwRoomTimes;
    public int dwRoomPort;
    public  int dwRoomType;
    public int dwKindID;
    public byte cbAgree;
    public string szJoinedTime;
    public string szKindName;
    public string szOwnerName;
    public string szLogonUri;
}

public struct DBR_GR_FriendRoomRecord
{
    public int dwRoomKind;          //房间编号
    public int dwRoomTimes;         //房间局数
    public int dwRoomIndex;         //房间第几局
    public int dwWinScore;          //总积分
    public int dwFaceID;            //系统头像 
    public int dwKindID;            //游戏类型
    public int dwExScore;
    public string szHeadImg;        //头像
    public string szRoomName;       //用户昵称
    public string szDateTime;       //创建时间
}
public struct DBR_GR_FriendRoomRecordDetail
{
    public int dwTotalScore;        //总积分
    public int dwWinScore;          //输赢积分
    public int dwFaceID;            //系统头像 
    public int dwUserID;            //用户id
    public int dwRoomTimes;         //房间局数
    public int dwRoomKind;          //房间编号
    public int dwRoomScore;          //房间积分
    
    public int dwExScore;
    public string szHeadImg;        //头像
    public string szNickName;       //用户昵称
}

/// <summary>
/// dwPrizeType is a short like wID and wPropsID, 16 bits despite its dw prefix.
/// </summary>
public struct DBR_GR_GameProps
{
    /// <summary>
    /// 索引
    /// </summary>
    public  short wID;
    /// <summary>
    /// 道具ID
    /// </summary>
    public  short wPropsID;
    /// <summary>
    /// 奖励类型
    /// </summary>
    public short dwPrizeType;
    /// <summary>
    /// 奖励值
    /// </summary>
    public int dwPropsPrize;
    /// <summary>
    /// 道具数量
    /// </summary>
    public int dwPropsCount;
    /// <summary>
    /// 道具期效时间
    /// </summary>
    public int dwPropsTimes;
    /// <summary>
    /// 道具名称
    /// </summary>
    public string szPropsName;
}

/// <summary>
/// The four suits are 0 to 3 and the jokers are 4 and 5, so a value below 4 is a suited card.
/// </summary>
public enum DDZCardType
{
    Diamonds,
    Clubs,
    Hearts,
    Spades,
    Joker_1,
    Joker_2
}

public enum DaAScene
{
    Formal,
    Standalone
}

public enum DaChuSoundType
{
    Sound_BaoChuai              = 1,                //爆喘
    Sound_ChengChu              = 2,                //呈出
    Sound_Chuai                 = 3,                //喘
    Sound_GenChuai              = 4,                //跟喘
    Sound_Jiao                  = 5,                //叫
    Sound_MengChuai             = 6,                //懵喘
    Sound_MengXuan              = 7,                //懵玄
    Sound_PingDa                = 8,                //平打    
    Sound_TongYi                = 9,                //同意    
    Sound_Bomb                  = 10,               //炸弹
    Sound_GameWarn              = 11,               //倒计时报警
    Sound_GameStart             = 12,               //开始
    Sound_GameEnd               = 13,               //游戏结束    
    Sound_GameWin               = 14,               //游戏成功
    Sound_GameLose              = 15,               //游戏失败
    Sound_PassCard              = 16,               //不出
    Sound_SendCard              = 17,               //发牌
    Sound_OutCard               = 18,               //出牌
    Sound_SelectCard            = 19,               //选牌
    Sound_A                     = 10,               //'A'
    Sound_2                     = 11,               //'2'
    Sound_3                     = 12,               //'3'
    Sound_4                     = 13,               //'4'
    Sound_5                     = 14,               //'5'
    Sound_6                     = 15,               //'6'
    Sound_7                     = 16,               //'7 '
    Sound_8                     = 17,               //'8'
    Sound_9                     = 18,               //'9'
    Sound_10                    = 19,               //'10'
    Sound_J                     = 20,               //'J'
    Sound_Q                     = 21,               //'Q'
    Sound_K                     = 22,               //'K'
    Sound_Double_A              = 23,               //"对A"
    Sound_Double_2              = 24,               //"对2"
    Sound_Double_3              = 25,               //"对3"
    Sound_Double_4              = 26,               //"对4"
    Sound_Double_5              = 27,               //"对5"
    Sound_Double_6              = 28,               //"对6"
    Sound_Double_7              = 29,               //"对7"
    Sound_Double_8              = 30,               //"对8"
    Sound_Double_9              = 31,               //"对9"
    Sound_Double_10             = 32,               //"对10"
    Sound_Double_J              = 33,               //"对J"
    Sound_Double_Q              = 34,               //"对Q"
    Sound_Double_K              = 35,               //"对k"
    Sound_DanShun               = 36,               //"单顺子
    Sound_Pass0                 = 37,               //"夹报撞"
    Sound_Pass1                 = 38,               //"夹报戏"
    Sound_ChuA                  = 39,               //"咋A"
}
/// <summary>
/// None is 0, so an unset DialogType field reads as None.
/// </summary>
public enum DialogType
{
    None,
    ChangeAccount,      // 切换账号
    Sign,               // 签到
    Mail,               // 邮件
    PlayerSet,
    GameSet,            // 游戏设置
    GameRule,           // 游戏规则
    Help,               // 帮助
    
    Pay,
    Task,
    Bank_Main,
    Bank_CreatPassword,
    Bank_NotifyPassword,
    Bank_Input,
    Active,
    ActiveItem,
    BindPhone,
    BindAccount,
    NotifyPassword,
    Exchange,
    ExchangeItem,
    Share,
    MatchItem,
    Chat,
    NeedGold,
    VipBuy,
    Msg,
    Loading,
    QRcode,
    Waiting,
    GiftBag,
}


/// <summary>
/// Seats 0 to 3 run bottom, right, top, left, so adding 1 mod 4 moves to the next seat in that
/// order. Center is 4.
/// </summary>
public enum DirectionType
{  
    Down,   //下方
    Right,  //右边
    Up,     //上边
    Left,   //左边
    Center  //中间
}

/// <summary>
/// With two top seats, Left is 4 and Center is 5, so values here do not line up with DirectionType
/// beyond Right.
/// </summary>
public enum DirectionType_GDY
{
    Down,   
    Right,  
    Up_1,     
    Up_2,     
    Left,   
    Center  
}

public enum DrawAreaType
{
    None,
    CapsuleCast
}

public enum FileType
{
    Text,
    Bytes,
    Texture,
    AudioClip,
    Movie,
    AssetBundle
}

/// <summary>
/// Starts at 1, so default(FishingRoomType) is 0, which has no member.
/// </summary>
public enum FishingRoomType
{
    Multi1 = 1,
    Multi10 = 2,
    Multi100 = 3,
    Multi1000 = 4,
    Multi3000 = 5,
}
/// <summary>
/// PC is 0 and is the default.
/// </summary>
public enum FromCategoryType
{
    PC,
    Mobile,
    WEB,
}

/// <summary>
/// IOS is 1 and Android is 2. 0 has no member.
/// </summary>
public enum FromType
{
    IOS = 1,
    Android
}

// GDY 用于特殊GDY处理情况下的枚举类型
public enum GDY_EndType
{
    None,    // 非上下游
    Shuankou,// 双口
    Dankou,  // 下游单口
    Pingkou, // 平口
}


public enum GDY_PackType
{
    None,
    Pass,
    OutCard,
    GiveUp,
    First,
    Second,
    Third,
}
/// <summary>
/// Only 2 and 3 are named; 0 and 1 have no member.
/// </summary>
public enum GDY_RoomType {
    Hundred = 2,
    Thousand = 3
}

/// <summary>
/// Contiguous from 1 to 74 with no gaps.
/// </summary>
public enum GD_SoundType
{
    Sound_A                             = 1,      //'A'
    Sound_2                             = 2,      //'2'
    Sound_3                             = 3,      //'3'
    Sound_4                             = 4,      //'4'
    Sound_5                             = 5,      //'5'
    Sound_6                             = 6,      //'6'
    Sound_7                             = 7,      //'7 '
    Sound_8                             = 8,      //'8'
    Sound_9                             = 9,      //'9'
    Sound_10                            = 10,     //'10'
    Sound_J                             = 11,     //'J'
    Sound_Q                             = 12,     //'Q'
    Sound_K                             = 13,     //'K'
    Sound_W_Small                       = 14,     //小王
    Sound_W_Big                         = 15,     //大王
    Sound_Double_A                      = 16,     //"对A"
    Sound_Double_2                      = 17,     //"对2"
    Sound_Double_3                      = 18,     //"对3"
    Sound_Double_4                      = 19,     //"对4"
    Sound_Double_5                      = 20,     //"对5"
    Sound_Double_6                      = 21,     //"对6"
    Sound_Double_7                      = 22,     //"对7"
    Sound_Double_8                      = 23,     //"对8"
    Sound_Double_9                      = 24,     //"对9"
    Sound_Double_10                     = 25,     //"对10"
    Sound_Double_J                      = 26,     //"对J"
    Sound_Double_Q                      = 27,     //"对Q"
    Sound_Double_K                      = 28,     //"对k"
    Sound_Double_W_Small                = 29,     //对小王
    Sound_Double_W_Big                  = 30,     //对大王
    Sound_Three_A                       = 31,     //三A
    Sound_Three_2                       = 32,     //三2
    Sound_Three_3                       = 33,     //三3
    Sound_Three_4                       = 34,     //三4
    Sound_Three_5                       = 35,     //三5
    Sound_Three_6                       = 36,     //三6
    Sound_Three_7                       = 37,     //三7
    Sound_Three_8                       = 38,     //三8
    Sound_Three_9                       = 39,     //三9
    Sound_Three_10                      = 40,     //三10
    Sound_Three_J                       = 41,     //三J
    Sound_Three_Q                       = 42,     //三Q
    Sound_Three_K                       = 43,     //三K
    Sound_ShunZi                        = 44,     //顺子
    Sound_HuLu                          = 45,     //葫芦
    Sound_LianDui                       = 46,     //连对
    Sound_TianWang_Zha                  = 47,     //天王炸
    Sound_ZhaDan                        = 48,     //炸弹
    Sound_TonHuaShun                    = 49,     //同花顺
    Sound_FeiJi                         = 50,     //飞机
    Sound_BuYao                         = 51,     //不要 
    Sound_Pass                          = 52,     //不出 
    Sound_Gou                           = 53,     //猜够声音
    Sound_YaoBuQi                       = 54,     //要不起
    Sound_DaNi                          = 55,     //打你
    Sound_GuanShang                     = 56,     //关上
    Sound_YaShi                         = 57,     //压死
    Sound_Special_Dispatch              = 58,     //发牌
    Sound_Special_give                  = 59,     //派发
    Sound_Special_Remind                = 60,     //超时提醒[超时提醒]
    Sound_Special_plane                 = 61,     //打飞机[飞机喷气声]
    Sound_Special_SelectCard            = 62,     //点牌[选牌响]
    Sound_Special_Bomb                  = 63,     //爆炸[爆炸]
    Sound_Special_star                  = 64,     //打炸[闪烁音效]
    Sound_Special_flower                = 65,     //打炸[花开音效]
    Sound_Special_kanggong              = 66,     //打炸[抗拱音效]
    Sound_Special_Ok                    = 67,     //启动游戏[开始游戏OK声]
    Sound_Multiply                      = 68,     //翻倍[翻倍声]
    Sound_Special_Lose                  = 69,     //输了[输了声]
    Sound_Special_Win                   = 70,     //赢得胜利
    Sound_Special_Read                  = 71,     //准备
    Sound_Special_Start                 = 72,     //游戏开始
    Sound_Special_LeaveRoom             = 73,     //离开房间
    Sound_Special_wangzha               = 74,     //王炸
}



/// <summary>
/// Each value equals its byte count, for example Four = 4, so it can be used directly as a size.
/// </summary>
public enum ByteAlignSize
{
    Zero = 0,
    One = 1,
    Two = 2,
    Four = 4,
    Eight = 8
}

public interface IInPersonalRoomLoader
{
    void LoadInPersonalRoomPrefab(UnityEngine.Transform parent, PersonalRoomData.PersonalGameState initState);
    Elem_RoomInfoBase infoPlaying { get;}
    Elem_RoomInfoBase infoPrepare { get; }
    System.Func<int, PersonalRoomHeadResult> actionOverrideGetShowPopPosInPlaying { get; set; }
}
