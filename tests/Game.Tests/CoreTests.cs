using System.IO;
using System.Text;
using UnityEngine;
using WelteRo;
using Xunit;

public class CoreTests
{
    static string Data() => Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N"));

    /// <summary>A timer that takes itself out in its callback (as GDY_UI_Center and the lobby countdowns do) leaves the frame's other timers firing.</summary>
    [Fact]
    public void TimerRemovingItselfLetsTheOthersFire()
    {
        Program.Setup(Data());
        string self = null;
        int mine = 0, other = 0;
        self = TimerManager.AddTimer(0f, c => { mine++; TimerManager.RemoveTimer(self); });
        TimerManager.AddTimer(0f, c => other++);
        Engine.Step();
        Assert.Equal((1, 1), (mine, other));
    }

    /// <summary>A user entering the room: the fixed record, padded to 4, then the descriptor blocks (CRecvPacketHelper, DataConvert) carry the nickname.</summary>
    [Fact]
    public void UserEnterReadsTheNicknameBlock()
    {
        var nick = Encoding.UTF8.GetBytes("小鱼");
        var body = new ByteBuffer();
        body.WriteShort(3); body.WriteShort(0); body.WriteInt(4321);
        body.WriteBytes(new byte[24]); body.WriteShort(-1); body.WriteShort(-1); body.WriteBytes(new byte[272]);
        body.WriteShort((short)nick.Length); body.WriteShort(LobbyCmd.DTP_USER_NICKNAME); body.WriteBytes(nick);
        var payload = body.ToBytes();
        var frame = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(frame, (short)(8 + payload.Length), (short)MDM.MDM_GR_USER, (short)SUB_GR_USER.SUB_GR_USER_ENTER);
        frame.WriteBytes(payload);
        RoomResolveData.Instance.ResolveDataInfo(frame.ToBytes());
        Assert.Equal("小鱼", Player.Instance.FindRoomUserById(4321).szNickName);
    }

    /// <summary>The shipped define table, loaded by GameDefine as Global does at start, gives the voice recorder its limits.</summary>
    [Fact]
    public void DefineTableGivesTheVoiceLimits()
    {
        Program.Setup(Data());
        GameDefine.load();
        Assert.Equal((15f, 1), (VoiceRecordPlayMgr.Instance.MaxRecordDur, VoiceRecordPlayMgr.Instance.CacheSpaceLimit));
    }

    /// <summary>The round's state machine (WelteRoGame) goes from Init to Gaming, and freezing the round pauses every fish until it is left.</summary>
    [Fact]
    public void FishingRoundFreezesAndResumes()
    {
        World.Start();
        World.Until(() => World.InScene("Login"), 5);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Fishing");
        Assert.True(World.Until(() => WelteRoScene.Instance?._welteRoGame.GetCurStateID() == WelteRoGame.State.Gaming, 5));
        var game = WelteRoScene.Instance._welteRoGame;
        game.GameInFreeze(true);
        Assert.True(FishMoveMotorBase.AllPaused);
        game.GameInFreeze(false);
        Assert.Equal((WelteRoGame.State.Gaming, false), (game.GetCurStateID(), FishMoveMotorBase.AllPaused));
    }

    /// <summary>A friend-room request (CMD_GR_CreateRoom.Init) reaches the room server field by field, and its reply comes back parsed with the room's code.</summary>
    [Fact]
    public void CreateRoomRequestIsReadAsWrittenAndItsReplyParsed()
    {
        var name = World.ToHall();
        World.Server.Accounts[name].RoomCards = 4;
        var net = Global.Instance.NetworkManager;
        net.m_CurIp = "127.0.0.1";
        net.m_CurPort = GameServer.Rooms.Endpoints[World.Server].Port;
        bool logged = false;
        int res = -1, code = 0;
        RoomResolveData.Instance._event._eventOnLogonFinish += (r, d) => logged = true;
        Player.Instance.personalRoomData._event._eventOnCreateRoom += (r, e, c) => { res = r; code = c; };
        net.SendConnect(SceneEnum.Scene_Room, NetDetailType.Login);
        Assert.True(World.Until(() => logged, 10));
        RoomResolveData.Instance.SendFriendCreateRoom(2, 3, 8, 5, 1, true);
        Assert.True(World.Until(() => code != 0, 10));
        var room = GameServer.Rooms.ByCode(code);
        Assert.Equal((1, 2, 3, 8, 5, 1, true), (res, room.Kind, room.Cards, room.Times, room.Base, room.Type, room.NeedAgree));
    }

    /// <summary>A prefab from the unpacked package, through Loader.Instance and the bundle cache with its dependency.</summary>
    [Fact]
    public void LoaderGivesAPrefabFromThePackage()
    {
        World.ToLogin();
        GameObject got = null;
        Loader.Instance.LoadPrefab("Fishing", "FishingAudioController", go => got = go);
        Assert.True(World.Until(() => got != null, 5));
        Assert.Equal("FishingAudioController(Clone)", got.name);
    }
}
