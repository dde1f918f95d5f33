// Friend rooms and matches: the personal hub, create, join by the keypad, kick, owner approval, records, re-entering, the match; a second player is a plain socket client.
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using GameServer;
using Xunit;

public class RoomTests
{
    /// <summary>A second player on its own socket: logs on to the friend-room server and creates a room; returns its code.</summary>
    static int CreateByOther(out TcpClient tcp, bool ownerAgrees = false)
    {
        var s = World.Server;
        var bob = new Account { UserId = 50000 + new Random().Next(9999), Name = "bob", NickName = "bob", RoomCards = 1 };
        lock (s.Lock) s.Accounts["bob" + bob.UserId] = bob;
        tcp = new TcpClient("127.0.0.1", Rooms.Endpoints[s].Port) { ReceiveTimeout = 10000 };
        var st = tcp.GetStream();
        Send(st, 1, 4, new Body().Int(0).Int(0).Int(0).Int(bob.UserId).Str("", 33).Zero(3));
        Send(st, 14, 100, new Body().Byte(1).Zero(3).Int(1).Int(4).Int(0).Byte(0).Zero(3).Byte(ownerAgrees ? 1 : 0).Zero(3));
        var body = Await(st, 14, 100);
        Assert.Equal(1, body.ReadInt32());
        body.ReadBytes(128);
        Assert.Equal(0, bob.RoomCards);
        return body.ReadInt32();
    }

    static BinaryReader Await(NetworkStream st, int main, int sub)
    {
        for (var r = new BinaryReader(st); ;)
        {
            int size = r.ReadUInt16(); r.ReadUInt16(); int m = r.ReadInt16(), s = r.ReadInt16();
            var body = r.ReadBytes(size - 8);
            if (m == main && s == sub) return new BinaryReader(new MemoryStream(body));
        }
    }

    static void Send(NetworkStream st, int main, int sub, Body b)
    {
        var w = new BinaryWriter(st);
        w.Write((ushort)(8 + b.Length)); w.Write((byte)0); w.Write((byte)65); w.Write((short)main); w.Write((short)sub); w.Write(b.ToArray());
    }

    static EnterGameByRoomCodeCtrl.EnterRoomRusult? Join(int code)
    {
        EnterGameByRoomCodeCtrl.EnterRoomRusult? res = null;
        Global.Instance.enterRoomCtrl._event._eventOnResult += r => res = r;
        Global.Instance.enterRoomCtrl.EnterRoom(code);
        World.Until(() => res != null, 15);
        return res;
    }

    /// <summary>Job 3: the keypad of the join screen: a code that names no room is answered "not found" and the keypad is
    /// cleared and works again (backspace, clear); the eighth digit of another player's room code leads to its DaA table.</summary>
    [Fact]
    public void JoinByCodeReachesTheRoomAnUnknownCodeIsNotFound()
    {
        World.ToHall();
        int code = CreateByOther(out var bob);
        using (bob)
        {
            OpenHub().OnBnClickJoinRoom();
            const string pad = "UGUIManager/Panel2/FrameInputRoomNum(Clone)/_elemKeyboard/_lstKeys";
            Assert.True(World.Until(() => World.Shown(pad), 10), World.Screen());
            var keys = Program.FindPath(pad).GetComponentsInChildren<Elem_KeyboardKey>(); // 1-9, clear, 0, backspace (their buttons' inspector wiring)
            void Press(string s) { foreach (var c in s) keys[c == 'C' ? 9 : c == 'B' ? 11 : c == '0' ? 10 : c - '1'].OnBnClick(); }
            var res = new System.Collections.Generic.List<EnterGameByRoomCodeCtrl.EnterRoomRusult>();
            Global.Instance.enterRoomCtrl._event._eventOnResult += res.Add;
            var wrong = Enumerable.Range(1, 9).Select(d => (99999990 + d).ToString()).First(c => Rooms.ByCode(int.Parse(c)) == null);
            Press("123C" + wrong[..6] + "5B" + wrong[6..]);
            Assert.True(World.Until(() => res.Count == 1, 10));
            Assert.Equal(EnterGameByRoomCodeCtrl.EnterRoomRusult.SearchCodeError, res[0]);
            Assert.True(World.Until(() => World.Screen(Box).Contains("找不到该房间号"), 5), World.Screen());
            Assert.Equal(0, Player.Instance.personalRoomData.CurRoomCode);
            Press(code.ToString());
            Assert.True(World.Until(() => World.InScene("DaDaA") && Player.Instance.personalRoomData.IsInPersonalRoom(), 20), World.Screen());
            Assert.Equal(code, Player.Instance.personalRoomData.CurRoomCode);
        }
    }

