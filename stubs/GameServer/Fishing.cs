// Stand-in fishing room side: logon and seat, scene status, fish and groups made over time from the shipped fishing
// tables, expiry, cannon level, skills, hits, tides, corn ratio, power cannon, tasks, chat and silence. It judges no rules: a hit kills the fish it names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;

namespace GameServer
{
    public class FishRoom
    {
        public Endpoint Ep;
        public int Type, Cell, NextUid = 1, NextGroup = 1, Spawns, Boom = -1;
        public DateTime NextSpawn, BoomEnd;
        public readonly Dictionary<int, (int Def, int Fish, int Group, DateTime End)> Fish = new();
        public readonly Dictionary<int, (int Def, DateTime End)> Groups = new();
        public readonly List<(DateTime At, Action Run)> Later = new();
        public Timer Tick;
    }

    /// <summary>A seated player: cannon level, hits since the last power cannon, the current task, the players he silenced.</summary>
    public class FishSeat
    {
        public FishRoom Room;
        public int Table, Level, Hits, Task, TaskFish, TaskNeed, TaskDone;
        public bool Power;
        public readonly HashSet<int> Silenced = new();
    }

    public static class Fishing
    {
        public const int Kind = 605, Game = 100, Tasks = 5, CornRatio = 5;
        public static int SpawnMs = 1500, BoomEvery = 40, BoomPrepareMs = 4000, PowerEvery = 30, ShootMs = 200;
        public static float LifeScale = 1;
        static readonly int[] Cells = { 1, 10, 100, 1000, 3000 }, CostBase = { 1, 2, 3, 5, 8, 10 };
        static readonly Dictionary<Server, List<FishRoom>> rooms = new();
        static readonly Random rnd = new Random();
        static int tables;
        static Dictionary<int, string[]> fishCfg, defines, skills, booms;

