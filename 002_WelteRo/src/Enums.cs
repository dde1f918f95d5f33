/// <summary>
/// Global-namespace enums and a delegate used across the client, covering load, scene, network,
/// player, room, sound, shop and shader identifiers. Most members take explicit values. Several
/// enums give two names one value or start above 0, which affects switch labels, default values and
/// ToString. This TimerCallBack is a separate type from Core.TimerCallBack: a method group converts
/// to either, but an instance of one can't be assigned to the other.
/// </summary>
public delegate void TimerCallBack(int counter);

public enum LoadEffectType
{
    Load = 0,
    Ready = 1,
}

/// <summary>
/// None is the last member with value 13, not 0, so default(LoadType) is Dependencies rather than
/// None.
/// </summary>
public enum LoadType
{
    Dependencies = 0,
    Scene = 1,
    Prefab = 2,
    Texture = 3,
    Sprite = 4,
    Audio = 5,
    Font = 6,
    Dll = 7,
    Animation = 8,
    Material = 9,
    Spine = 10,
    Shader = 11,
    Model = 12,
    None = 13,
}

public enum LoadingType
{
    Loading = 0,
    Ready = 1,
    OX = 2,
    BJ = 3,
    Thirteen = 4,
    WHMJ = 5,
    HWERY = 6,
    GDY = 7,
    Fishing = 8,
    DaA = 9,
}

public enum LocaliztionLan
{
    CN = 0,
    EN = 1,
}

/// <summary>
/// Native is 0, so an unset LoginChannel reads as Native.
/// </summary>
public enum LoginChannel
{
    Native = 0,
    WeChat = 1,
}

/// <summary>
/// Values run without gaps from 0 to 37, so FriendShareRoomSuccess is the highest.
/// </summary>
public enum NetDetailType
{
    Check = 0,
    Login = 1,
    ChangeLogin = 2,
    BindName = 3,
    UserPass = 4,
    UserMoney = 5,
    UserName = 6,
    FirstUserName = 7,
    LuckyPrize = 8,
    RoomList = 9,
    BankPass_Creat = 10,
    BankPass_Update = 11,
    BankOp = 12,
    FreeScore_Info = 13,
    FreeScore_Result = 14,
    Sign_Info = 15,
    Sign_Result = 16,
    Task_Info = 17,
    Task_Result = 18,
    UserMsg_Info = 19,
    UserMsg_Update = 20,
    FirstEnter_Client = 21,
    AllRoom = 22,
    BuyGold = 23,
    Exchange = 24,
    ExchangeRecords = 25,
    VIPGift = 26,
    VIPGlod = 27,
    GetPropList = 28,
    BuyGameProp = 29,
    LocalLogin = 30,
    RecommondGet = 31,
    InputRoomCode = 32,
    FriendRoomRecord = 33,
    FriendRoomRecordDetail = 34,
    FriendRoomCreatedRecord = 35,
    FriendRoomJoinedRecord = 36,
    FriendShareRoomSuccess = 37,
}

/// <summary>
/// This enum shares member names with NetState and NetWorkError but not their values. connected is
/// 0 here and 2 in both others, and disconnect is 1 here and in NetWorkError but 0 in NetState. A
/// cast from one enum to another through int therefore keeps the number, not the name.
/// </summary>
public enum NetEventError
{
    connected = 0,
    disconnect = 1,
    connectedFialed = 2,
}

public enum NetState
{
    disconnect = 0,
    connectIng = 1,
    connected = 2,
    shutdown = 3,
}

public enum NetWorkError
{
    socket_error = 0,
    disconnect = 1,
    connected = 2,
    breakLine_Client = 3,
    breakLine_Server = 4,
    reConnect_Server = 5,
    reConnect_Client = 6,
}

public enum NumColor
{
    Color_Time = 0,
    Color_Num = 1,
    Color_Succeed = 2,
    Color_Fail = 3,
}

