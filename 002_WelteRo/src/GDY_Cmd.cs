/// <summary>
/// Network command ids. MDM_ values name a main command, and SUB_ values name a sub-command within
/// it. Sub ids repeat across main commands: 101 is SUB_GF_SCENE under MDM_GF_FRAME,
/// SUB_GR_USER_STATUS under MDM_GR_USER, and SUB_GR_TABLE_STATUS under MDM_GR_STATUS. A handler
/// must therefore match the main id first.
/// </summary>
internal class GDY_Cmd
{
    public const byte m_CheckCode = 0x00;
    public const byte m_CheckVer = 65;    //请求版本

    /// 框架命令
    /// 游戏信息
    public const int MDM_GF_FRAME = 101;
    public const int SUB_GF_OPTION = 100;
    public const int SUB_GF_INFO = 1;
    /// 用户等待
    public const int SUB_GF_USER_READY = 2;
    public const int SUB_GF_SCENE = 101;

    public const int SUB_GF_MESSAGE = 300;

    /// 用户命令
    public const int MDM_GR_USER = 2;
    public const int SUB_GR_USER_STATUS = 101;
    public const int SUB_GR_COME_PHONE = 107;
    public const int SUB_GR_COME = 100;
    public const int SUB_GR_USER_SCORE = 102;
    public const int SUB_GR_USER_SIT_EXCHANGE = 8;/// 交换坐位
    /// <summary>
    /// 客户端请求离开游戏房间
    /// </summary>
    public const int SUB_GR_USER_STANDUP_REQ = 3;
    public const int SUB_GR_USER_LEFT_GAME_REQ = 4;

    /// 状态命令
    public const int MDM_GR_STATUS = 4;
    public const int SUB_GR_TABLE_STATUS = 101;

    /// 游戏命令
    public const int MDM_GF_GAME = 100;

    /// <summary>
    /// SUB_C_ ids are sent by the client and SUB_S_ ids arrive from the server. Both are meaningful
    /// only under MDM_GF_GAME, since 1 and 2 also appear among the frame sub-commands.
    /// </summary>
    public const int SUB_C_OUT_CARD = 1;	//  客户端发送出牌
    public const int SUB_C_PASS_CARD = 2;	//  客户端发送过牌
    public const int SUB_C_TRUSTEE = 3;	//  客户端设置托管
    public const int SUB_C_SEND_END = 4;   //  客户端发送结束
    public const int SUB_C_TIME_OUT = 5; //  客户端发送超时
    public const int SUB_C_TEST_OFFLINE = 6; //  客户端发送测试离线

    public const int SUB_S_UPDATE_TOTAL = 106;//服务器更新总分
    public const int SUB_S_CUT_END = 109;// 剪完结束
    // 游戏开始
    public const int SUB_S_GAME_START = 102;
    // 游戏出牌
    public const int SUB_S_OUT_CARD = 103;

    public const int SUB_S_PASS_CARD = 104;
    // 游戏结束
    public const int SUB_S_GAME_END = 105;
}
