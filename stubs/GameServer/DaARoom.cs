// Stand-in DaA (打大A) room side: logon, seating (stand-in players fill the empty chairs), scene, deal, the ace waits,
// turns, game end. It judges no rules: it relays what a client sends; stand-in players pass (or lead their lowest card).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace GameServer
{
    /// <summary>One table: five chairs, each a client (Who) or a stand-in player, and the round in play.</summary>
    public class DaATable
    {
        public int Id, Cell, Header, Current = -1, TurnWinner = -1, State, Round, DaAFirst = -1, DaASecond = -1, Played, Turns;
        public byte DaACard;
        public bool Shown, Friend, Match;
        public int[] Total = new int[5], Votes = new int[5];
        public Endpoint Ep;
        public Session[] Who = new Session[5];
        public Account[] Seats = new Account[5];
        public bool[] Ready = new bool[5], Auto = new bool[5];
        public List<byte>[] Hands = Enumerable.Range(0, 5).Select(_ => new List<byte>()).ToArray();
        public byte[] Last = new byte[5];
        public List<byte> Turn = new List<byte>();
        public List<int> WinOrder = new List<int>();
        public int ChairOf(Session ss) => Array.IndexOf(Who, ss);
        public void All(int main, int sub, Body b) { foreach (var w in Who) w?.Send(main, sub, b); }
    }

    public static class DaARoom
    {
        public const int Kind = 606, MainGame = 100;
        public static int DealMs = 15000, WaitMs = 5000, StandInMs = 300, TurnMs = 20000, SeatMs = 1000;
        static readonly Dictionary<Server, List<(Endpoint ep, int cell, string name)>> rooms = new();
        static readonly Dictionary<Endpoint, Dictionary<int, DaATable>> tables = new();
        static readonly HashSet<Endpoint> friend = new();
        static int nextTable, standIns;
        public static Random Rnd = new Random();

        public static void Register(Server s)
        {
            var list = rooms[s] = new List<(Endpoint, int, string)>();
            // The rooms of the list the hall downloads (www/gamelist.txt, the DaA line: kind|entry gold|names|bases "底分N"|...).
            var line = File.ReadLines(Path.Combine(s.Www, "gamelist.txt")).Select(l => l.Split('|')).First(p => p[0] == Kind.ToString());
            var cells = line[3].Split(',').Select(b => int.Parse(string.Concat(b.Where(char.IsDigit))));
            foreach (var (cell, name) in cells.Zip(line[2].Split(','))) list.Add((Open(s, cell), cell, name));
        }

        /// <summary>The 200-byte server records (2/103) of this server's DaA gold rooms, with their own address and port.</summary>
        public static byte[] ServerRecords(Server s)
        {
            var b = new Body();
            int i = 0;
            foreach (var (ep, cell, name) in rooms[s])
                b.Short(i).Short(Kind).Short(Kind * 10 + i++).Short(0).Short(ep.Port).Short(0).Int(0).Int(ep.Sessions.Count)
                 .Str(name, 32).Int(0).Int(500).Int(2).Str("", 100).Str(IPAddress.Loopback.ToString(), 32).Byte(0).Zero(3);
            return b.ToArray();
        }

        /// <summary>Opens a DaA room endpoint on its own port (below 32768: the room list carries it in a short).
        /// A gold room seats each client at a new table with four stand-in players; with byRequest the client sits
        /// by its sit request (2/1: table, chair) and stand-in players fill the empty chairs once everyone seated is ready.</summary>
        public static Endpoint Open(Server s, int cell, bool byRequest = false)
        {
            var ep = new Endpoint("daa" + cell);
            tables[ep] = new Dictionary<int, DaATable>();
            if (byRequest) friend.Add(ep);
            Rooms.RoomLayer(s, ep);
            ep.On(MainGame, 11, (ss, f) => Dismiss(s, ss));
            ep.On(MainGame, 12, (ss, f) => Vote(s, ss, BitConverter.ToInt32(f.Body, 4)));
            ep.On(1, 4, (ss, f) => Logon(s, ss, f, byRequest, cell));
            ep.On(2, 1, (ss, f) => { var r = f.Reader(); int table = r.ReadInt16(), chair = r.ReadInt16(); Sit(s, ss, Table(ep, table, cell), chair); });
            ep.On(101, 1, (ss, f) => Scene(ss));
            ep.On(101, 2, (ss, f) => Ready(s, ss));
            ep.On(2, 3, (ss, f) => StandUp(ss));
            ep.On(2, 8, (ss, f) => { StandUp(ss); var t = Table(ep, -1, cell); Sit(s, ss, t, 0); if (!byRequest) Fill(t); });
            ep.On(2, 4, (ss, f) => ss.Close());
            ep.Closed = ss => Drop(s, ss);
            ep.On(MainGame, 1, (ss, f) => Out(s, ss, f, false));
            ep.On(MainGame, 7, (ss, f) => Out(s, ss, f, true));
            ep.On(MainGame, 2, (ss, f) => { if (T(ss) is DaATable t) Pass(s, t, t.ChairOf(ss)); });
            ep.On(MainGame, 3, (ss, f) => Show(s, ss, f.Body[0], false));
            ep.On(MainGame, 5, (ss, f) => Show(s, ss, f.Body[0], true));
            ep.On(MainGame, 4, (ss, f) => Fan(s, ss, f.Body[0]));
            ep.On(MainGame, 6, (ss, f) => Stage(s, T(ss), 105));
            ep.On(MainGame, 9, (ss, f) => Stage(s, T(ss), 103));
            ep.On(MainGame, 8, (ss, f) => { if (T(ss) is DaATable t) { t.Auto[t.ChairOf(ss)] = f.Body[0] != 0; t.All(MainGame, 110, new Body().Bytes(Bools(t.Auto))); } });
            for (int port = 20000 + Rnd.Next(12000); ; port = 20000 + Rnd.Next(12000))
                try { s.Start(ep, port); return ep; } catch (SocketException) { }
        }

        public static DaATable T(Session ss) => ss.Tag as DaATable;
        public static IEnumerable<Endpoint> Endpoints(Server s) => rooms[s].Select(r => r.ep);

        /// <summary>The table with this id on the endpoint (made when first used); id -1 makes a new one.</summary>
        public static DaATable Table(Endpoint ep, int id, int cell)
        {
            var d = tables[ep];
            if (id < 0) id = ++nextTable;
            if (!d.TryGetValue(id, out var t)) d[id] = t = new DaATable { Id = id, Cell = cell, Ep = ep, Friend = friend.Contains(ep), Match = Rooms.Matches.ContainsValue(ep) };
            return t;
        }

        static void Logon(Server s, Session ss, Frame f, bool byRequest, int cell)
        {
            var r = f.Reader();
            r.ReadBytes(12);
            var acc = s.ById(r.ReadInt32());
            if (acc == null) { ss.Send(1, 101, new Body().Int(1).Str("no such user", 128)); return; }
            ss.UserId = acc.UserId;
            ss.Send(1, 100, new Body().Int(acc.UserId));
            var back = tables[ss.Endpoint].Values.FirstOrDefault(x => x.State != 0 && x.Seats.Any(a => a?.UserId == acc.UserId));
            if (back != null)
            {
                int c = Array.FindIndex(back.Seats, a => a?.UserId == acc.UserId);
                ss.Send(4, 101, new Body().Short(back.Id).Byte(0).Byte(1));
                for (int x = 0; x < 5; x++) ss.Send(2, 100, Enter(back, x, 5));
                back.All(MainGame, 120, new Body().Short(c));
                back.Who[c] = ss; ss.Tag = back;
            }
            ss.Send(1, 102);
            if (back != null || byRequest) return;
            var t = Table(ss.Endpoint, -1, cell);
            Sit(s, ss, t, 0);
            Fill(t);
        }

        /// <summary>Seats a client: table status, everyone's user-enter notices and the sit status; the client then asks for the scene.</summary>
        static void Sit(Server s, Session ss, DaATable t, int chair)
        {
            if (T(ss) != null || chair < 0 || chair > 4 || t.Seats[chair] != null) { ss.Send(2, 103, new Body().Str("chair taken", 256)); return; }
            ss.Tag = t; t.Who[chair] = ss; t.Seats[chair] = s.ById(ss.UserId);
            ss.Send(4, 101, new Body().Short(t.Id).Byte(0).Byte(0));
            ss.Send(2, 100, Enter(t, chair, 2));
            for (int c = 0; c < 5; c++) if (c != chair && t.Seats[c] != null) { ss.Send(2, 100, Enter(t, c, t.Ready[c] ? 3 : 2)); t.Who[c]?.Send(2, 100, Enter(t, chair, 2)); }
            t.All(2, 101, Status(t, chair, 2));
        }

        /// <summary>Stand-in players, ready at once, take the empty chairs; true when any sat down.</summary>
        static bool Fill(DaATable t)
        {
            bool any = false;
            for (int c = 0; c < 5; c++)
            {
                if (t.Seats[c] != null) continue;
                any = true;
                int id = 900000 + ++standIns;
                t.Seats[c] = new Account { UserId = id, NickName = "Guest" + id % 1000, Gold = t.Cell * 1000 };
                t.Ready[c] = true;
                t.All(2, 100, Enter(t, c, 3));
            }
            return any;
        }

        static Body Enter(DaATable t, int c, int status)
        {
            var a = t.Seats[c];
            var name = System.Text.Encoding.UTF8.GetBytes(a.NickName ?? a.Name ?? "");
            return new Body().Short(c).Short(0).Int(a.UserId).Int(a.UserId).Zero(16).Byte(c % 2).Zero(3).Short(t.Id).Short(c).Byte(status).Zero(3)
                .Int(Score(t, c)).Zero(20).Zero(8).Str(a.NickName, 32).Str("", 200).Zero(2).Zero(2).Short(name.Length).Short(11).Bytes(name);
        }

        /// <summary>A seat's score as the table shows it: at a match table an entrant's match points, elsewhere the gold.</summary>
        static int Score(DaATable t, int c) => t.Match && Rooms.MatchPoints.TryGetValue(t.Seats[c].UserId, out var p) ? p : (int)t.Seats[c].Gold;

        static Body Status(DaATable t, int c, int status, bool seated = true) =>
            new Body().Int(t.Seats[c].UserId).Short(seated ? t.Id : -1).Short(seated ? c : -1).Byte(status);

        static void Scene(Session ss)
        {
            if (T(ss) is not DaATable t) return;
            int me = t.ChairOf(ss), state = t.State == 106 ? 101 : t.State >= 100 ? 100 : 0;
            // Until 103 turns it (the deal and the waits for the first ace and the counter) the last card goes face down, as Deal sends it.
            var hand = Pad(t.State is 100 or 102 or 103 ? t.Hands[me].SkipLast(1).Append((byte)0).ToArray() : t.Hands[me].ToArray(), 26);
            var counts = t.Hands.Select(h => (byte)h.Count).ToArray();
            var b = new Body().Int(t.Cell);
            if (state == 100) b.Byte(t.State).Byte(t.DaACard).Short(t.DaAFirst).Short(t.DaASecond).Short(t.Header).Byte(0).Bytes(Bools(t.Auto)).Bytes(hand).Bytes(counts);
            else if (state == 101)
            {
                b.Short(t.Current).Short(t.WinOrder.Count);
                for (int i = 0; i < 5; i++) b.Short(i < t.WinOrder.Count ? t.WinOrder[i] : 255);
                b.Short(t.DaAFirst).Short(t.DaASecond).Byte(t.DaACard).Byte(0).Short(t.TurnWinner).Byte(0).Byte(t.Turn.Count).Bytes(Pad(t.Turn.ToArray(), 26)).Bytes(hand).Bytes(counts)
                 .Bytes(Bools(t.Auto)).Zero(5).Bytes(Enumerable.Range(0, 5).Select(c => (byte)(c % 2)).ToArray());
                foreach (var a in t.Seats) b.Int((int)a.Gold);
                foreach (var a in t.Seats) b.Int(a.UserId);
                foreach (var a in t.Seats) b.Str(a.NickName, 32);
            }
            else b.Short(0).Bytes(Bools(t.Auto)).Byte(0).Short(0);
            ss.Send(101, 101, new Body().Byte(state).Byte(0));
            ss.Send(101, 1, b);
            if (Rooms.ForTable(t.Ep, t.Id) is FriendRoom r) Rule(t, r, ss);
        }

        /// <summary>A client gone in the middle of a round keeps its seat (offline notice 119) and may log on again.</summary>
        static void Drop(Server s, Session ss)
        {
            if (T(ss) is not DaATable t || t.State == 0) { StandUp(ss); return; }
            int c = t.ChairOf(ss);
            t.Who[c] = null; ss.Tag = null;
            t.All(MainGame, 119, new Body().Short(c));
            if (t.Current == c) StandIn(s, t);
        }

        static void StandUp(Session ss)
        {
            if (T(ss) is not DaATable t) return;
            int c = t.ChairOf(ss);
            t.All(2, 101, Status(t, c, 1, false));
            t.Who[c] = null; t.Seats[c] = null; t.Ready[c] = false; ss.Tag = null;
            if (t.Who.All(w => w == null)) tables[t.Ep].Remove(t.Id); else if (t.State != 0) t.Round++;
            if (t.State != 0) t.State = 0;
        }

        static void Ready(Server s, Session ss)
        {
            if (T(ss) is not DaATable t || t.State != 0) return;
            int me = t.ChairOf(ss);
            t.Ready[me] = true;
            t.All(2, 101, Status(t, me, 3));
            if (Enumerable.Range(0, 5).Any(c => t.Who[c] != null && !t.Ready[c])) return;
            // Seats filled now reach the clients a while before the deal, as at a gold table: a client loads a new seat a frame later.
            if (Fill(t)) After(s, t, SeatMs, () => Start(s, t)); else Start(s, t);
        }

        static void Start(Server s, DaATable t)
        {
            if (t.State != 0 || Enumerable.Range(0, 5).Any(c => t.Seats[c] == null || !t.Ready[c])) return;
            for (int c = 0; c < 5; c++) t.All(2, 101, Status(t, c, 5));
            Deal(s, t);
        }

        /// <summary>Two shuffled decks (108 cards) dealt round from the header; each seat's last card stays face down until 103.</summary>
        static void Deal(Server s, DaATable t)
        {
            var deck = Shuffled(Rnd);
            t.Round++; t.State = 100; t.Shown = false; t.DaAFirst = t.DaASecond = -1; t.DaACard = 0; t.Turn.Clear(); t.WinOrder.Clear(); t.Current = t.TurnWinner = -1;
            foreach (var h in t.Hands) h.Clear();
            for (int k = 0; k < deck.Count; k++) t.Hands[(t.Header + k) % 5].Add(deck[k]);
            for (int c = 0; c < 5; c++) t.Last[c] = t.Hands[c][^1];
            var counts = t.Hands.Select(h => (byte)h.Count).ToArray();
            if (Rooms.ForTable(t.Ep, t.Id) is FriendRoom fr) Rule(t, fr);
            for (int c = 0; c < 5; c++)
                t.Who[c]?.Send(MainGame, 100, new Body().Int(t.Cell).Short(0).Short(-1).Short(t.Header).Bytes(counts)
                    .Bytes(Pad(t.Hands[c].Take(t.Hands[c].Count - 1).Append((byte)0).ToArray(), 26)));
            After(s, t, DealMs, () => { t.State = 102; if (t.Shown) Stage(s, t, 102); else Wait(s, t, 102, 108); });
        }

        /// <summary>Two decks (four suits of 1..13, then the two jokers, each) in the order the given random source shuffles them.</summary>
        public static List<byte> Shuffled(Random rnd)
        {
            var deck = new List<byte>();
            for (int d = 0; d < 2; d++) { for (int c = 0; c < 4; c++) for (int p = 1; p <= 13; p++) deck.Add((byte)(c << 4 | p)); deck.Add(0x4E); deck.Add(0x4F); }
            return deck.OrderBy(_ => rnd.Next()).ToList();
        }

        /// <summary>Ends the wait stage `from` (102 show A, 103 counter A, 105 second A) and opens the next; then play begins.</summary>
        static void Stage(Server s, DaATable t, int from)
        {
            if (t == null || t.State != from) return;
            if (from == 102 && t.Shown) { Wait(s, t, 103, 109); return; }
            if (from != 105) for (int c = 0; c < 5; c++) t.Who[c]?.Send(MainGame, 103, new Body().Byte(t.Last[c]));
            if (from == 103 && t.Shown) { Wait(s, t, 105, 111); return; }
            t.State = 106;
            t.Current = t.DaAFirst >= 0 ? t.DaAFirst : t.Header;
            t.All(MainGame, 117, new Body().Short(t.Current));
            StandIn(s, t);
        }

        static void Wait(Server s, DaATable t, int state, int sub)
        {
            t.State = state;
            t.All(MainGame, sub, new Body());
            After(s, t, WaitMs, () => Stage(s, t, state));
        }

        static void Show(Server s, Session ss, byte card, bool second)
        {
            if (T(ss) is not DaATable t || (second ? t.State != 105 : t.State > 102 || t.Shown)) return;
            int c = t.ChairOf(ss);
            if (second) t.DaASecond = c; else { t.DaAFirst = c; t.DaACard = card; t.Shown = true; }
            t.All(MainGame, 101, new Body().Short(c).Short(card >> 4).Byte(card));
            if (second) Stage(s, t, 105);
            else if (t.State == 102) Stage(s, t, 102);
        }

        static void Fan(Server s, Session ss, byte card)
        {
            if (T(ss) is not DaATable t || t.State != 103) return;
            int c = t.ChairOf(ss);
            t.All(MainGame, 102, new Body().Short(t.DaAFirst).Short(c).Byte(card >> 4).Byte(card));
            t.DaAFirst = t.DaASecond = c; t.DaACard = card; t.Shown = false;
            Stage(s, t, 103);
        }

        /// <summary>A client's play (1) or take (7): relayed to the table as 104 or 118.</summary>
        static void Out(Server s, Session ss, Frame f, bool take)
        {
            if (T(ss) is not DaATable t || t.State != 106 || t.Current != t.ChairOf(ss) || take && t.Turn.Count == 0) return;
            Play(s, t, t.Current, f.Body.Skip(1).Take(f.Body[0]).ToArray(), take);
        }

        static void Play(Server s, DaATable t, int c, byte[] cards, bool take)
        {
            var hand = t.Hands[c];
            foreach (var x in cards) hand.Remove(x);
            var taken = take ? t.Turn.ToArray() : new byte[0];
            hand.AddRange(taken);
            int from = t.TurnWinner;
            t.Turn = cards.ToList(); t.TurnWinner = c;
            if (hand.Count == 0) t.WinOrder.Add(c);
            var live = Enumerable.Range(0, 5).Where(x => t.Who[x] != null).ToList(); // players who left don't hold the round; a table with no one on line waits for a reconnect
            bool end = live.Count > 0 && live.All(t.WinOrder.Contains) || Next(t, c) < 0;
            t.Current = end ? -1 : Next(t, c);
            if (take) t.All(MainGame, 118, new Body().Byte(cards.Length).Byte(taken.Length).Short(from).Short(t.Current).Short(c).Bytes(Pad(cards, 26)).Bytes(Pad(taken, 26)));
            else t.All(MainGame, 104, new Body().Byte(cards.Length).Byte(0).Short(t.Current).Short(c).Bytes(Pad(cards, 26)));
            if (end) End(s, t); else StandIn(s, t);
        }

        /// <summary>A stand-in player on turn plays; in a friend room a client whose turn runs out gets the timeout tip (123) to the table.</summary>
        static void StandIn(Server s, DaATable t)
        {
            int c = t.Current, turn = ++t.Turns;
            if (c < 0) return;
            if (t.Who[c] != null) { if (t.Friend) After(s, t, TurnMs, () => { if (t.Turns == turn) t.All(MainGame, 123, new Body().Int(c).Int(t.Seats[c].UserId).Int(60).Str(t.Seats[c].NickName, 32)); }); return; }
            StandInPlay(s, t, c);
        }

        static void Pass(Server s, DaATable t, int c)
        {
            if (t.State != 106 || t.Current != c || t.Turn.Count == 0) return;
            t.Current = Next(t, c);
            bool over = t.Current == t.TurnWinner || t.Hands[t.TurnWinner].Count == 0 && Next(t, t.TurnWinner) == t.Current;
            if (over) t.Turn.Clear();
            t.All(MainGame, 105, new Body().Byte(over ? 1 : 0).Byte(0).Short(t.Current).Short(c));
            if (t.Current < 0) End(s, t); else StandIn(s, t); // the last holder passed: no one else holds cards
        }

        /// <summary>A stand-in player on turn passes, or leads its lowest card when the lead is its own.</summary>
        static void StandInPlay(Server s, DaATable t, int c)
        {
            After(s, t, StandInMs, () =>
            {
                if (t.State != 106 || t.Current != c) return;
                if (t.Turn.Count == 0) Play(s, t, c, new[] { t.Hands[c].MinBy(Rank) }, false); else Pass(s, t, c);
            });
        }

        /// <summary>A card's place from low to high: points 4..K, A, 2, 3, then the jokers.</summary>
        static int Rank(byte card) => card >= 0x4E ? card : ((card & 15) + 9) % 13;

        static int Next(DaATable t, int c)
        {
            for (int i = 1; i < 5; i++) if (t.Hands[(c + i) % 5].Count > 0) return (c + i) % 5;
            return -1;
        }

        /// <summary>Game end (107) from what was played: finishers first, then by cards left; the first finisher takes one cell from each other seat
        /// (at a match table an entrant's match points, then its place, 2/110). The next deal starts from the next seat, who leads unless an ace is shown.</summary>
        static void End(Server s, DaATable t)
        {
            var order = t.WinOrder.Concat(Enumerable.Range(0, 5).Where(c => !t.WinOrder.Contains(c)).OrderBy(c => t.Hands[c].Count)).ToArray();
            var score = Enumerable.Range(0, 5).Select(c => c == order[0] ? 4 * t.Cell : -t.Cell).ToArray();
            var b = new Body();
            foreach (var x in score) b.Int(x);
            foreach (var x in order) b.Short(x);
            for (int c = 0; c < 5; c++) b.Short(c == order[0] ? 3 : 4);
            for (int c = 0; c < 5; c++) b.Byte(t.Hands[c].Count);
            for (int c = 0; c < 5; c++) b.Bytes(Pad(t.Hands[c].ToArray(), 26));
            t.State = 0; t.Round++; t.Header = (t.Header + 1) % 5;
            t.All(MainGame, 107, b);
            if (Rooms.ForTable(t.Ep, t.Id) is FriendRoom r)
            {
                t.Played++;
                r.Rounds.Add(t.Seats.Select(a => a.UserId).Concat(score).ToArray());
                // The client keeps a round's record once a rule (126) counts the round as played, and opens its record panel on a record
                // at or past the rule's round: the round's own record opens it and the next deal's rule keeps it. No deal follows the last
                // round, so its rule goes now, then its record (kept) and the next one's, with no points, which opens the panel.
                if (t.Played < r.Times) t.All(MainGame, 121, Rooms.Record(r.Rounds[^1], r.Rounds.Count - 1));
                else { Rule(t, r); t.All(MainGame, 121, Rooms.Record(t.Seats.Select(a => a.UserId).Concat(new int[Rooms.Players]).ToArray(), r.Rounds.Count)); }
                for (int c = 0; c < 5; c++) t.Total[c] += score[c];
                if (t.Played >= r.Times) Finish(t);
            }
            for (int c = 0; c < 5; c++)
            {
                int uid = t.Seats[c].UserId;
                if (t.Match && Rooms.MatchPoints.ContainsKey(uid)) Rooms.MatchPoints[uid] += score[c]; else t.Seats[c].Gold += score[c];
                t.Ready[c] = t.Who[c] == null;
                t.All(2, 102, new Body().Int(uid).Int(Score(t, c)).Zero(20));
                if (t.Ready[c]) t.All(2, 101, Status(t, c, 3));
            }
            if (t.Match) foreach (var w in t.Who) if (w != null) w.Send(2, 110, Rooms.Order(s, w.UserId));
        }

        /// <summary>The rule (126) of the round about to be played (after the last round, of the one past it) with the owner's show-card
        /// choice, then the record (121) of the round before it: the rule counts that round among those played, which lets the client keep its record.</summary>
        static void Rule(DaATable t, FriendRoom r, Session to = null)
        {
            void Send(int sub, Body b) { if (to != null) to.Send(MainGame, sub, b); else t.All(MainGame, sub, b); }
            Send(126, new Body().Int(t.Id).Short(r.Times).Short(r.Rule?.Length >= 8 ? BitConverter.ToInt16(r.Rule, 6) : 0).Int(t.Played + 1)); // show cards: as the owner's rule (14/110) says
            if (r.Rounds.Count > 0) Send(121, Rooms.Record(r.Rounds[^1], r.Rounds.Count - 1));
        }

        /// <summary>The room's end: each seat's total record (122), ranked by total, then the dissolve notice (127) and the room-over notice (14/105 type 1) that sends the members to the hall.</summary>
        static void Finish(DaATable t)
        {
            var rank = Enumerable.Range(0, 5).OrderByDescending(c => t.Total[c]).ToList();
            foreach (int c in Enumerable.Range(0, 5).Where(c => t.Seats[c] != null))
                t.All(MainGame, 122, new Body().Int(t.Seats[c].UserId).Short(rank.IndexOf(c) + 1).Short(t.Played).Int(t.Total[c]).Str(t.Seats[c].NickName, 32).Str("", 200));
            t.All(MainGame, 127, new Body().Int(1));
            t.All(14, 105, new Body().Int(1).Str("房间已结束", 128));
            if (Rooms.ForTable(t.Ep, t.Id) is FriendRoom r) r.Closed = true; // kept for the records only
            t.Round++; t.State = 0;
        }

        /// <summary>A dismiss request (100/11) goes to the table as 124; stand-in players agree at once (125).</summary>
        static void Dismiss(Server s, Session ss)
        {
            if (T(ss) is not DaATable t || !t.Friend) return;
            int me = t.ChairOf(ss);
            var b = new Body().Int(me);
            foreach (var a in t.Seats) b.Int(a?.UserId ?? 0);
            t.All(MainGame, 124, b.Short(60));
            for (int c = 0; c < 5; c++) t.Votes[c] = t.Who[c] == null ? 1 : -1;
            for (int c = 0; c < 5; c++) if (t.Who[c] == null && t.Seats[c] != null) t.All(MainGame, 125, new Body().Int(c).Int(t.Seats[c].UserId).Int(1));
            Vote(s, ss, 1);
        }

        /// <summary>A client's vote (100/12) goes to the table as 125; when every client agreed the room ends, a refusal ends the vote.</summary>
        static void Vote(Server s, Session ss, int agree)
        {
            if (T(ss) is not DaATable t || !t.Friend || t.Votes.All(v => v == 0)) return;
            int me = t.ChairOf(ss);
            t.Votes[me] = agree;
            t.All(MainGame, 125, new Body().Int(me).Int(t.Seats[me].UserId).Int(agree));
            if (agree == 0) Array.Clear(t.Votes);
            else if (t.Votes.All(v => v == 1)) { Array.Clear(t.Votes); Finish(t); }
        }

        static byte[] Bools(bool[] b) => b.Select(x => (byte)(x ? 1 : 0)).ToArray();
        static byte[] Pad(byte[] a, int n) { var r = new byte[n]; Array.Copy(a, r, Math.Min(a.Length, n)); return r; }

        /// <summary>Runs `a` under the server lock after `ms`, unless the table moved on to another round meanwhile.</summary>
        static void After(Server s, DaATable t, int ms, Action a)
        {
            int round = t.Round;
            Task.Delay(ms).ContinueWith(_ => { lock (s.Lock) if (t.Round == round) a(); });
        }
    }
}