/// <summary>
/// Values start at 10, so default(NumSign) is 0 and names no member, and any int below 10 cast to
/// NumSign is unnamed.
/// </summary>
public enum NumSign
{
    Sign_Add = 10,
    Sign_Reduce = 11,
    Sign_Ride = 12,
    Sign_Comma = 13,
    Sign_W = 14,
    Sign_Percent = 15,
    Sign_Glod = 16,
    Sign_Money = 17,
}

/// <summary>
/// PaType starts at 1, so a zeroed PaType matches no member.
/// </summary>
public enum PaType
{
    Normal = 1,
    Boss = 2,
    SoilTrench = 3,
}

/// <summary>
/// Values come in separate blocks, 0–13, 100–105, 200–214, 300–305 and 1000–1002, so an int between
/// blocks, such as 50, casts to an unnamed value.
/// </summary>
public enum PacketHelpType
{
    DTP_NULL = 0,
    DTP_USER_ID = 1,
    DTP_GAME_ID = 2,
    DTP_USER_ACCOUNTS = 3,
    DTP_USER_PASS = 4,
    DTP_USER_GENDER = 5,
    DTP_USER_FACE = 6,
    DTP_USER_RIGHT = 7,
    DTP_MASTER_RIGHT = 8,
    DTP_UNDER_WRITE = 9,
    DTP_LOVE_LINESS = 10,
    DTP_USER_NICKNAME = 11,
    DTP_USER_FAG_ACCOUNT = 12,
    DTP_USER_ORDER = 13,
    DTP_USER_STATUS = 100,
    DTP_USER_TABLE = 101,
    DTP_USER_CHAIR = 102,
    DTP_USER_PING = 103,
    DTP_USER_INDEX = 104,
    DTP_USER_ROUND = 105,
    DTP_USER_WIN = 200,
    DTP_USER_LOST = 201,
    DTP_USER_DRAW = 202,
    DTP_USER_FLEE = 203,
    DTP_WIN_RATE = 204,
    DTP_LOST_RATE = 205,
    DTP_DRAW_RATE = 206,
    DTP_FLEE_RATE = 207,
    DTP_USER_TAX = 208,
    DTP_USER_GOLD = 209,
    DTP_USER_SCORE = 210,
    DTP_USER_PLAY_COUNT = 211,
    DTP_USER_EXPERIENCE = 212,
    DTP_GAME_LEVEL = 213,
    DTP_COMMUNITY_LEVEL = 214,
    DTP_USER_GROUP_ID = 300,
    DTP_USER_GROUP_NAME = 301,
    DTP_USER_NOTE = 302,
    DTP_USER_DESCRIBE = 303,
    DTP_USER_COMPANION = 304,
    DTP_USER_TABLEFACEID = 305,
    DTP_COMPUTER_ID = 1000,
    DTP_STATION_PAGE = 1001,
    DTP_OPTION_BUFFER = 1002,
}

public enum Panel_Type
{
    Panel_Game = 0,
    Panel_Mode = 1,
    Panel_Room = 2,
    Panel_Match = 3,
    Panel_Line = 4,
    Panel_VIP = 5,
    Panel_Quick = 6,
}

public enum PlayerMoneyType
{
    Coin = 0,
    Rmb = 1,
    Exchange = 2,
}

/// <summary>
/// The Status_ names reuse the values of Sit, Ready, LookOn and Play. A switch can't list both
/// names of a pair as case labels, and Enum.ToString on such a value may return either name.
/// </summary>
public enum PlayerState
{
    None = 0,
    Free = 1,
    Sit = 2,
    Ready = 3,
    LookOn = 4,
    Play = 5,
    OffLine = 6,
    Status_Sit = Sit,
    Status_Ready = Ready,
    Status_Watch = LookOn,
    Status_Play = Play,
}

public enum PlayerState_GDy
{
    Playing = 0,
    BreakLine = 1,
    Look = 2,
}

public enum ProduceIconType
{
    jingbi = 0,
    jingbi_2 = 1,
    xiaolaba = 2,
    jipaiqi = 3,
    jipaiqi_3h = 4,
    jipaiqi_7h = 5,
    jiangbei = 6,
    yuanbao = 7,
    vip_value = 8,
    vip_30 = 9,
}

public enum RoomInfoType
{
    NewInfo = 0,
    MineOpen = 1,
    MineJoin = 2,
}

