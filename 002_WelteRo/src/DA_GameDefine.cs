// DaA game constants under the names its callers use; the values come from DA_SceneRuntime, DA_CMD_Define and Define.
using DRAVOLIN.DaA;

/// <summary>
/// Holds only GAME_PLAYER, typed int here, while DA_GameDefin and DA_GameDefine declare it as byte.
/// </summary>
public class DA_Define
{
    public const int GAME_PLAYER = DA_SceneRuntime.GAME_PLAYER;
}

/// <summary>
/// Constants of the normal (gold/match) game: sizes, states, timer ids and client sub commands.
/// </summary>
public class DA_GameDefin
{
    /// <summary>
    /// Every constant here only aliases another one. To change a value, change its source in
    /// DA_SceneRuntime, DA_CMD_Define or Define, not here.
    /// </summary>
    public const byte GAME_PLAYER = DA_SceneRuntime.GAME_PLAYER;
    public const byte MAX_COUNT = DA_SceneRuntime.MAX_COUNT;
    public const byte TYPE_ERROR = DA_SceneRuntime.CT_ERROR;
    public const byte INVALID_BYTE = DA_SceneRuntime.INVALID_CARD;
    public const int INVALID_CHAIR = DA_SceneRuntime.INVALID_CHAIR;
    public const byte ST_ORDER = DA_SceneRuntime.ST_ORDER;

    public const byte GAME_STATUS_FREE = DA_SceneRuntime.GS_Free;
    public const byte GAME_STATUS_PLAY = DA_SceneRuntime.GS_Playing;
    /// <summary>
    /// Seat states come from Define rather than DA_SceneRuntime; SceneUserState below aliases the
    /// same Define values.
    /// </summary>
    public const byte US_READY = Define.US_READY;
    public const byte US_PLAYING = Define.US_PLAYING;
    public const int DUDA_INIT_BASE = 8;    //独打基数, the lower of the two bases (8/16) the handlers set

    // Suit indices of tagDistributing_DA.Distributing
    public const int INDEX_Diamond = (int)DDZCardType.Diamonds;
    public const int INDEX_Clubs = (int)DDZCardType.Clubs;
    public const int INDEX_Hert = (int)DDZCardType.Hearts;
    public const int INDEX_Spade = (int)DDZCardType.Spades;

    // Timer ids, the numbers the handlers set
    public const byte IDI_OUT_CARD = DA_SceneRuntime.IDI_OUT_CARD;
    public const byte IDI_START_GAME = DA_SceneRuntime.IDI_START_GAME;
    /// <summary>
    /// The same timer id has different names here, in DA_TimerID, DA_TimeDefine and SceneClockType.
    /// For example, IDI_OUT_CARD, IDT_OUT_CARD, IDI_OPERATE_CARD and ChupaiDengpai are one id, so
    /// search by the DA_SceneRuntime name to find every user of a timer.
    /// </summary>
    public const byte IDI_WAIT_SUBGAMEOVER = DA_SceneRuntime.IDI_SHOW_A;
    public const byte IDI_WAIT_CLEARINGUI = DA_SceneRuntime.IDI_SHOW_CIA;
    public const byte IDI_STUSTEE_CARD = DA_SceneRuntime.IDI_AUTO_CARD;
    public const byte IDI_PASS_OUT_CARD = DA_SceneRuntime.IDI_AUTO_PASS;
    public const byte IDI_DISPATCH_CARD = DA_SceneRuntime.IDI_DISPATCH_CARD;
    public const byte IDI_GAME_END = DA_SceneRuntime.IDI_CONTINUE_GAME;
    public const byte IDI_HIDE_CAED = DA_SceneRuntime.IDI_FINALLY_CARD;

    public const float TIME_DISPATCH = 0.3f;    //flight time of one dealt card
    public const int TIME_OUT_CARD = DA_SceneRuntime.TIME_OUT_CARD;
    public const int TIME_PASS_OUT_CARD = DA_SceneRuntime.TIME_AUTO_PASS;

    /// <summary>
    /// MDM_GF_GAME comes from RoomCmd and the sub ids from DA_CMD_Define. A frame header carries
    /// one main id and one sub id, as laid out in NetworkManager.
    /// </summary>
    public const short MDM_GF_GAME = RoomCmd.MDM_GF_GAME;
    public const short SUB_C_OUT_CARD = DA_CMD_Define.SUB_C_OUT_CARD;
    public const short SUB_C_PASS_CARD = DA_CMD_Define.SUB_C_PASS_CARD;
    /// <summary>
    /// The names are shifted against DA_CMD_Define: SUB_C_LIANG_CARD is its SUB_C_SHOW_CARD, while
    /// SUB_C_SHOW_CARD here is its SUB_C_SHOW_CI_CARD. The same name therefore means different
    /// commands in the two classes.
    /// </summary>
    public const short SUB_C_LIANG_CARD = DA_CMD_Define.SUB_C_SHOW_CARD;
    public const short SUB_C_FAN_CARD = DA_CMD_Define.SUB_C_FAN_CARD;
    public const short SUB_C_SHOW_CARD = DA_CMD_Define.SUB_C_SHOW_CI_CARD;
    public const short SUB_C_PASS_SHOW_CARD = DA_CMD_Define.SUB_C_PASS_SHOW_CARD;
    public const short SUB_C_TAKE_CARD = DA_CMD_Define.SUB_C_TAKE_CARD;
    public const short SUB_C_AUTOMATISM = DA_CMD_Define.SUB_C_AUTOMATISM;
    public const short SUB_C_PASS_FAN_CARD = DA_CMD_Define.SUB_C_PASS_FAN_CARD;
}