    /// <summary>The owner kicks a player: the player is told (close-room message) and goes back to the hall.</summary>
    [Fact]
    public void KickedPlayerIsToldAndSentBack()
    {
        World.ToHall();
        int code = CreateByOther(out var bob);
        using (bob)
        {
            Assert.Equal(EnterGameByRoomCodeCtrl.EnterRoomRusult.Success, Join(code));
            Assert.True(World.Until(() => World.InScene("DaDaA"), 20));
            Send(bob.GetStream(), 14, 106, new Body().Int(Player.Instance.dwUserID).Int(Player.Instance.personalRoomData.TableId));
            const string box = "GlobalObj/Message(Clone)/Canvas/Panel_Msg/MsgDialog(Clone)";
            Assert.True(World.Until(() => World.Screen(box).Contains("你被房主踢出了房间"), 5), World.Screen());
            World.Run("click " + box + "/Know");
            Assert.True(World.Until(World.InHall, 20), World.Screen());
        }
    }

    /// <summary>In a room where the owner approves seats, the joining player reaches the table once the owner agrees (14/102, 14/104).</summary>
    [Fact]
    public void OwnerApprovesTheSeat()
    {
        World.ToHall();
        int code = CreateByOther(out var bob, true);
        using (bob)
        {
            Assert.Equal(EnterGameByRoomCodeCtrl.EnterRoomRusult.Success, Join(code));
            var req = Await(bob.GetStream(), 14, 102);
            Assert.Equal(Player.Instance.dwUserID, req.ReadInt32());
            Assert.False(World.InScene("DaDaA"));
            Send(bob.GetStream(), 14, 104, new Body().Int(Player.Instance.dwUserID).Int(req.ReadInt32()).Int(req.ReadInt32()).Byte(1).Zero(3));
            Assert.True(World.Until(() => World.InScene("DaDaA"), 20), World.Screen());
        }
    }