public enum Room_Type
{
    Room_Normal = 0,
    Room_Match = 1,
    Room_Quick = 2,
    Room_Line = 3,
    Room_Personal = 4,
}

public enum RuleType
{
    SK = 0,
    GD = 1,
    BH = 2,
    DC = 3,
    NN = 4,
    ContactUs = 5,
    BJ = 6,
    DA = 7,
    Thirteen = 8,
    Zhajinhua = 9,
    MJ = 10,
    HW = 11,
}

public enum SFXObjectTrigger
{
    OnEnable = 0,
    OnDisable = 1,
    Custom = 2,
}

/// <summary>
/// Scene_Waitting takes the value of Scene_Room (2), so the same switch and ToString rules as
/// PlayerState's aliases apply. The scene values otherwise run from 0 to 18 without gaps.
/// </summary>
public enum SceneEnum
{
    Scene_Login = 0,
    Scene_Hall = 1,
    Scene_Room = 2,
    Scene_Waitting = Scene_Room,
    Scene_DDZ = 3,
    Scene_SK = 4,
    Scene_SK_4 = 5,
    Scene_FISHING = 6,
    Scene_GD = 7,
    Scene_BH = 8,
    Scene_BS = 9,
    Scene_DC = 10,
    Scene_NN = 11,
    Scene_BJ = 12,
    Scene_Thirteen = 13,
    Scene_DA = 14,
    Scene_WHMJ = 15,
    Scene_ZJH = 16,
    Scene_HWEDY = 17,
    Scene_GDY = 18,
}

/// <summary>
/// Ready equals Free (0), so there are four names for three distinct values, with Socre at 1 and
/// Play at 2.
/// </summary>
public enum SceneType_GDY
{
    Free = 0,
    Ready = Free,
    Socre = 1,
    Play = 2,
}

public enum SendBarrageEnum
{
    System = 0,
    CommonPlayer = 1,
    VIPPlayer = 2,
}

/// <summary>
/// Error is 0, so an unset SendType reads as Error.
/// </summary>
public enum SendType
{
    Error = 0,
    Single = 1,
    Double = 2,
    Three = 3,
    Line_Single = 4,
    Line_Double = 5,
    Line_Three = 6,
    Three_Single = 7,
    Three_Double = 8,
    Four_Single = 9,
    Four_Double = 10,
    Bomb = 11,
    Rocket = 12,
    Flight_Wing = 13,
}

public enum Sex
{
    Woman = 0,
    Man = 1,
    Secret = 2,
}

public enum ShaderType
{
    Sheet_Add = 0,
    ColorTween = 1,
    Gray = 2,
    BtnScal = 3,
    FlowingLight = 4,
    Text = 5,
    Flash = 6,
    Scroll_Cut = 7,
    Scroll_Additive = 8,
    Light = 9,
    Spine_Skeleton = 10,
    FishFlowlight = 11,
    FishAlpha = 12,
    FishMask = 13,
    Dissove = 14,
    SkeletonGraphic = 15,
    FishProjector = 16,
}

/// <summary>
/// ShopType starts at 1, so a zeroed ShopType names no member.
/// </summary>
public enum ShopType
{
    Exchange = 1,
    Gold = 2,
    Rmb = 3,
    BuyProp = 4,
    LittleBroadcast = 5,
    CardRecordor = 6,
    RoomCard = 7,
}

public enum SoundType
{
    None = 0,
    Sound_Btn = 1,
    Sound_alert = 2,
    Sound_papa_auto = 3,
    Sound_papa_page = 4,
    Sound_papa_run = 5,
    Sound_papa_start = 6,
    Sound_papa_end = 7,
    Sound_Back = 8,
}