/// <summary>
/// Constants of the friend-room handler (DaAFriendResolveData).
/// </summary>
public class DA_GameDefine
{
    /// <summary>
    /// These use the same sources as DA_GameDefin's GAME_PLAYER, MAX_COUNT and INVALID_CHAIR, so
    /// both classes always agree.
    /// </summary>
    public const byte GAME_PLAYER = DA_SceneRuntime.GAME_PLAYER;
    public const byte GAME_HAND_COUNT = DA_SceneRuntime.MAX_COUNT;
    public const int INVALID_CHAIR = DA_SceneRuntime.INVALID_CHAIR;

    public const byte GAME_SCENE_FREE = DA_CMD_Define.GAME_SCENE_FREE;
    /// <summary>
    /// The names also differ from DA_CMD_Define: GAME_SCENE_PLAY is its GAME_SCENE_SEND_CARD, and
    /// GAME_SCENE_RECONNECT is its GAME_SCENE_PLAY.
    /// </summary>
    public const byte GAME_SCENE_PLAY = DA_CMD_Define.GAME_SCENE_SEND_CARD;
    public const byte GAME_SCENE_RECONNECT = DA_CMD_Define.GAME_SCENE_PLAY;
    /// <summary>
    /// These scenes come from DA_SceneRuntime's GS_ states. GAME_SCENE_BANKER equals
    /// DA_GameDefin.GAME_STATUS_PLAY.
    /// </summary>
    public const byte GAME_SCENE_SHOW_A = DA_SceneRuntime.GS_ShowZhuA;
    public const byte GAME_SCENE_FAN_A = DA_SceneRuntime.GS_FanA;
    public const byte GAME_SCENE_SHOW_CI_A = DA_SceneRuntime.GS_ShowCiA;
    public const byte GAME_SCENE_BANKER = DA_SceneRuntime.GS_Playing;

    /// <summary>
    /// DA_PassCardTime2 aliases TIME_FINALLY_CARD, whereas DA_GameDefin's pass time aliases
    /// TIME_AUTO_PASS.
    /// </summary>
    public const int DA_WaitOutCardTime2 = DA_SceneRuntime.TIME_OUT_CARD;
    public const int DA_WaitSHOWCardTime2 = DA_SceneRuntime.TIME_SHOW_A;
    public const int DA_PassCardTime2 = DA_SceneRuntime.TIME_FINALLY_CARD;

    /// <summary>
    /// The enum values are cast to byte in a constant expression, so this compiles only while those
    /// DA_CardType values fit in a byte.
    /// </summary>
    public const byte CT_BOMB_TONGHUA = (byte)DA_CardType.CT_BOMB;
    public const byte CT_BOMB_THREEAA11 = (byte)DA_CardType.CT_RED_SCREEN;
}

/// <summary>
/// Timer ids of the friend-room handler; same numbers as DA_GameDefin's.
/// </summary>
public class DA_TimerID
{
    /// <summary>
    /// IDT_SHOW_CARD and DA_GameDefin.IDI_WAIT_SUBGAMEOVER are both IDI_SHOW_A, and IDT_AUTOMATIC
    /// and IDI_STUSTEE_CARD are both IDI_AUTO_CARD.
    /// </summary>
    public const byte IDT_OUT_CARD = DA_SceneRuntime.IDI_OUT_CARD;
    public const byte IDT_SHOW_CARD = DA_SceneRuntime.IDI_SHOW_A;
    public const byte IDT_SHOW_CARD_A = DA_SceneRuntime.IDI_SHOW_CIA;
    /// <summary>
    /// This one uses IDI_FAN_CARD, an id that DA_GameDefin has no name for.
    /// </summary>
    public const byte IDT_SHOW_CARD_Ci = DA_SceneRuntime.IDI_FAN_CARD;
    public const byte IDT_AUTOMATIC = DA_SceneRuntime.IDI_AUTO_CARD;
    public const byte IDT_PASS_CARD = DA_SceneRuntime.IDI_FINALLY_CARD;
}

public class DA_TimeDefine
{
    /// <summary>
    /// One more alias of IDI_OUT_CARD.
    /// </summary>
    public const byte IDI_OPERATE_CARD = DA_SceneRuntime.IDI_OUT_CARD;
}

public class DA_GAME_STATUS
{
    /// <summary>
    /// Same value as DA_GameDefin.GAME_STATUS_FREE.
    /// </summary>
    public const byte GAME_SCENE_FREE = DA_SceneRuntime.GS_Free;
}

/// <summary>
/// Timer ids DA_SceneOutCardUI sets: 出牌托管 (auto play) and 出牌等牌 (turn countdown).
/// </summary>
public class SceneClockType
{
    public const byte ChupaiTuoguan = DA_SceneRuntime.IDI_AUTO_CARD;
    /// <summary>
    /// ChupaiDengpai has the same id as DA_GameDefin.IDI_OUT_CARD, and ChupaiTuoguan the same as
    /// IDI_STUSTEE_CARD.
    /// </summary>
    public const byte ChupaiDengpai = DA_SceneRuntime.IDI_OUT_CARD;
}

/// <summary>
/// Seat states compared with Player_Data.State: sitting (waiting to get ready), ready, playing, offline.
/// </summary>
public class SceneUserState
{
    /// <summary>
    /// Each name is one step off its source: USER_READY_STATE is Define.US_SIT, and
    /// USER_START_STATE is Define.US_READY.
    /// </summary>
    public const byte USER_READY_STATE = Define.US_SIT;
    public const byte USER_START_STATE = Define.US_READY;
    public const byte USER_PLAY_STATE = Define.US_PLAYING;
    public const byte USER_OFFLINE_STATE = Define.US_OFFLINE;
}
