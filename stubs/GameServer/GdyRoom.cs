// Stand-in GDY (干瞪眼, scene 609) room side: logon, seat with four stand-in players, scene, deal on ready, the client's
// plays and passes relayed (103/104) with the next turn, the round winner's drawn card, game end (105) from what was played.
// It judges no rules: stand-in players pass, or lead their lowest card when the table is clear.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace GameServer
{
    public class GdyTable
    {
        public int Id, Cell, Banker = 4, Cur = -1, Last = -1, Sends, Round;
        public bool Playing;
        public Session S;
        public Account[] Seats = new Account[5];
        public List<byte>[] Hands = Enumerable.Range(0, 5).Select(_ => new List<byte>()).ToArray();
        public byte[][] Desk = new byte[5][];
        public bool[] Played = new bool[5];
        public List<byte> Deck = new List<byte>();
    }

    public static class GdyRoom
    {
        public const int Kind = 609, Game = 100, Me = 0, N = 27;
        public static int DealMs = 7000, StandInMs = 500, DrawMs = 2500;
        /// <summary>The shuffle; a test may seed it for a known deal.</summary>
        public static Random Rnd = new Random();
        static readonly Dictionary<Server, List<(Endpoint ep, int cell)>> rooms = new();
        static readonly Dictionary<(Server, int), GdyTable> playing = new();
        static int tables, standIns;

        public static void Register(Server s) => rooms[s] = new[] { 100, 500, 2000 }.Select(c => (Open(s, c), c)).ToList();

        /// <summary>The 200-byte server records of this server's GDY gold rooms (classic mode, room type 0).</summary>
        public static byte[] ServerRecords(Server s)
        {
            var b = new Body();
            int i = 0;
            foreach (var (ep, cell) in rooms[s])
                b.Short(i++).Short(Kind).Short(Kind * 10 + i).Short(0).Short(ep.Port).Short(0).Int(0).Int(ep.Sessions.Count)
                 .Str("GDY " + cell, 32).Int(0).Int(500).Int(2).Str("", 100).Str(IPAddress.Loopback.ToString(), 32).Byte(0).Zero(3);
            return b.ToArray();
        }

        static Endpoint Open(Server s, int cell)
        {
            var ep = new Endpoint("gdy" + cell);
            ep.On(1, 4, (ss, f) => Logon(s, ss, f, cell));
            ep.On(101, 1, (ss, f) => Scene(ss));
            ep.On(101, 2, (ss, f) => Ready(s, ss));
            ep.On(2, 3, (ss, f) => StandUp(s, ss));
            ep.On(2, 4, (ss, f) => StandUp(s, ss));
            ep.On(2, 8, (ss, f) => { StandUp(s, ss); Seat(s, ss, cell); });
            ep.On(2, 200, (ss, f) => Chat(s, ss, f));
            ep.On(Game, 1, (ss, f) => { var t = T(ss); if (t != null && t.Playing && t.Cur == Me) Play(s, t, Me, f.Body.Skip(1).Take(f.Body[0]).ToArray()); });
            ep.On(Game, 2, (ss, f) => Pass(s, T(ss), Me));
            for (var pr = new Random(); ; )
                try { s.Start(ep, 20000 + pr.Next(12000)); return ep; } catch (SocketException) { }
        }

        public static GdyTable T(Session ss) => ss.Tag as GdyTable;
        public static IEnumerable<Endpoint> Rooms(Server s) => rooms[s].Select(r => r.ep);

        /// <summary>Room logon (1/4): success, the user's own record, finish; a user whose table is still in play gets it back.</summary>
        static void Logon(Server s, Session ss, Frame f, int cell)
        {
            var r = f.Reader();
            r.ReadBytes(12);
            var acc = s.ById(r.ReadInt32());
            if (acc == null) { ss.Send(1, 101, new Body().Int(1).Str("no such user", 128)); return; }
            ss.UserId = acc.UserId;
            ss.Send(1, 100, new Body().Int(acc.UserId));
            if (playing.TryGetValue((s, acc.UserId), out var t))
            {
                t.S = ss; ss.Tag = t;
                for (int c = 0; c < 5; c++) Enter(ss, t, c, 5);
                ss.Send(1, 102);
                return;
            }
            ss.Send(2, 100, User(acc, -1, -1, 1));
            ss.Send(1, 102);
            Seat(s, ss, cell);
        }

        /// <summary>Seats the client at a new table in chair 0 and fills the other chairs with ready stand-in players.</summary>
        static void Seat(Server s, Session ss, int cell)
        {
            var t = new GdyTable { Id = ++tables, Cell = cell, S = ss, Seats = { [Me] = s.ById(ss.UserId) } };
            ss.Tag = t;
            for (int c = 1; c < 5; c++) { int id = 800000 + ++standIns; t.Seats[c] = new Account { UserId = id, NickName = "Guest" + id % 1000, Gold = cell * 100 }; }
            ss.Send(4, 101, new Body().Short(t.Id).Byte(0).Byte(0));
            Enter(ss, t, Me, 2);
            ss.Send(2, 101, Status(t, Me, 2));
            for (int c = 1; c < 5; c++) Enter(ss, t, c, 3);
        }

        static void Enter(Session ss, GdyTable t, int c, int status) => ss.Send(2, 100, User(t.Seats[c], t.Id, c, status));

        /// <summary>A user record (2/100): the fixed part, padded to 4, then the nickname descriptor (11).</summary>
        static Body User(Account a, int table, int chair, int status)
        {
            var name = System.Text.Encoding.UTF8.GetBytes(a.NickName ?? a.Name ?? "");
            return new Body().Short(0).Short(0).Int(a.UserId).Int(a.UserId).Zero(16).Byte(a.UserId % 2).Zero(3).Short(table).Short(chair).Byte(status).Zero(3)
                .Int((int)a.Gold).Zero(20).Zero(8).Str(a.NickName, 32).Str("", 200).Zero(4).Short(name.Length).Short(11).Bytes(name);
        }

        static Body Status(GdyTable t, int c, int status, bool seated = true) =>
            new Body().Int(t.Seats[c].UserId).Short(seated ? t.Id : -1).Short(seated ? c : -1).Byte(status);

        /// <summary>Scene state (101/101: 0 free, 101 playing) and the scene (101/1), in play the table snapshot.</summary>
        static void Scene(Session ss)
        {
            var t = T(ss);
            if (t == null) return;
            ss.Send(101, 101, new Body().Byte(t.Playing ? 101 : 0).Byte(0));
            if (!t.Playing) { ss.Send(101, 1); return; }
            var b = new Body().Int(t.Cell).Short(t.Banker).Short(1).Short(t.Last).Short(t.Cur).Byte(t.Deck.Count).Byte(t.Sends)
                .Byte(t.Hands[Me].Count).Bytes(Pad(t.Hands[Me], N)).Zero(5).Bytes(Counts(t)).Bytes(DeskCounts(t)).Bytes(DeskData(t));
            for (int c = 0; c < 5; c++) b.Str(t.Seats[c].NickName, 32);
            for (int c = 0; c < 5; c++) b.Byte(t.Seats[c].UserId % 2);
            b.Zero(3);
            for (int c = 0; c < 5; c++) b.Int((int)t.Seats[c].Gold);
            for (int c = 0; c < 5; c++) b.Int(t.Seats[c].UserId);
            ss.Send(101, 1, b);
        }

        static void StandUp(Server s, Session ss)
        {
            var t = T(ss);
            if (t == null) return;
            t.Round++; t.Playing = false;
            playing.Remove((s, ss.UserId));
            ss.Send(2, 101, Status(t, Me, 1, false));
            ss.Tag = null;
        }

        static void Ready(Server s, Session ss)
        {
            var t = T(ss);
            if (t == null || t.Playing) return;
            ss.Send(2, 101, Status(t, Me, 3));
            for (int c = 0; c < 5; c++) ss.Send(2, 101, Status(t, c, 5));
            Deal(s, t);
        }

        /// <summary>A shuffled 54-card deck: six cards to the banker, five to the others, the rest is the draw pile.</summary>
        static void Deal(Server s, GdyTable t)
        {
            var deck = new List<byte> { 78, 79 };
            for (int c = 0; c < 4; c++) for (int p = 1; p <= 13; p++) deck.Add((byte)(c << 4 | p));
            deck = deck.OrderBy(_ => Rnd.Next()).ToList();
            foreach (var h in t.Hands) h.Clear();
            for (int k = 0; k < 26; k++) t.Hands[(t.Banker + k) % 5].Add(deck[k]);
            foreach (var h in t.Hands) h.Sort((a, b) => Rank(b) * 16 + (b >> 4) - Rank(a) * 16 - (a >> 4));
            t.Deck = deck.Skip(26).ToList();
            t.Playing = true; t.Round++; t.Sends = 0; t.Last = -1; t.Cur = t.Banker;
            t.Desk = new byte[5][]; t.Played = new bool[5];
            playing[(s, t.S.UserId)] = t;
            t.S.Send(Game, 102, new Body().Int(t.Cell).Short(t.Banker).Short(t.Cur).Short(-1).Byte(0).Byte(t.Deck.Count)
                .Byte(t.Hands[Me].Count).Bytes(Pad(t.Hands[Me], N)).Bytes(Counts(t)));
            StandIn(s, t, DealMs);
        }

        /// <summary>Seat c plays `cards` (103 to the client with the next turn); an empty hand ends the game.</summary>
        static void Play(Server s, GdyTable t, int c, byte[] cards)
        {
            foreach (var x in cards) t.Hands[c].Remove(x);
            t.Desk[c] = cards; t.Last = c; t.Played[c] = true;
            bool end = t.Hands[c].Count == 0;
            t.Cur = end ? -1 : (c + 1) % 5;
            t.S.Send(Game, 103, new Body().Short(t.Cur).Short(c).Short(1).Byte(cards.Length).Byte(t.Hands[Me].Count).Bytes(Pad(cards, N))
                .Bytes(Pad(t.Hands[Me], N)).Bytes(Counts(t)).Bytes(DeskCounts(t)).Bytes(DeskData(t)).Zero(5));
            if (end) End(s, t, c); else StandIn(s, t, StandInMs);
        }

        /// <summary>Seat c passes (104). When the turn comes back to the last player the desk clears and that player draws a card.</summary>
        static void Pass(Server s, GdyTable t, int c)
        {
            if (t == null || !t.Playing || t.Cur != c || t.Last < 0) return;
            t.Cur = (c + 1) % 5;
            bool turn = t.Cur == t.Last;
            byte drawn = 0;
            if (turn)
            {
                t.Desk = new byte[5][]; t.Last = -1; t.Sends++;
                if (t.Deck.Count > 0) { drawn = t.Deck[0]; t.Deck.RemoveAt(0); t.Hands[t.Cur].Add(drawn); }
            }
            t.S.Send(Game, 104, new Body().Short(c).Short(t.Cur).Byte(turn ? 1 : 0).Byte(t.Sends).Byte(t.Deck.Count).Byte(t.Cur == Me ? drawn : 0)
                .Byte(t.Hands[Me].Count).Bytes(Pad(t.Hands[Me], N)).Bytes(DeskCounts(t)).Bytes(DeskData(t)));
            StandIn(s, t, turn ? DrawMs : StandInMs);
        }

        /// <summary>A stand-in player on turn passes, or leads its lowest card when the desk is clear.</summary>
        static void StandIn(Server s, GdyTable t, int ms)
        {
            int c = t.Cur, round = t.Round;
            if (c < 0 || c == Me) return;
            Task.Delay(ms).ContinueWith(_ =>
            {
                lock (s.Lock)
                {
                    if (t.Round != round || !t.Playing || t.Cur != c) return;
                    if (t.Last < 0) Play(s, t, c, new[] { t.Hands[c].OrderBy(Rank).First() }); else Pass(s, t, c);
                }
            });
        }

        /// <summary>Game end (105): each loser pays the cell per card left to the winner; the next banker is the winner.</summary>
        static void End(Server s, GdyTable t, int w)
        {
            var score = Enumerable.Range(0, 5).Select(c => -t.Cell * t.Hands[c].Count).ToArray();
            score[w] = -score.Sum();
            var b = new Body();
            foreach (var x in score) b.Int(x);
            for (int c = 0; c < 5; c++) b.Byte(c == w && Enumerable.Range(0, 5).All(o => o == w || !t.Played[o]) ? 1 : 0);
            b.Zero(5).Bytes(Counts(t));
            for (int c = 0; c < 5; c++) b.Bytes(Pad(t.Hands[c], N));
            t.Playing = false; t.Round++; t.Banker = w;
            playing.Remove((s, t.S.UserId));
            t.S.Send(Game, 105, b);
            for (int c = 0; c < 5; c++)
            {
                t.Seats[c].Gold += score[c];
                t.S.Send(2, 102, new Body().Int(t.Seats[c].UserId).Int((int)t.Seats[c].Gold).Zero(20));
                t.S.Send(2, 101, Status(t, c, c == Me ? 2 : 3));
            }
        }

        /// <summary>Table chat (2/200) relayed to the table as the client reads it, with the sender's and target's names.</summary>
        static void Chat(Server s, Session ss, Frame f)
        {
            var r = f.Reader();
            int len = r.ReadInt16(); r.ReadInt16();
            int color = r.ReadInt32(), from = r.ReadInt32(), to = r.ReadInt32();
            r.ReadBytes(8);
            ss.Send(2, 200, new Body().Short(len).Short(0).Int(color).Int(from).Int(to).Int(0).Int(0)
                .Str(s.ById(from)?.NickName, 32).Str(s.ById(to)?.NickName, 32).Bytes(r.ReadBytes(len)));
        }

        static int Rank(byte id) => id >= 78 ? id - 62 : (id & 15) <= 2 ? (id & 15) + 13 : id & 15;
        static byte[] Counts(GdyTable t) => t.Hands.Select(h => (byte)h.Count).ToArray();
        static byte[] DeskCounts(GdyTable t) => t.Desk.Select(d => (byte)(d?.Length ?? 0)).ToArray();
        static byte[] DeskData(GdyTable t) => t.Desk.SelectMany(d => Pad(d ?? new byte[0], N)).ToArray();
        static byte[] Pad(IEnumerable<byte> a, int n) { var r = new byte[n]; var x = a.Take(n).ToArray(); x.CopyTo(r, 0); return r; }
    }
}
