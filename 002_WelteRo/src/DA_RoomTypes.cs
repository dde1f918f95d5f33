// Names the DaA code uses for Player.m_SceneType (1 friend, 2 gold, 4 match, as Define holds them) and the play threshold.
using DRAVOLIN.DaA;

public class PublicDefine
{
    public const int SUBGAME_PERSONAL = Define.m_SceneTypeFriend;
    public const int SUBGAME_GOLD = Define.m_GameType;
    public const int SUBGAME_MATCH = Define.m_SceneTypeMatch;
    public const byte GAME_PLAY = DA_SceneRuntime.GS_SendCard;    //first in-game status
}

public class GameConstData
{
    public const int SCENE_ROOM = Define.m_SceneTypeFriend;
    public const int SCENE_MATCH = Define.m_SceneTypeMatch;
}

public class SysConfig
{
    public const int NEW_ROOM_MATCH = Define.m_SceneTypeMatch;
}

public enum KKGameType
{
    TYPE_PERSONALROOM = Define.m_SceneTypeFriend,
    TYPE_TABLE = Define.m_GameType,
    TYPE_DOUDIZHULMATCH = Define.m_SceneTypeMatch,
}

public enum EnumRoomType
{
    HALL_FRIEND = Define.m_SceneTypeFriend,
    NORMAL_MATCH = Define.m_SceneTypeMatch,
}
