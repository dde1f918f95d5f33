// Stand-in game server, hall part: profile, password, binding, daily sign-in, relief gold, daily tasks, personal messages, room lists.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GameServer
{
    public partial class Account
    {
        public int SignCount, ReliefUsed, MsgRead;
        public DateTime SignDay, ReliefDay;
        public readonly Dictionary<int, DateTime> TaskTaken = new Dictionary<int, DateTime>();
        public readonly List<(int Id, string Title, string Text)> Msgs = new List<(int, string, string)>();
    }

    public static class Hall
    {
        public const int LowGold = 500, Relief = 2000, ReliefPerDay = 3;
        // Each game part with a Kind and ServerRecords(Server) gives its rooms' 2/103 records.
        static readonly ILookup<int, MethodInfo> games = typeof(Server).Assembly.GetTypes()
            .Where(t => t.Namespace == "GameServer" && t.GetField("Kind") != null && t.GetMethod("ServerRecords", new[] { typeof(Server) }) != null)
            .ToLookup(t => (int)t.GetField("Kind").GetValue(null), t => t.GetMethod("ServerRecords", new[] { typeof(Server) }));

        // Daily tasks: id, type, gift type (1 gold, 2 lottery, 3 ingots), gift, count needed, text, progress from the account.
        static readonly (int Id, int Type, int Gift, int Value, int Total, string Text, Func<Account, int> Done)[] Tasks =
        {
            (1, 1, 1, 500, 1, "每日登录游戏", a => 1),
            (2, 2, 2, 5, 1, "完成每日签到", a => a.SignDay == DateTime.Today ? 1 : 0),
            (3, 3, 3, 1, 1, "领取VIP每日金币", a => a.VipGoldDay == DateTime.Today ? 1 : 0),
        };

        static bool Pass(Account a, string p) => a != null && a.Password == p;
        static Body Result(int code, string text, Account a) => new Body().Int(code).Str(text, 128).Int((int)(a?.Gold ?? 0)).Int((int)(a?.Bank ?? 0));
        static void Note(Account a, string title, string text) => a.Msgs.Add((a.Msgs.Count + 1, title, text));
        static int Streak(Account a) => a.SignDay >= DateTime.Today.AddDays(-1) ? a.SignCount : 0;

        public static void Register(Server s)
        {
            var h = s.Hall;
            h.On(1, 501, (c, f) =>
            {
                var r = f.Reader();
                var a = s.ById(r.ReadInt32());
                byte gender = r.ReadByte();
                string pass = r.Str(33), nick = r.Str(32).Trim();
                string err = !Pass(a, pass) ? "密码错误" : nick.Length == 0 ? "昵称不能为空"
                    : s.Accounts.Values.Any(o => o != a && o.NickName == nick) ? "昵称已被使用" : null;
                if (err == null && nick != a.NickName) Note(a, "资料修改", "昵称已改为" + nick);
                if (err == null) { a.NickName = nick; a.Gender = gender; }
                c.Send(1, 501, Result(err == null ? 0 : 1, err ?? "修改成功", a));
            });
            h.On(1, 502, (c, f) =>
            {
                var r = f.Reader();
                var a = s.ById(r.ReadInt32());
                string old = r.Str(33), neu = r.Str(33);
                bool ok = Pass(a, old) && neu.Length > 0;
                if (ok) { a.Password = neu; Note(a, "密码修改", "登录密码已修改"); }
                c.Send(1, 502, Result(ok ? 0 : 1, ok ? "修改成功" : "原密码错误", a));
            });
            h.On(1, 505, (c, f) =>
            {
                var r = f.Reader();
                var a = s.ById(r.ReadInt32());
                string pass = r.Str(33), neu = r.Str(33), oldName = r.Str(32), name = r.Str(32).Trim();
                string err = !Pass(a, pass) || a.Name != oldName ? "账号验证失败" : a.Confirmed ? "账号已绑定"
                    : name.Length < 6 ? "账号长度不能小于6位" : s.Accounts.ContainsKey(name) ? "账号已存在" : null;
                if (err == null)
                {
                    s.Accounts.Remove(a.Name);
                    s.Accounts[a.Name = name] = a;
                    a.Password = neu;
                    a.Confirmed = true;
                    Note(a, "账号绑定", "已绑定账号" + name);
                }
                c.Send(1, 505, Result(err == null ? 0 : 1, err ?? "绑定成功", a));
            });
            h.On(1, 506, (c, f) =>
            {
                var a = s.ById(f.Reader().ReadInt32());
                if (a == null) return;
                c.Send(1, 506, new Body().Int(Streak(a)).Int(a.SignDay == DateTime.Today ? 1 : 0));
            });
            h.On(1, 507, (c, f) =>
            {
                var r = f.Reader();
                var a = s.ById(r.ReadInt32());
                if (!Pass(a, r.Str(36)) || a.SignDay == DateTime.Today) { c.Send(1, 507, new Body().Int(0).Int(0)); return; }
                int day = Streak(a) % 5, gold = 1000 + 250 * day;
                a.SignCount = Streak(a) + 1;
                a.SignDay = DateTime.Today;
                a.Gold += gold;
                Note(a, "每日签到", "签到第" + (day + 1) + "天，获得" + gold + "金币");
                c.Send(1, 507, new Body().Int(gold).Int((int)a.Gold));
            });
            h.On(1, 508, (c, f) =>
            {
                var a = s.ById(f.Reader().ReadInt32());
                if (a != null) c.Send(1, 508, new Body().Int(ReliefLeft(a)));
            });
            h.On(1, 509, (c, f) =>
            {
                var r = f.Reader();
                var a = s.ById(r.ReadInt32());
                string err = !Pass(a, r.Str(36)) ? "账号验证失败" : ReliefLeft(a) == 0 ? "今日救济金已领完"
                    : a.Gold + a.Bank >= LowGold ? "金币不少于" + LowGold + "，不能领取救济金" : null;
                if (err == null)
                {
                    a.ReliefUsed = ReliefLeft(a) == ReliefPerDay ? 1 : a.ReliefUsed + 1;
                    a.ReliefDay = DateTime.Today;
                    a.Gold += Relief;
                }
                c.Send(1, 509, new Body().Int(err == null ? Relief : 0).Str(err ?? "", 128));
            });
            h.On(1, 601, (c, f) =>
            {
                var a = s.ById(f.Reader().ReadInt32());
                if (a == null) return;
                // One 152-byte record (SizeOfStruct.cs: seven ints and a 124-byte text) a message: the client counts records by 152
                // bytes but reads 156 each (a 128-byte text), so only a message's last record is read right.
                foreach (var t in Tasks)
                {
                    int done = Math.Min(t.Done(a), t.Total);
                    int state = a.TaskTaken.TryGetValue(t.Id, out var d) && d == DateTime.Today ? 2 : done >= t.Total ? 1 : 0;
                    c.Send(1, 510, new Body().Int(t.Id).Int(t.Gift).Int(t.Value).Int(state).Int(done).Int(t.Total).Int(t.Type).Str(t.Text, 124));
                }
                c.Send(1, 511);
            });
            h.On(1, 512, (c, f) =>
            {
                var r = f.Reader();
                var a = s.ById(r.ReadInt32());
                int id = r.ReadInt32();
                var t = Tasks.FirstOrDefault(x => x.Id == id);
                string err = !Pass(a, r.Str(36)) ? "账号验证失败" : t.Id == 0 ? "任务不存在"
                    : a.TaskTaken.TryGetValue(id, out var d) && d == DateTime.Today ? "奖励已领取" : t.Done(a) < t.Total ? "任务未完成" : null;
                if (err == null)
                {
                    a.TaskTaken[id] = DateTime.Today;
                    if (t.Gift == 1) a.Gold += t.Value; else if (t.Gift == 2) a.Lottery += t.Value; else a.Ingot += t.Value;
                    Note(a, "每日任务", "完成任务：" + t.Text);
                }
                c.Send(1, 512, new Body().Int(err == null ? 1 : 0).Int(err == null ? t.Value : 0).Int(t.Gift).Str(err ?? "", 128));
            });
            h.On(1, 513, (c, f) =>
            {
                var a = s.ById(f.Reader().ReadInt32());
                if (a == null) return;
                var b = new Body();
                foreach (var m in Enumerable.Reverse(a.Msgs))
                    b.Int(m.Id).Int(0).Int(m.Id <= a.MsgRead ? 1 : 0).Str(m.Title, 50).Str(m.Text, 500);
                c.Send(1, 513, b);
                c.Send(1, 514);
            });
            h.On(1, 515, (c, f) =>
            {
                var r = f.Reader();
                var a = s.ById(r.ReadInt32());
                if (Pass(a, r.Str(36))) a.MsgRead = Math.Max(a.MsgRead, r.ReadInt32());
            });
            h.On(1, 12, (c, f) =>
            {
                var r = f.Reader();
                int n = Math.Min(r.ReadInt32(), 20);
                for (int i = 0; i < n; i++)
                {
                    var b = games[r.ReadInt32()].SelectMany(m => (byte[])m.Invoke(null, new object[] { s })).ToArray();
                    if (b.Length > 0) c.Send(2, 103, b);
                }
            });
        }

        static int ReliefLeft(Account a) => ReliefPerDay - (a.ReliefDay == DateTime.Today ? a.ReliefUsed : 0);
    }
}