/// <summary>
/// Members come in numbered blocks, and each Sound_Double_ value is 20 above its single
/// counterpart: Sound_Double_5 = 25 = Sound_5 (5) + 20. Music_ members begin at 200.
/// </summary>
public enum SoundTypeGDY
{
    None = 0,
    Sound_A = 1,
    Sound_2 = 2,
    Sound_3 = 3,
    Sound_4 = 4,
    Sound_5 = 5,
    Sound_6 = 6,
    Sound_7 = 7,
    Sound_8 = 8,
    Sound_9 = 9,
    Sound_10 = 10,
    Sound_J = 11,
    Sound_Q = 12,
    Sound_K = 13,
    Sound_Double_A = 21,
    Sound_Double_2 = 22,
    Sound_Double_3 = 23,
    Sound_Double_4 = 24,
    Sound_Double_5 = 25,
    Sound_Double_6 = 26,
    Sound_Double_7 = 27,
    Sound_Double_8 = 28,
    Sound_Double_9 = 29,
    Sound_Double_10 = 30,
    Sound_Double_J = 31,
    Sound_Double_Q = 32,
    Sound_Double_K = 33,
    Sound_ShunZi = 41,
    Sound_LianDui = 42,
    Sound_ZhaDan = 43,
    Sound_TianWang_Zha = 44,
    Sound_BuYao_1 = 51,
    Sound_BuYao_2 = 52,
    Sound_BuYao_3 = 53,
    Sound_BuYao_4 = 54,
    Sound_DaNi_1 = 55,
    Sound_DaNi_2 = 56,
    Sound_DaNi_3 = 57,
    Sound_OneCard = 58,
    Sound_Chat_dajiahao = 71,
    Sound_Chat_hezuo = 72,
    Sound_Chat_huaidian = 73,
    Sound_Chat_dadetaihaole = 74,
    Sound_Chat_buyaochao = 75,
    Sound_Chat_duanxianle = 76,
    Sound_Chat_buyaozou = 77,
    Sound_Chat_xianzoule = 78,
    Sound_Chat_MM = 79,
    Sound_Chat_jiaopengyou = 80,
    Sound_Chat_zaijian = 81,
    Sound_Face_shihua = 91,
    Sound_Face_duibuqi = 92,
    Sound_Face_xiexie = 93,
    Sound_Face_ku = 94,
    Sound_Face_xiao = 95,
    Sound_Face_jiong = 96,
    Sound_Face_yiwen = 97,
    Sound_Face_deyi = 98,
    Sound_Face_zhuakuang = 99,
    Sound_Win = 120,
    Sound_Fail = 121,
    Sound_Card_Deal = 122,
    Sound_Card_Click = 123,
    Sound_Card_Out = 124,
    Sound_Player_Ready = 125,
    Sound_Player_Leave = 126,
    Sound_Player_Enter = 127,
    Sound_Button_Click = 128,
    Sound_Clock = 129,
    Sound_Double = 130,
    Sound_MenuClick = 131,
    Sound_Bomb = 132,
    Sound_Bomb_Rocket = 133,
    Music_Free = 200,
    Music_Play = 201,
    Music_Bomb = 202,
    Music_None = 203,
}

public enum SpawnBarragePosEnum
{
    TopHalf = 0,
    BottomHalf = 1,
    Full = 2,
}

public enum SpringType
{
    None = 0,
    Spring = 1,
    ReverseSpring = 2,
}

/// <summary>
/// Each value equals the byte width of the named type, so (int)TypeSize.Int32 is 4 and
/// (int)TypeSize.Int64 is 8.
/// </summary>
public enum TypeSize
{
    Zero = 0,
    Byte = 1,
    Int16 = 2,
    Int32 = 4,
    Int64 = 8,
}

/// <summary>
/// This enum is declared internal, so only code in the same assembly can name it.
/// </summary>
internal enum USER_Attribute
{
    Attribute_Color = 0,
    Attribute_Rank = 1,
    Attribute_OfflineFlag = 2,
    Attribute_TrustFlag = 3,
    Attribute_GoldIcon = 4,
    Attribute_ScoreIcon = 5,
    Attribute_TimeCount = 6,
    Attribute_CardBg = 7,
    Attribute_Ready = 8,
    Attribute_Pass = 9,
}

public enum VSyncCountSetting
{
    DontSync = 0,
    EveryVBlank = 1,
    EverSecondVBlank = 2,
}

public enum pospop
{
    top = 0,
    middle = 1,
    bottom = 2,
}