        static string Src([CallerFilePath] string p = "") => p;
        /// <summary>The shipped table (002_WelteRo/Resources/Config/name.csv) by its first column; data starts at row 3.</summary>
        static Dictionary<int, string[]> Table(string name) =>
            File.ReadAllLines(Path.Combine(Path.GetDirectoryName(Src()), "..", "..", "002_WelteRo", "Resources", "Config", name + ".csv"))
                .Skip(3).Select(l => l.Split(',')).Where(v => v.Length > 1).ToDictionary(v => int.Parse(v[0]));
        static int[] Ints(string s) => s.Split('|', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
        static float Num(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

        public static void Register(Server s)
        {
            fishCfg = Table("FishConfig"); defines = Table("FishDefineConfig"); skills = Table("FishingSkillConfig"); booms = Table("FishingBoomConfig");
            var list = rooms[s] = new List<FishRoom>();
            for (int i = 0; i < Cells.Length; i++) list.Add(Open(s, i + 1, Cells[i]));
        }

        /// <summary>The 200-byte server records of the fishing rooms: wSortID is the room type, with their own address and port.</summary>
        public static byte[] ServerRecords(Server s)
        {
            var b = new Body();
            foreach (var r in rooms[s])
                b.Short(r.Type).Short(Kind).Short(Kind * 10 + r.Type).Short(0).Short(r.Ep.Port).Short(0).Int(0).Int(r.Ep.Sessions.Count)
                 .Str("Fishing x" + r.Cell, 32).Int(0).Int(500).Int(2).Str("", 100).Str(IPAddress.Loopback.ToString(), 32).Byte(0).Zero(3);
            return b.ToArray();
        }

        static FishRoom Open(Server s, int type, int cell)
        {
            var r = new FishRoom { Ep = new Endpoint("fishing" + cell), Type = type, Cell = cell };
            var ep = r.Ep;
            ep.On(1, 4, (c, f) => Logon(s, r, c, f));
            ep.On(101, 1, (c, f) => Scene(s, r, c));
            ep.On(2, 3, (c, f) => Leave(c));
            ep.On(2, 4, (c, f) => Leave(c));
            ep.On(2, 200, (c, f) => Chat(s, r, c, f));
            ep.On(2, 205, (c, f) => Chat(s, r, c, f));
            ep.On(2, 411, (c, f) => Silence(s, c, f.Reader().ReadInt32()));
            ep.On(Game, 2, (c, f) => Level(c, f.Body[0]));
            ep.On(Game, 3, (c, f) => Hit(s, c, f));
            ep.On(Game, 4, (c, f) => Skill(s, c, f.Reader().ReadInt32()));
            ep.On(Game, 8, (c, f) => { var st = Seat(c); if (st != null && st.Power && f.Reader().ReadInt32() == 1) { st.Power = false; c.Send(Game, 510, new Body().Int(1)); } });
            ep.Closed = c => Leave(c);
            r.Tick = new Timer(_ => { lock (s.Lock) Tick(r); }, null, 100, 100);
            for (int port = 20000 + rnd.Next(10000); ; port = 20000 + rnd.Next(12000))
                try { s.Start(ep, port); return r; } catch (SocketException) { }
        }

        static FishSeat Seat(Session c) => c.Tag as FishSeat;
        static IEnumerable<Session> Seated(FishRoom r) => r.Ep.Sessions.Where(x => Seat(x)?.Room == r).ToList();
        static void All(FishRoom r, int sub, Body b, Session but = null) { foreach (var x in Seated(r)) if (x != but) x.Send(Game, sub, b); }

        static void Logon(Server s, FishRoom r, Session c, Frame f)
        {
            var rd = f.Reader();
            rd.ReadBytes(12);
            var a = s.ById(rd.ReadInt32());
            if (a == null) { c.Send(1, 101, new Body().Int(1).Str("no such user", 128)); return; }
            c.UserId = a.UserId;
            var st = new FishSeat { Room = r, Table = ++tables };
            c.Send(1, 100, new Body().Int(a.UserId));
            c.Send(2, 102, new Body().Int(a.UserId).Int((int)a.Gold).Zero(20));
            c.Send(4, 101, new Body().Short(st.Table).Byte(0).Byte(0));
            c.Tag = st;
            c.Send(2, 101, new Body().Int(a.UserId).Short(st.Table).Short(0).Byte(2));
            c.Send(1, 102);
        }

        /// <summary>The scene status (free scene: shoot interval, cell score, bullet cost table), the corn ratio, the first task and the live fish.</summary>
        static void Scene(Server s, FishRoom r, Session c)
        {
            var st = Seat(c);
            if (st == null) return;
            c.Send(101, 101, new Body().Byte(0).Byte(0));
            var b = new Body().Int(ShootMs).Int(r.Cell);
            foreach (var v in CostBase) b.Int(v);
            c.Send(101, 1, b);
            c.Send(Game, 509, new Body().Int(CornRatio));
            if (st.Task == 0) NextTask(st, c);
            foreach (var kv in r.Fish.Where(kv => kv.Value.Group == -1)) c.Send(Game, 500, Created(r, kv.Key, kv.Value.Def));
            foreach (var g in r.Groups) c.Send(Game, 502, GroupBody(r, g.Key, g.Value.Def));
            if (r.NextSpawn == default) r.NextSpawn = DateTime.Now;
        }

        static void Leave(Session c)
        {
            var st = Seat(c);
            if (st == null) return;
            c.Tag = null;
            c.Send(2, 101, new Body().Int(c.UserId).Short(-1).Short(-1).Byte(1));
        }

        static void Level(Session c, int lv)
        {
            var st = Seat(c);
            if (st == null) return;
            bool ok = lv >= 0 && lv < CostBase.Length;
            if (ok) st.Level = lv;
            c.Send(Game, 101, new Body().Byte(ok ? 0 : 1).Byte(st.Level));
        }

        static int Cost(FishRoom r, int lv) => lv >= 0 && lv < CostBase.Length ? CostBase[lv] * r.Cell : 0;
        static long Price(FishRoom r, int lv, int fish) => (long)(Cost(r, lv) * Num(fishCfg[fish][2]));

        /// <summary>A hit (bullet level, count, fish uids): the bullet's cost is spent and each named live fish dies for cost × its multiple. The death
        /// and its price (504/505 name no killer) go to the hitter only; the other seats see a single fish leave (501), a chain group leave (503), and one fish of a group die unpaid (505 at price 0: no message takes
        /// one fish out of a group, and a price of 0 spawns no coins).</summary>
        static void Hit(Server s, Session c, Frame f)
        {
            var st = Seat(c);
            if (st == null) return;
            var r = st.Room; var rd = f.Reader();
            int lv = rd.ReadInt32(), n = rd.ReadInt32();
            var a = s.ById(c.UserId);
            a.Gold -= Cost(r, lv);
            for (int i = 0; i < n && rd.BaseStream.Position + 4 <= f.Body.Length; i++)
            {
                int uid = rd.ReadInt32();
                if (!r.Fish.TryGetValue(uid, out var fi)) continue;
                bool chain = fi.Group >= 0 && Ints(defines[fi.Def][1]).Length == 1 && fishCfg[fi.Fish][5] == "1";
                if (chain)
                {
                    var members = r.Fish.Where(kv => kv.Value.Group == fi.Group).ToList();
                    long sum = members.Sum(kv => Price(r, lv, kv.Value.Fish));
                    foreach (var m in members) { r.Fish.Remove(m.Key); Killed(a, c, st, m.Value.Fish); }
                    r.Groups.Remove(fi.Group);
                    a.Gold += sum;
                    c.Send(Game, 504, new Body().Int(fi.Group).Long(sum));
                    All(r, 503, new Body().Int(fi.Group), c);
                    continue;
                }
                long price = Price(r, lv, fi.Fish);
                r.Fish.Remove(uid);
                a.Gold += price;
                c.Send(Game, 505, new Body().Int(uid).Int(fi.Group).Long(price));
                All(r, fi.Group == -1 ? 501 : 505, fi.Group == -1 ? new Body().Int(uid) : new Body().Int(uid).Int(fi.Group).Long(0), c);
                Killed(a, c, st, fi.Fish);
            }
            if (++st.Hits % PowerEvery == 0 && !st.Power) { st.Power = true; c.Send(Game, 511, new Body().Int(1)); }
        }

        static void Skill(Server s, Session c, int id)
        {
            var st = Seat(c);
            if (st == null) return;
            var a = s.ById(c.UserId);
            int cost = skills.TryGetValue(id, out var k) && k[6] != "1" ? Cost(st.Room, 5) * 2 : 0; // the price the skill button shows
            int err = k == null ? 2 : a.Gold < cost ? 5 : 0;
            c.Send(Game, 102, new Body().Int(err).Int(id).Int(err == 0 ? cost : 0));
            if (err != 0) return;
            a.Gold -= cost;
            st.Room.Later.Add((DateTime.Now.AddMilliseconds(int.Parse(k[2])), () => { if (Seat(c) == st) c.Send(Game, 507, new Body().Int(id)); }));
        }

        /// <summary>Task k (1..5): catch k+1 of the k-th fish in FishConfig; gold k × 100 × cell. Progress goes out as 305, completion as 306.</summary>
        static void NextTask(FishSeat st, Session c)
        {
            st.Task++; st.TaskDone = 0; st.TaskNeed = st.Task + 1;
            st.TaskFish = fishCfg.Keys.OrderBy(x => x).ElementAt((st.Task - 1) % fishCfg.Count);
            c.Send(2, 305, TaskBody(st, false));
        }

        static Body TaskBody(FishSeat st, bool done) =>
            new Body().Short(st.Task).Short(st.Task).Short(st.Task).Zero(2).Int(st.Task * 100 * st.Room.Cell).Int(0).Byte(1).Byte(done ? 1 : 0).Zero(2)
                .Int(st.TaskDone).Int(st.TaskNeed).Short(st.TaskFish).Zero(2).Str("Catch " + st.TaskNeed + " " + fishCfg[st.TaskFish][8], 50);

        static void Killed(Account a, Session c, FishSeat st, int fish)
        {
            if (st.Task == 0 || st.Task > Tasks || fish != st.TaskFish || st.TaskDone >= st.TaskNeed) return;
            st.TaskDone++;
            if (st.TaskDone < st.TaskNeed) { c.Send(2, 305, TaskBody(st, false)); return; }
            c.Send(2, 306, TaskBody(st, true));
            a.Gold += st.Task * 100 * st.Room.Cell;
            if (st.Task < Tasks) NextTask(st, c);
        }

        static Body Created(FishRoom r, int uid, int def)
        {
            int fish = Ints(defines[def][1])[0];
            return new Body().Int(uid).Int(def).Int((int)(Num(fishCfg[fish][2]) * r.Cell));
        }

        static Body GroupBody(FishRoom r, int g, int def)
        {
            var uids = r.Fish.Where(kv => kv.Value.Group == g).Select(kv => kv.Key).ToList();
            var b = new Body().Int(g).Int(def).Int(uids.Count);
            foreach (var u in uids) b.Int(u);
            return b;
        }

        /// <summary>A fish (500) or a group (502) of a define: uids in order, one per fish of fishCountInGroup; it lives lifeDur (× LifeScale, for tests) seconds.</summary>
        static void Create(FishRoom r, int def)
        {
            var d = defines[def];
            var end = DateTime.Now.AddSeconds(Num(d[6]) * LifeScale);
            int[] fish = Ints(d[1]);
            if (d[3] != "1")
            {
                int uid = r.NextUid++;
                r.Fish[uid] = (def, fish[0], -1, end);
                All(r, 500, Created(r, uid, def));
                return;
            }
            int g = r.NextGroup++;
            int[] counts = Ints(d[5]);
            for (int i = 0; i < counts.Length; i++)
                for (int j = 0; j < counts[i]; j++) r.Fish[r.NextUid++] = (def, fish[Math.Min(i, fish.Length - 1)], g, end);
            r.Groups[g] = (def, end);
            All(r, 502, GroupBody(r, g, def));
        }

        /// <summary>Every 100 ms: ends what has lived its time, runs what was scheduled, makes fish, and now and then a tide.</summary>
        static void Tick(FishRoom r)
        {
            var now = DateTime.Now;
            foreach (var l in r.Later.Where(l => l.At <= now).ToList()) { r.Later.Remove(l); l.Run(); }
            foreach (var kv in r.Fish.Where(kv => kv.Value.Group == -1 && kv.Value.End <= now).ToList()) { r.Fish.Remove(kv.Key); All(r, 501, new Body().Int(kv.Key)); }
            foreach (var g in r.Groups.Where(g => g.Value.End <= now).ToList())
            {
                r.Groups.Remove(g.Key);
                foreach (var kv in r.Fish.Where(kv => kv.Value.Group == g.Key).ToList()) r.Fish.Remove(kv.Key);
                All(r, 503, new Body().Int(g.Key));
            }
            if (!Seated(r).Any()) { r.NextSpawn = default; return; }
            if (r.Boom >= 0)
            {
                if (now < r.BoomEnd) return;
                r.Boom = -1;
                All(r, 506, new Body().Int(0));
            }
            if (r.NextSpawn == default || now < r.NextSpawn) return;
            r.NextSpawn = now.AddMilliseconds(SpawnMs);
            if (++r.Spawns % BoomEvery == 0) { StartBoom(r, now); return; }
            var normal = defines.Where(d => d.Value[7] != "1").Select(d => d.Key).ToList();
            Create(r, normal[rnd.Next(normal.Count)]);
        }

        /// <summary>A tide (506 state 1): the fish on screen are dropped as the client clears them, then the tide's defines come at their times, then 506 state 0.</summary>
        static void StartBoom(FishRoom r, DateTime now)
        {
            var ids = booms.Keys.ToList();
            r.Boom = ids[rnd.Next(ids.Count)];
            r.Fish.Clear(); r.Groups.Clear();
            All(r, 506, new Body().Int(1));
            var at = now.AddMilliseconds(BoomPrepareMs);
            int[] defs = Ints(booms[r.Boom][1]);
            float[] durs = booms[r.Boom][2].Split('|').Select(Num).ToArray();
            for (int i = 0; i < defs.Length; i++)
            {
                int def = defs[i];
                r.Later.Add((at, () => { if (r.Boom >= 0) Create(r, def); }));
                at = at.AddSeconds(durs[Math.Min(i, durs.Length - 1)]);
            }
            r.BoomEnd = at;
        }

        /// <summary>Silence (2/411): while the silencer sits in the room, the named player's chat no longer reaches him.</summary>
        static void Silence(Server s, Session c, int id)
        {
            var a = s.ById(id);
            if (a != null) Seat(c)?.Silenced.Add(id);
            c.Send(2, 411, new Body().Int(0).Str((a?.NickName ?? "?") + " silenced", 128));
        }

        /// <summary>Chat (2/200, VIP 2/205) goes to everyone in the room with the nicknames filled in, but not to those who silenced the sender.</summary>
        static void Chat(Server s, FishRoom r, Session c, Frame f)
        {
            var rd = f.Reader();
            int len = rd.ReadInt16(); rd.ReadInt16();
            int color = rd.ReadInt32(), from = rd.ReadInt32(), to = rd.ReadInt32(), vip = rd.ReadInt32(), tvip = rd.ReadInt32();
            var text = rd.ReadBytes(len);
            var b = new Body().Short(len).Short(0).Int(color).Int(from).Int(to).Int(vip).Int(tvip).Str(s.ById(from)?.NickName, 32).Str(s.ById(to)?.NickName, 32).Bytes(text);
            foreach (var x in r.Ep.Sessions.ToList()) if (Seat(x)?.Silenced.Contains(from) != true) x.Send(2, 200, b);
        }
    }
}