    /// <summary>Job 6: a player who joined a room finds it, after a new start, in the hub's joined-rooms list (1/609) and enters it again from there.</summary>
    [Fact]
    public void JoinedRoomIsListedAndReEntered()
    {
        var name = World.ToHall();
        int code = CreateByOther(out var bob);
        using (bob)
        {
            Assert.Equal(EnterGameByRoomCodeCtrl.EnterRoomRusult.Success, Join(code));
            World.ToHall(name);
            var data = Player.Instance.personalRoomData;
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.FriendRoomJoinedRecord);
            Assert.True(World.Until(() => data.DictRecordJoined.ContainsKey(code), 10));
            var rec = data.DictRecordJoined[code];
            data.CurRoomCode = code;
            Global.Instance.enterRoomCtrl.EnterRoom(rec.szLogonUri, rec.dwRoomPort, rec.dwKindID);
            Assert.True(World.Until(() => World.InScene("DaDaA") && data.IsInPersonalRoom(), 20), World.Screen());
        }
    }

    const string Hub = "UGUIManager/Panel1/FramePersonalHall(Clone)", Box = "UGUIManager/Panel3/FrameMessageBox(Clone)/_msgbox";

    const string DaAHall = "Canvas_Lobby/Panel/Panel_Main/Hall_DA(Clone)/";

    /// <summary>From the hall's DaA icon to the DaA hall, then its mode button.</summary>
    static void DaAMode(string button)
    {
        const string game = "Canvas_Lobby/Panel/Panel_Main/Center/Panel_Game/";
        const string icon = game + "GameList/Icon_DaA(Clone)";
        Assert.True(World.Until(() => World.Shown(icon), 10), World.Screen());
        World.Run("click " + icon);
        Assert.True(World.Until(() => World.Shown(DaAHall + "Mode/" + button), 10), World.Screen());
        World.Run("click " + DaAHall + "Mode/" + button);
    }

    /// <summary>The personal hub through the DaA hall's room button.</summary>
    static FramePersonalHall OpenHub()
    {
        DaAMode("Button_2");
        Assert.True(World.Until(() => World.Shown(Hub), 10), World.Screen());
        return Program.FindPath(Hub).GetComponent<FramePersonalHall>();
    }

    /// <summary>Share for a room card from the share-or-buy box: the share succeeds, the server grants a card (1/611).</summary>
    static void ShareForCard(Action open)
    {
        cn.sharesdk.unity3d.ShareSDK.Given = cn.sharesdk.unity3d.ResponseState.Success;
        try
        {
            open();
            Assert.True(World.Until(() => World.Shown(Box) && World.Screen(Box).Contains("分享得房卡"), 10), World.Screen());
            World.Run("click " + Box + "/_btnConfirm");
            Assert.True(World.Until(() => Player.Instance.currency[CurrencyType.RoomCard] == 1, 10));
        }
        finally { cn.sharesdk.unity3d.ShareSDK.Given = cn.sharesdk.unity3d.ResponseState.Cancel; }
    }

    /// <summary>Job 1: the hub shows the player's face and room cards; sharing for cards adds the granted card to the counter.</summary>
    [Fact]
    public void PersonalHubShowsCardsAndSharesForOne()
    {
        var me = World.ToHall();
        var hub = OpenHub();
        Assert.Contains(me, World.Screen(Hub + "/_elemPlayerFace"));
        Assert.Contains("\"0\"", World.Screen(Hub + "/_elemRoomCardCount"));
        ShareForCard(hub.OnBnClickCardAdd);
        Assert.True(World.Until(() => World.Screen(Hub + "/_elemRoomCardCount").Contains("\"1\""), 5), World.Screen(Hub));
    }

    /// <summary>Job 2: too few room cards shows the share-or-buy box; with the card the room is created (one card spent) and the
    /// creator reaches its DaA table holding the new room's code.</summary>
    [Fact]
    public void CreateRoomNeedsACardThenReachesTheTable()
    {
        World.ToHall();
        OpenHub().OnBnClickCreateRoom();
        const string path = "UGUIManager/Panel2/FrameCreateRoom(Clone)";
        Assert.True(World.Until(() => World.Shown(path + "/_lstToggle/_prefabToggle(Clone)"), 10), World.Screen());
        Program.FindPath(path + "/_lstToggle/_prefabToggle(Clone)").GetComponent<Elem_RoomCreateToggle>().OnToggleValueChanged(); // the toggle's inspector wiring
        Assert.True(World.Until(() => World.Shown(path + "/_contentRoot/PersonalContent_DaA(Clone)"), 10), World.Screen());
        var create = Program.FindPath(path).GetComponent<FrameCreateRoom>();
        ShareForCard(create.OnBnClickCreate);
        create.OnBnClickCreate();
        var data = Player.Instance.personalRoomData;
        Assert.True(World.Until(() => World.InScene("DaDaA") && data.IsInPersonalRoom(), 20), World.Screen());
        var room = Rooms.ByCode(data.CurRoomCode);
        Assert.Equal(Player.Instance.dwUserID, room.Owner);
        Assert.Equal(0, World.Server.ById(room.Owner).RoomCards);
    }

    /// <summary>Job 6: a played room is in the hub's history (1/603); its score log (1/605) lists each player's points and is
    /// shared as a picture.</summary>
    [Fact]
    public void HistoryOpensTheRoomScoreLogAndSharesIt()
    {
        World.ToHall();
        int code = CreateByOther(out var bob);
        using (bob)
        {
            var room = Rooms.ByCode(code);
            lock (World.Server.Lock) room.Rounds.Add(new[] { room.Owner, Player.Instance.dwUserID, 0, 0, 0, 7, -7, 0, 0, 0 });
            OpenHub();
            const string item = Hub + "/_frameLog/_lstContent/LogItem_DaA(Clone)(Clone)";
            Assert.True(World.Until(() => World.Shown(item), 10), World.Screen(Hub));
            Program.FindPath(item).GetComponent<Elem_MineLogFrameItem>().OnBnClick();
            const string log = "UGUIManager/Panel2/FrameRoomLog(Clone)";
            var detail = Player.Instance.personalRoomData.lstRecordDetail;
            Assert.True(World.Until(() => World.Shown(log) && detail.Count == 2, 10), World.Screen());
            Assert.Equal(new[] { 7, -7 }, detail.OrderBy(d => d.dwUserID != room.Owner).Select(d => d.dwExScore));
            cn.sharesdk.unity3d.ShareSDK.LastShared = null;
            Program.FindPath(log).GetComponent<FrameRoomLog>().OnBnClickShare();
            Assert.True(World.Until(() => cn.sharesdk.unity3d.ShareSDK.LastShared != null, 5));
        }
    }

    /// <summary>Job 8: the DaA hall's match list offers the match server; joining seats the player at a match table in the DaDaA
    /// scene, and the match panel's clock counts down from the server's time (101/102).</summary>
    [Fact]
    public void MatchJoinedFromTheHallShowsItsClock()
    {
        World.ToHall();
        DaAMode("Button_3");
        const string join = DaAHall + "Match/ItemList/MatchItem(Clone)/Join";
        Assert.True(World.Until(() => World.Shown(join), 10), World.Screen());
        World.Run("click " + join);
        GameMatch match = null;
        Assert.True(World.Until(() => World.InScene("DaDaA") && (match = UnityEngine.Object.FindObjectOfType<GameMatch>()) != null, 20), World.Screen());
        Assert.True(Rooms.MatchPoints.ContainsKey(Player.Instance.dwUserID));
        var clock = match.transform.FindChild("MatchFram/Time/Text").GetComponent<UnityEngine.UI.Text>();
        Assert.True(World.Until(() => clock.text.StartsWith((Rooms.MatchSeconds / 60 - 1).ToString()) || clock.text.StartsWith((Rooms.MatchSeconds / 60).ToString()), 10), clock.text);
    }
}
