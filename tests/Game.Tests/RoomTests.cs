// Friend rooms: join by code (found, not found) through the client's own join control; a second player is a plain socket client.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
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

    /// <summary>A code that names no room is answered "not found"; the code of another player's room leads to its DaA table.</summary>
    [Fact]
    public void JoinByCodeReachesTheRoomAnUnknownCodeIsNotFound()
    {
        World.ToHall();
        int code = CreateByOther(out var bob);
        using (bob)
        {
            Assert.Equal(EnterGameByRoomCodeCtrl.EnterRoomRusult.SearchCodeError, Join(code == 99999999 ? 99999998 : 99999999));
            Assert.Equal(0, Player.Instance.personalRoomData.CurRoomCode);
            Assert.Equal(EnterGameByRoomCodeCtrl.EnterRoomRusult.Success, Join(code));
            Assert.Equal(code, Player.Instance.personalRoomData.CurRoomCode);
            Assert.True(World.Until(() => Player.Instance.personalRoomData.IsInPersonalRoom(), 5));
            Assert.True(World.Until(() => World.InScene("DaDaA"), 20), World.Screen());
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

    /// <summary>A player who joined a room finds it, after a new start, in the joined-rooms list and enters it again from there.</summary>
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
}
