// DaA enums used by the scene UI, the rules and the friend-room panels; numbers joined to DA_SceneRuntime where it holds them.
using DRAVOLIN.DaA;
using DRAVOLIN.UI;

/// <summary>
/// Card types of DA_GameLogic.GetCardType, in rank order (DA_SceneRuntime.CT_* hold the same numbers).
/// </summary>
public enum CT_GZ
{
    CT_ERROR = DA_SceneRuntime.CT_ERROR,
    CT_ONLY = DA_SceneRuntime.CT_SINGLE,
    CT_DOUBLE = DA_SceneRuntime.CT_DOUBLE,
    CT_WANG = DA_SceneRuntime.CT_SINGLE_W,
    CT_YIZHIDA = DA_SceneRuntime.CT_DA_A,
    CT_SINGLE_LINE = DA_SceneRuntime.CT_SINGLE_LINK,
    CT_DOUBLE_LINE = DA_SceneRuntime.CT_DOUBLE_LINK,
    CT_THREE = DA_SceneRuntime.CT_THREE,
    CT_BOMB_CARD = DA_SceneRuntime.CT_BOMB,
    CT_DOUBLE_WANG = DA_SceneRuntime.CT_BOMB_DOUBLE_W,
    CT_THREE_LINE = DA_SceneRuntime.CT_THREE_LINK,
    CT_BEACH_PLATE = DA_SceneRuntime.CT_BOMB_JIABA,
    CT_DIZHADAN = DA_SceneRuntime.CT_BOMB_ZHENQI,
    CT_ANGUISH = DA_SceneRuntime.CT_BOMB_THREE_W,
    CT_TIANWANG = DA_SceneRuntime.CT_BOMB_TW,
    CT_EIGHT_DA_ER = DA_SceneRuntime.CT_BOMB_DOUBLE_A,
}

public enum DA_SceneStatus
{
    eSS_GAME_STATUS_TRUSTEESHIP = DA_SceneRuntime.GS_Playing,
}

/// <summary>
/// Seat attribute objects: children 3 to 12 of the User_n prefab (4 and 5 are the friend-room extras).
/// </summary>
public enum DA_UserAttributeObjType
{
    eUAOT_OnReady = 0,
    eUAOT_WinOrder = 1,
    eUAOT_ShowCardColor = 2,
    eUAOT_NoOut = 3,
    eUAOT_TimeCount = 6,
    eUAOT_CardCount = 7,
    eUAOT_Offline = 8,
    eUAOT_Auto = 9,
}

public enum DA_MedalType
{
    eMT_MEDAL_COUNT = DA_SceneRuntime.GAME_PLAYER,
}

public enum DA_RoleObjType
{
    eRO_TYPE_0,
    eRO_TYPE_1,
}

public enum TimeCountNormal
{
    eTCN_TEXT,
    eTCN_SECOND,
}

/// <summary>
/// UGUIManager panel holding one chat-bubble node per view seat.
/// </summary>
public enum PannelType
{
    Normal_Chat = UGUIPannel.Panel2,
}

/// <summary>
/// Children of the game window (Panel_GameWnd): 9 is the operation (buttons) frame.
/// </summary>
public enum GameFramTag
{
    FRME_OPER_OUTCARD = 9,
}

public enum DissMissGameState
{
    Refuse = 0,
    Agree = 1,
}

/// <summary>
/// Win types of CMD_S_GameEnd: 0 draw, 1 to 3 wins, above 3 losses.
/// </summary>
public enum Gameresult
{
    Gameresult_NULL = 0,
    Gameresult_LandWin_Three = 3,
}

public enum EClearingType
{
    Clearing_win,
    Clearing_lose,
    Clearing_max,
}

public enum EGameData
{
    GameData_PlayerNum = DA_SceneRuntime.GAME_PLAYER,
}

public static class GameBase
{
    public enum GameCharirStatus
    {
        PlayerStatusLogind = PlayerState.Free,
        PlayerStatusAgreeGame = PlayerState.Ready,
        PlayerStatusOffLine = PlayerState.OffLine,
    }
}

/// <summary>
/// Loading dialog kinds (LoadingDialog.Show): 1 is the match waiting view.
/// </summary>
public enum LOADING_TYPE
{
    LOADING_MATCH_SITDOWN = 1,
}

public enum ENTERNEEDGOLD
{
    NOENOUGH = 0,
}
