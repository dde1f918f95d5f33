// GDY names used by the packet handler, prefab cache and table UI; numbers joined to GDY_Cmd, GDY_CardType and SceneType_GDY.

/// <summary>
/// Server sub commands under MDM_GF_GAME.
/// </summary>
public enum SUB_S
{
    S_GAME_START = GDY_Cmd.SUB_S_GAME_START,
    S_NOTIFY_OUTCARD = GDY_Cmd.SUB_S_OUT_CARD,
    S_NOTIFY_PASS = GDY_Cmd.SUB_S_PASS_CARD,
    S_GAME_END = GDY_Cmd.SUB_S_GAME_END,
    S_REQUEST_RESULT = GDY_Cmd.SUB_S_UPDATE_TOTAL,
}

/// <summary>
/// Skill effects of GDY_Prefab.FindEffect, indexed as GDY_UI_Main maps the card kinds 3, 4, 5, 7, 9.
/// </summary>
public enum GDY_skill
{
    Gdy_shunza = 0,
    Gdy_liandui = 1,
    Gdy_ruanzha = 3,
    Gdy_yingzha = 4,
    Gdy_huojian = 5,
}

public class EGDYCardKind
{
    public const int GDYCardKind_Error = GDY_CardType.CT_ERROR;
}

/// <summary>
/// Table state in which the waiting and ready effects show: seated, no round running.
/// </summary>
public class App_GameScene_State
{
    public const SceneType_GDY InGame = SceneType_GDY.Free;
}

public class eGameState_SK
{
    public const SceneType_GDY GAME_STATE_PLAY = SceneType_GDY.Play;
}
