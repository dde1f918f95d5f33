// Stand-in for the game server's friend rooms: hall room-code search and records (1/602-611), the room requests (main 14), room cards.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace GameServer
{
    public partial class Account { public int RoomCards; public bool CardShared; }

    /// <summary>A friend room: 8-digit code, owner, rule, its table, members and one score line per round; kept for the records once closed.</summary>
    public class FriendRoom
    {
        public int Code, Owner, Kind, Times, Base, Type, Cards, Table, Scene = 606;
        public bool NeedAgree, Closed;
        public string OwnerName, Created = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public byte[] Rule; // the owner's rule message (14/110) as sent
        public Endpoint Ep;
        public readonly List<int> Joined = new List<int>();
        public readonly List<int[]> Rounds = new List<int[]>(); // user ids (5) then points (5)
        public readonly Dictionary<int, byte[]> Pending = new Dictionary<int, byte[]>(); // user → held sit request
    }

    public static class Rooms
    {
        public const int Players = 5;
        public static readonly List<FriendRoom> All = new List<FriendRoom>();
        static readonly Random Rng = new Random();

        public static FriendRoom ByCode(int code, bool open = true) => All.FirstOrDefault(r => r.Code == code && !(open && r.Closed));
        public static FriendRoom ForTable(Endpoint ep, int table) => All.FirstOrDefault(r => r.Ep == ep && r.Table == table && !r.Closed);
        static readonly Dictionary<Session, FriendRoom> Current = new Dictionary<Session, FriendRoom>();
        /// <summary>The open room this connection created or joined last.</summary>
        public static FriendRoom Of(Session s) => Current.TryGetValue(s, out var r) && !r.Closed ? r : null;

        /// <summary>Each server's friend-room endpoint (a DaA room where clients sit by request); its port goes in the server list as room type 4.</summary>
        public static readonly Dictionary<Server, Endpoint> Endpoints = new Dictionary<Server, Endpoint>();

        /// <summary>Each server's match endpoint (a DaA room, server type 4 in the list); entrants' match points by user id.</summary>
        public static readonly Dictionary<Server, Endpoint> Matches = new Dictionary<Server, Endpoint>();
        public static readonly Dictionary<int, int> MatchPoints = new Dictionary<int, int>();
        public static int MatchSeconds = 1800, MatchPrize = 10000;

        /// <summary>The 2/103 records of the friend-room server (server type 1, room type 4) and the match server (server type 4)
        /// beside the DaA gold rooms; the address is the loopback one, as the client reads it byte by byte.</summary>
        public const int Kind = DaARoom.Kind;
        public static byte[] ServerRecords(Server s)
        {
            var b = new Body();
            int addr = BitConverter.ToInt32(IPAddress.Loopback.GetAddressBytes(), 0);
            foreach (var (ep, i, type, room) in new[] { (Endpoints[s], 3, 1, 4), (Matches[s], 4, 4, 1) })
                b.Short(i).Short(Kind).Short(Kind * 10 + i).Short(0).Short(ep.Port).Short(0).Int(addr).Int(ep.Sessions.Count)
                 .Str(room == 4 ? "好友房" : "比赛场", 32).Int(0).Int(500).Int(type).Str("", 100).Str(IPAddress.Loopback.ToString(), 32).Byte(room).Zero(3);
            return b.ToArray();
        }

        public static void Register(Server s)
        {
            var ep = Endpoints[s] = DaARoom.Open(s, 1, true);
            Attach(s, ep, () => DaARoom.Table(ep, -1, 1).Id);
            Match(s, Matches[s] = DaARoom.Open(s, 1, true));
            var h = s.Hall;
            h.On(1, 602, (c, f) =>
            {
                var r = ByCode(f.Reader().ReadInt32());
                c.Send(1, 602, new Body().Int(r?.Scene ?? 0).Int(r == null ? 0 : 1).Int(r?.Ep.Port ?? 0).Str(r == null ? "" : Host(c), 128));
            });
            h.On(1, 603, (c, f) =>
            {
                int uid = f.Reader().ReadInt32();
                foreach (var r in All.Where(r => r.Rounds.Count > 0 && r.Rounds.Any(x => Array.IndexOf(x, uid, 0, Players) >= 0)))
                    c.Send(1, 603, new Body().Int(r.Kind).Int(r.Times).Int(r.Code).Int(Total(r, uid)).Int(0).Int(r.Scene).Int(Total(r, uid))
                        .Str("", 200).Str(r.OwnerName, 50).Str(r.Created, 20).Zero(2));
                c.Send(1, 604);
            });
            h.On(1, 605, (c, f) =>
            {
                var rd = f.Reader(); rd.ReadInt32();
                var r = ByCode(rd.ReadInt32(), false);
                foreach (int uid in r == null ? new int[0] : r.Rounds.SelectMany(x => x.Take(Players)).Where(u => u != 0).Distinct())
                {
                    var last = r.Rounds.Last(x => Array.IndexOf(x, uid, 0, Players) >= 0);
                    c.Send(1, 605, new Body().Int(Total(r, uid)).Int(last[Players + Array.IndexOf(last, uid, 0, Players)]).Int(0).Int(uid)
                        .Int(r.Times).Int(r.Kind).Int(r.Base).Int(Total(r, uid)).Str("", 200).Str(s.ById(uid)?.NickName, 32));
                }
                c.Send(1, 606);
            });
            h.On(1, 607, (c, f) => List(c, f, 607));
            h.On(1, 609, (c, f) => List(c, f, 609));
            h.On(1, 611, (c, f) =>
            {
                var a = s.ById(f.Reader().ReadInt32());
                int res = a == null || a.CardShared ? 1 : 0;
                if (res == 0) { a.CardShared = true; a.RoomCards++; }
                c.Send(1, 611, new Body().Int(res).Int(a?.RoomCards ?? 0).Int((int)(a?.Gold ?? 0)));
            });
        }

        static string Host(Session c) => ((IPEndPoint)c.Tcp.Client.LocalEndPoint).Address.ToString();
        static int Total(FriendRoom r, int uid) => r.Rounds.Sum(x => { int i = Array.IndexOf(x, uid, 0, Players); return i < 0 ? 0 : x[Players + i]; });

        /// <summary>Created (owner) or joined rooms of the asking user, one record a message, then the end message.</summary>
        static void List(Session c, Frame f, int sub)
        {
            int uid = f.Reader().ReadInt32();
            foreach (var r in All.Where(r => !r.Closed && (sub == 607 ? r.Owner == uid : r.Joined.Contains(uid))))
                c.Send(1, sub, new Body().Int(r.Code).Int(r.Kind).Int(r.Times).Int(r.Ep.Port).Int(r.Type).Int(r.Scene).Byte(r.NeedAgree ? 1 : 0)
                    .Str(r.Created, 20).Str("DaA", 32).Str(r.OwnerName, 32).Str(Host(c), 128).Zero(3));
            c.Send(1, sub + 1);
        }

        /// <summary>Adds the friend-room requests (main 14) to a room endpoint; the table for a new room comes from freeTable.</summary>
        public static void Attach(Server s, Endpoint ep, Func<int> freeTable)
        {
            ep.Handlers.TryGetValue(2 << 16 | 1, out var sit);
            ep.Handlers.TryGetValue(101 << 16 | 1, out var scene);
            var closed = ep.Closed;
            ep.Closed = c => { closed?.Invoke(c); Current.Remove(c); };
            ep.On(14, 100, (c, f) =>
            {
                var rd = f.Reader();
                int kind = rd.ReadByte(); rd.ReadBytes(3);
                int cards = rd.ReadInt32(), times = rd.ReadInt32(), bas = rd.ReadInt32(), type = rd.ReadByte(); rd.ReadBytes(3);
                bool agree = rd.ReadByte() != 0;
                var a = s.ById(c.UserId);
                if (a == null || a.RoomCards < cards)
                {
                    c.Send(14, 100, new Body().Int(0).Str(a == null ? "未登录" : "房卡不足", 128).Int(0));
                    return;
                }
                a.RoomCards -= cards;
                int code;
                do code = Rng.Next(10000000, 100000000); while (ByCode(code) != null);
                var r = new FriendRoom { Code = code, Owner = a.UserId, OwnerName = a.NickName, Kind = kind, Times = times, Base = bas, Type = type, Cards = cards, NeedAgree = agree, Table = freeTable(), Ep = ep };
                All.Add(r);
                Current[c] = r;
                c.Send(14, 100, new Body().Int(1).Str("", 128).Int(code));
                Info(c, r);
                SitFree(c, r, sit);
            });
            ep.On(14, 101, (c, f) =>
            {
                var r = ByCode(f.Reader().ReadInt32());
                string err = r == null || r.Ep != ep ? "房间不存在" : r.Joined.Count + 1 >= Players && !r.Joined.Contains(c.UserId) && r.Owner != c.UserId ? "房间人数已满" : null;
                c.Send(14, 101, new Body().Int(err == null ? 0 : 1).Short(0).Str(err ?? "", 128));
                if (err != null) return;
                if (r.Owner != c.UserId && !r.Joined.Contains(c.UserId)) r.Joined.Add(c.UserId);
                Current[c] = r;
                Info(c, r);
                if (r.NeedAgree && r.Owner != c.UserId) AskOwner(s, c, r, Free(r)); else SitFree(c, r, sit);
            });
            ep.On(14, 104, (c, f) =>
            {
                var rd = f.Reader();
                int target = rd.ReadInt32(); rd.ReadInt32(); rd.ReadInt32();
                bool yes = rd.ReadByte() != 0;
                var r = Of(c);
                if (r == null || r.Owner != c.UserId || !r.Pending.TryGetValue(target, out var req)) return;
                r.Pending.Remove(target);
                var t = ep.Sessions.FirstOrDefault(x => x.UserId == target);
                if (t == null) return;
                // Seated now: the scene request the player sent on joining is answered.
                if (yes) { sit?.Invoke(t, new Frame { Main = 2, Sub = 1, Body = req }); scene?.Invoke(t, new Frame { Main = 101, Sub = 1, Body = new byte[1] }); }
                else t.Send(2, 103, new Body().Str("房主拒绝了你的入座请求", 256));
            });
            ep.On(14, 105, (c, f) => { if (Of(c) is FriendRoom r && r.Owner == c.UserId) Dissolve(s, r); });
            // The owner's leave request (100/11) before the first round dissolves the room at once; later it opens the table's vote.
            ep.Handlers.TryGetValue(DaARoom.MainGame << 16 | 11, out var leave);
            ep.On(DaARoom.MainGame, 11, (c, f) =>
            {
                if (Of(c) is FriendRoom r && r.Owner == c.UserId && r.Rounds.Count == 0 && DaARoom.T(c)?.State == 0) Dissolve(s, r); else leave?.Invoke(c, f);
            });
            ep.On(14, 106, (c, f) =>
            {
                int target = f.Reader().ReadInt32();
                var r = Of(c);
                bool ok = r != null && r.Owner == c.UserId && target != c.UserId && r.Joined.Remove(target);
                c.Send(14, 106, new Body().Int(ok ? 0 : 1).Str(ok ? "已踢出该玩家" : "不能踢出该玩家", 128));
                if (!ok) return;
                var t = ep.Sessions.FirstOrDefault(x => x.UserId == target);
                if (t != null) Current.Remove(t);
                t?.Send(10, 103, Message("你被房主踢出了房间", 0x1000)); // close-room notice
            });
            // The in-room record: the finished rounds, then the round in play with no points yet (the client opens the record
            // when a record reaches its current round).
            ep.On(14, 107, (c, f) =>
            {
                var r = Of(c);
                if (r == null) return;
                for (int i = 0; i < r.Rounds.Count; i++) c.Send(100, 121, Record(r.Rounds[i], i));
                c.Send(100, 121, Record(DaARoom.Table(ep, r.Table, 1).Seats.Select(a => a?.UserId ?? 0).Concat(new int[Players]).ToArray(), r.Rounds.Count));
            });
            // Voice talk (2/201: table, chair, "0@" url) goes to the room's other members as 100/304.
            ep.On(2, 201, (c, f) => { if (Of(c) is FriendRoom r) foreach (var m in Members(r).Where(m => m != c)) m.Send(100, 304, f.Body); });
            ep.On(14, 110, (c, f) => { var r = Of(c); if (r != null && r.Owner == c.UserId) r.Rule = f.Body; });
            // Sitting in a room that needs the owner's consent: hold the request and notify the owner (14/102).
            ep.On(2, 1, (c, f) =>
            {
                var r = Of(c);
                if (r == null || !r.NeedAgree || r.Owner == c.UserId) { sit?.Invoke(c, f); return; }
                var rd = f.Reader();
                rd.ReadInt16();
                AskOwner(s, c, r, rd.ReadInt16());
            });
        }

        /// <summary>A round's record (100/121): the seats' user ids, the round's index from 0, their points.</summary>
        public static Body Record(int[] line, int i)
        {
            var b = new Body();
            for (int k = 0; k < Players; k++) b.Int(line[k]);
            b.Int(i);
            for (int k = 0; k < Players; k++) b.Int(line[Players + k]);
            return b;
        }

        static void Dissolve(Server s, FriendRoom r)
        {
            foreach (var t in Members(r)) t.Send(14, 105, new Body().Int(2).Str("房主解散了房间", 128));
            r.Closed = true;
            if (r.Rounds.Count == 0 && s.ById(r.Owner) is Account a) a.RoomCards += r.Cards; // not played yet: the cards go back
        }

        static int Free(FriendRoom r) => Array.FindIndex(DaARoom.Table(r.Ep, r.Table, 1).Seats, a => a == null);
        static Body SitReq(int table, int chair) => new Body().Short(table).Short(chair).Byte(33).Zero(33);

        static void SitFree(Session c, FriendRoom r, Action<Session, Frame> sit)
        {
            int chair = Free(r);
            if (chair >= 0) sit?.Invoke(c, new Frame { Main = 2, Sub = 1, Body = SitReq(r.Table, chair).ToArray() });
        }

        /// <summary>Holds a sit request until the owner agrees (14/104) and shows it to the owner (14/102).</summary>
        static void AskOwner(Server s, Session c, FriendRoom r, int chair)
        {
            var owner = r.Ep.Sessions.FirstOrDefault(x => x.UserId == r.Owner);
            if (owner == null || chair < 0) { c.Send(2, 103, new Body().Str("房主不在房间", 256)); return; }
            r.Pending[c.UserId] = SitReq(r.Table, chair).ToArray();
            owner.Send(14, 102, new Body().Int(c.UserId).Int(r.Table).Int(chair).Byte(0).Str("", 200).Str(s.ById(c.UserId)?.NickName, 32).Zero(3));
        }

        /// <summary>The match: entering (2/1) puts the player at a new table (leaving the one it sat at) and starts the clock; time
        /// (101/102), prizes (2/409, ten 16-byte lines), top ten (2/408, 56-byte lines), own place (2/410 → 2/111). When the time is
        /// up each entrant on line gets its place (2/110), the round's end (101/103) and the match's end (101/104), the top ten their prizes;
        /// the next entry starts a new match.</summary>
        static void Match(Server s, Endpoint ep)
        {
            ep.Handlers.TryGetValue(2 << 16 | 1, out var sit);
            ep.Handlers.TryGetValue(2 << 16 | 3, out var standUp);
            DateTime start = default;
            System.Threading.Timer clock = null; // held here: a timer that nothing holds may be collected before it fires
            ep.On(2, 1, (c, f) =>
            {
                if (start == default)
                {
                    start = DateTime.Now;
                    clock = new System.Threading.Timer(_ =>
                    {
                        lock (s.Lock)
                        {
                            foreach (var x in ep.Sessions.Where(x => MatchPoints.ContainsKey(x.UserId)).ToList()) { x.Send(2, 110, Order(s, x.UserId)); x.Send(101, 103); x.Send(101, 104); }
                            foreach (var (uid, i) in Ranked().Take(10).Select((u, i) => (u, i)))
                                if (s.ById(uid) is Account a) { var p = Prize(i + 1); a.Gold += p.Silver; a.Ingot += p.Ingots; a.Lottery += p.Tickets; }
                            MatchPoints.Clear(); start = default; clock?.Dispose();
                        }
                    }, null, MatchSeconds * 1000, -1);
                }
                MatchPoints.TryAdd(c.UserId, 0);
                c.Send(2, 104);
                if (DaARoom.T(c) != null) standUp?.Invoke(c, f);
                sit?.Invoke(c, new Frame { Main = 2, Sub = 1, Body = SitReq(DaARoom.Table(ep, -1, 1).Id, 0).ToArray() });
                c.Send(101, 102, new Body().Int(MatchSeconds).Int(1).Int(Math.Max(0, MatchSeconds - (int)(DateTime.Now - start).TotalSeconds)));
            });
            ep.On(2, 409, (c, f) =>
            {
                var b = new Body();
                for (int place = 1; place <= 10; place++) { var p = Prize(place); b.Int(place).Int(p.Silver).Int(p.Ingots).Int(p.Tickets); }
                c.Send(2, 409, b);
            });
            ep.On(2, 408, (c, f) =>
            {
                var b = new Body();
                foreach (var (uid, i) in Ranked().Take(10).Select((u, i) => (u, i)))
                    b.Int(uid).Int(uid).Int(0).Int(MatchPoints[uid]).Int(i + 1).Byte(ep.Sessions.Any(x => x.UserId == uid) ? 2 : 0).Byte(0).Str(s.ById(uid)?.NickName, 32).Zero(2);
                c.Send(2, 408, b);
            });
            ep.On(2, 410, (c, f) => c.Send(2, 111, Order(s, c.UserId)));
        }

        /// <summary>The prize of a place in the top ten: silver falling with the place, ingots for the first three, lottery tickets.</summary>
        static (int Silver, int Ingots, int Tickets) Prize(int place) => (MatchPrize / place, place <= 3 ? 4 - place : 0, 11 - place);

        /// <summary>An entrant's match points and place (the record of 2/110 and 2/111).</summary>
        public static Body Order(Server s, int uid) =>
            new Body().Int(uid).Int(uid).Int(0).Int(MatchPoints.GetValueOrDefault(uid)).Int(Ranked().IndexOf(uid) + 1).Byte(2).Str(s.ById(uid)?.NickName, 32);

        /// <summary>Chat (2/200 → table members, with both names) and the speaker (2/203, one horn → 10/101 to everyone in the room server).</summary>
        public static void RoomLayer(Server s, Endpoint ep)
        {
            ep.On(2, 200, (c, f) =>
            {
                var rd = f.Reader();
                int len = rd.ReadInt16(); rd.ReadInt16();
                int color = rd.ReadInt32(), from = rd.ReadInt32(), to = rd.ReadInt32(), vip = rd.ReadInt32(), tvip = rd.ReadInt32();
                var text = rd.ReadBytes(len);
                var table = ep.Sessions.Where(x => DaARoom.T(x) != null && DaARoom.T(x) == DaARoom.T(c) || x == c);
                foreach (var m in table.ToList())
                    m.Send(2, 200, new Body().Short(len).Short(0).Int(color).Int(c.UserId).Int(to).Int(vip).Int(tvip).Str(s.ById(c.UserId)?.NickName, 32).Str(s.ById(to)?.NickName, 32).Bytes(text));
            });
            ep.On(2, 203, (c, f) =>
            {
                var rd = f.Reader();
                int len = rd.ReadInt32(), color = rd.ReadInt32(); rd.ReadInt32();
                var text = rd.ReadBytes(len);
                var a = s.ById(c.UserId);
                if (a == null || a.Horns <= 0) return;
                a.Horns--;
                foreach (var m in ep.Sessions.ToList())
                    m.Send(10, 101, new Body().Int(a.UserId).Int(a.Vip).Byte(0).Byte(a.VipDays > 0 ? 1 : 0).Short(len).Int(color).Str(a.NickName, 32).Bytes(text));
            });
        }

        static List<int> Ranked() => MatchPoints.OrderByDescending(kv => kv.Value).ThenBy(kv => kv.Key).Select(kv => kv.Key).ToList();

        static IEnumerable<Session> Members(FriendRoom r) => r.Ep.Sessions.Where(x => Of(x) == r).ToList();

        /// <summary>A system message (10/103): type flags, length, text.</summary>
        public static Body Message(string text, int type)
        {
            var t = System.Text.Encoding.UTF8.GetBytes(text);
            return new Body().Short(type).Short(t.Length).Bytes(t);
        }

        static void Info(Session c, FriendRoom r) =>
            c.Send(14, 103, new Body().Int(r.Code).Int(r.Table).Int(r.Base).Int(r.Times).Int(r.Owner).Int(r.Cards).Int(r.Base).Int(0)
                .Int(r.Rounds.Count).Int(3600).Byte(r.Kind).Byte(r.Type).Byte(r.NeedAgree ? 1 : 0).Str(r.OwnerName, 32));
    }
}
