// The stand-in server's money part: gold for ingots, prize exchange and its history, props, VIP gold and gifts,
// the lucky wheel, the bank and referral claims, each computed from the request and the account.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Account
    {
        public int Lottery, Vip, VipValue, VipDays, Horns, CardTime, Referrals, ReferralTaken;
        public string BankPass, VipGifts = "1111111111";
        public DateTime VipGoldDay, LuckyFreeAt;
        public readonly List<(int Pay, string Name, string Date)> Exchanges = new List<(int, string, string)>();
        public int FreeLuckySeconds => Math.Max(0, (int)(LuckyFreeAt - DateTime.Now).TotalSeconds);
        public bool VipGoldTaken => VipGoldDay == DateTime.Today;
    }

    public static class Money
    {
        const int GoldPerIngot = 10000, Hour = 3600, Day = 86400;
        // Prize exchange: id → lottery cost, goods, gold paid out.
        static readonly Dictionary<int, (int Cost, string Name, int Gold)> Goods = new Dictionary<int, (int, string, int)>
        {
            [200] = (1000, "10元话费", 0), [201] = (5000, "50元话费", 0), [202] = (10, "1000金币", 1000),
            [203] = (100, "11000金币", 11000), [204] = (1000, "12万金币", 120000),
        };
        // Props for ingots: id, kind (5 horn, 14 card recorder, 16 VIP), price, count, time (card seconds, VIP days), name.
        static readonly (int Id, int Kind, int Price, int Count, int Time, string Name)[] Props =
        {
            (4, 5, 1, 2, 0, "小喇叭2个"), (5, 5, 5, 12, 0, "小喇叭12个"), (6, 5, 20, 50, 0, "小喇叭50个"),
            (7, 14, 1, 1, 3 * Hour, "记牌器3小时"), (8, 14, 2, 1, Day, "记牌器1天"), (9, 14, 10, 1, 7 * Day, "记牌器7天"),
            (10, 16, 30, 1, 30, "VIP30天"), (11, 16, 80, 1, 90, "VIP90天"), (12, 16, 300, 1, 360, "VIP360天"),
        };
        // Lucky wheel boards (1 free hourly, 2 for 3000 gold, 3 for 1 ingot): prize id 1..18 → kind and count.
        // Kinds: g gold, l lottery, h horns, c card-recorder seconds, v VIP value.
        static readonly string[] Wheel =
        {
            "g100 g100 g200 g200 g500 g500 g800 g800 g1000 g1000 g2000 g2000 g5000 g8000 g10000 g20000 g50000 g80000",
            "g1500 g3000 g3000 g5000 g5000 g10000 g100000 g500000 l1 l5 l5 l10 h1 h1 c10800 c86400 c86400 c10800",
            "l10 l50 l100 l500 l1000 l5000 l10000 g3000 g5000 g100000 g500000 v1 c86400 c86400 c10800 h1 h3 h2",
        };
        // Referral stages: people needed for each stage and its reward (same kinds, m = 30 VIP days).
        static readonly int[] Stage = { 0, 1, 5, 15, 30, 50, 75, 110, 150, 195, 245, 300, 360, 425, 495, 570 };
        static readonly string[] StageReward = { "", "g10000", "g20000", "g30000", "m30", "g40000", "g50000", "c25200", "g80000", "g100000", "g150000", "h20", "m30", "g200000", "g300000", "c604800" };
        // Top-ups by price in RMB: ingots (pay type 0) and room cards (pay type 1).
        static readonly Dictionary<int, int> IngotPacks = new Dictionary<int, int> { [6] = 6, [30] = 30, [68] = 70, [128] = 130, [328] = 350, [648] = 700 };
        static readonly Dictionary<int, int> CardPacks = new Dictionary<int, int> { [12] = 4, [18] = 6, [40] = 14, [168] = 84, [328] = 164, [648] = 324 };
        public static Random Rng = new Random();

        /// <summary>The payment provider's notice that an order was paid: credits the pack bought at that price.</summary>
        public static void Paid(Server s, int userId, int price, int payType)
        {
            lock (s.Lock)
            {
                var a = s.ById(userId);
                if (a == null) return;
                if (payType == 1 && CardPacks.TryGetValue(price, out int cards)) a.RoomCards += cards;
                if (payType == 0 && IngotPacks.TryGetValue(price, out int ingots)) { a.Ingot += ingots; a.VipValue += price; }
            }
        }

        public static void Register(Server s)
        {
            var h = s.Hall;
            h.On(1, 11, (c, f) => { var a = Acc(s, f); if (a != null) c.Send(1, 11, new Body().Int((int)a.Gold).Int(a.Lottery).Int((int)a.Ingot).Int(a.RoomCards)); });
            h.On(1, 13, (c, f) => BuyGold(c, f, Acc(s, f)));
            h.On(1, 14, (c, f) => Exchange(c, f, Acc(s, f)));
            h.On(1, 15, (c, f) =>
            {
                var a = Acc(s, f);
                if (a == null) return;
                var b = new Body();
                foreach (var e in a.Exchanges) b.Int(e.Pay).Str(e.Name, 30).Str(e.Date, 20).Zero(2);
                c.Send(1, 516, b);
                c.Send(1, 517);
            });
            h.On(1, 16, (c, f) =>
            {
                var a = Acc(s, f);
                if (a == null) return;
                string err = a.VipDays < 1 ? "您不是VIP会员或者VIP已到期" : a.VipGoldDay == DateTime.Today ? "今日已领取" : null;
                int gold = err == null ? 2000 * Math.Max(1, a.Vip) : 0;
                if (err == null) { a.Gold += gold; a.VipGoldDay = DateTime.Today; }
                c.Send(1, 16, new Body().Int(gold).Str(err ?? "", 128));
            });
            h.On(1, 17, (c, f) =>
            {
                var a = Acc(s, f);
                if (a == null) return;
                var r = f.Reader(); r.ReadInt32(); r.Str(36);
                int lev = r.ReadInt32();
                // One character per level, as the client reads it: '0' taken, '1' not yet.
                string err = a.VipDays < 1 || lev < 1 || lev > a.Vip || lev > a.VipGifts.Length ? "未达到该VIP等级" : a.VipGifts[lev - 1] == '0' ? "该等级礼包已领取" : null;
                int horns = err == null ? 2 * lev : 0, card = err == null ? lev * Day : 0;
                if (err == null) { a.VipGifts = a.VipGifts.Remove(lev - 1, 1).Insert(lev - 1, "0"); a.Horns += horns; a.CardTime += card; }
                c.Send(1, 17, new Body().Int(err == null ? 0 : 1).Int(horns).Int(card).Str(err ?? "领取成功", 128));
            });
            h.On(1, 18, (c, f) =>
            {
                var b = new Body();
                foreach (var p in Props) b.Short(p.Id).Short(p.Kind).Short(1).Zero(2).Int(p.Price).Int(p.Count).Int(p.Time).Str(p.Name, 50).Zero(2);
                c.Send(1, 18, b);
            });
            h.On(1, 19, (c, f) => BuyProp(c, f, Acc(s, f)));
            h.On(1, 518, (c, f) => Lucky(c, f, Acc(s, f)));
            h.On(1, 520, (c, f) => Referral(c, Acc(s, f)));
            h.On(1, 503, (c, f) =>
            {
                var a = Acc(s, f);
                if (a == null) return;
                var r = f.Reader(); r.ReadInt32();
                string old = r.Str(33), pass = r.Str(33);
                string err = old != (a.BankPass ?? a.Password) ? "原密码错误" : pass.Length == 0 ? "新密码不能为空" : null;
                if (err == null) a.BankPass = pass;
                Operate(c, 503, a, err);
            });
            h.On(1, 504, (c, f) =>
            {
                var a = Acc(s, f);
                if (a == null) return;
                var r = f.Reader(); r.ReadInt32();
                string pass = r.Str(33); r.ReadBytes(3);
                int score = r.ReadInt32(), type = r.ReadByte();
                // Deposits carry no password of the player's; a withdrawal needs the bank password.
                string err = score <= 0 ? "金额不正确" : type == 0 ? (score > a.Gold ? "金币不足" : null)
                    : a.BankPass == null ? "请先设置银行密码" : pass != a.BankPass ? "银行密码错误" : score > a.Bank ? "银行金币不足" : null;
                if (err == null) { long d = type == 0 ? score : -score; a.Gold -= d; a.Bank += d; }
                Operate(c, 504, a, err);
            });
        }

        static Account Acc(Server s, Frame f) => f.Body.Length >= 4 ? s.ById(BitConverter.ToInt32(f.Body, 0)) : null;

        static void Operate(Session c, int sub, Account a, string err) =>
            c.Send(1, sub, new Body().Int(err == null ? 0 : 1).Str(err ?? "", 128).Int((int)a.Gold).Int((int)a.Bank));

        static void BuyGold(Session c, Frame f, Account a)
        {
            if (a == null) return;
            var r = f.Reader(); r.ReadInt32(); r.Str(36);
            int ingots = r.ReadInt32();
            string err = ingots <= 0 ? "数量不正确" : a.Ingot < ingots ? "元宝不足" : null;
            int gold = err == null ? ingots * GoldPerIngot : 0;
            if (err == null) { a.Ingot -= ingots; a.Gold += gold; a.VipValue += ingots; }
            c.Send(1, 13, new Body().Int(err == null ? 0 : 1).Int(gold).Int((int)a.Ingot).Int(a.Vip).Int(a.VipValue).Str(err ?? "", 128));
        }

        static void Exchange(Session c, Frame f, Account a)
        {
            if (a == null) return;
            var r = f.Reader(); r.ReadInt32(); r.Str(36);
            int id = r.ReadInt32();
            string phone = r.Str(12);
            string err = !Goods.TryGetValue(id, out var g) ? "没有该商品" : a.Lottery < g.Cost ? "奖杯不足"
                : g.Gold == 0 && (phone.Length != 11 || !phone.All(char.IsDigit)) ? "手机号不正确" : null;
            string date = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            if (err == null) { a.Lottery -= g.Cost; a.Gold += g.Gold; a.Exchanges.Add((g.Cost, g.Name, date)); }
            c.Send(1, 14, new Body().Int(err == null ? 0 : 1).Int(a.Lottery).Int(err == null ? g.Cost : 0).Str(g.Name, 30).Str(date, 20)
                .Str(err ?? "兑换成功", 128).Zero(2).Int(err == null ? g.Gold : 0));
        }

        static void BuyProp(Session c, Frame f, Account a)
        {
            if (a == null) return;
            var r = f.Reader(); r.ReadInt32(); r.Str(36);
            int id = r.ReadInt32();
            var p = Props.FirstOrDefault(x => x.Id == id);
            string err = p.Id == 0 ? "没有该道具" : a.Ingot < p.Price ? "元宝不足" : null;
            if (err == null)
            {
                a.Ingot -= p.Price;
                a.VipValue += p.Price;
                if (p.Kind == 5) a.Horns += p.Count;
                if (p.Kind == 14) a.CardTime += p.Time;
                if (p.Kind == 16) { a.VipDays += p.Time; a.Vip = Math.Max(1, a.Vip); }
            }
            c.Send(1, 19, new Body().Int(err == null ? 0 : 1).Int(a.Vip).Int(a.VipValue).Int(a.Horns).Int(a.CardTime).Int(a.VipDays)
                .Str(err ?? "购买" + p.Name + "成功", 128));
        }

        static void Lucky(Session c, Frame f, Account a)
        {
            if (a == null) return;
            var r = f.Reader(); r.ReadInt32(); r.Str(36);
            int type = r.ReadInt32();
            int payGold = type == 2 ? 3000 : 0, payIngot = type == 3 ? 1 : 0;
            string err = type < 1 || type > 3 ? "没有该转盘" : type == 1 && a.LuckyFreeAt > DateTime.Now ? "免费次数未到"
                : a.Gold < payGold ? "金币不足" : a.Ingot < payIngot ? "元宝不足" : null;
            var b = new Body();
            if (err != null) { c.Send(1, 518, b.Int(1).Zero(36).Str(err, 128)); return; }
            int id = Rng.Next(1, 19);
            var won = Grant(a, Wheel[type - 1].Split(' ')[id - 1]);
            a.Gold -= payGold; a.Ingot -= payIngot;
            if (type == 1) a.LuckyFreeAt = DateTime.Now.AddHours(1);
            c.Send(1, 518, b.Int(0).Int(payGold).Int(payIngot).Int(type).Int(id).Int(won['g']).Int(won['l']).Int(won['h']).Int(won['c']).Int(won['v']).Str("", 128));
        }

        static void Referral(Session c, Account a)
        {
            if (a == null) return;
            int sum = 0, next = Stage.Length - 1;
            for (int i = 0; i < Stage.Length; i++) { sum += Stage[i]; if (a.ReferralTaken <= sum) { next = Math.Min(i + 1, Stage.Length - 1); break; } }
            if (a.Referrals < Stage[next]) { c.Send(1, 521, new Body().Str("推广人数不足，无法领取", 128)); return; }
            a.ReferralTaken += Stage[next];
            Grant(a, StageReward[next]);
            c.Send(1, 600, new Body().Int((int)a.Ingot).Int(a.Lottery).Int(a.VipDays).Int(a.VipValue).Int(a.Vip).Int(a.Horns).Int(a.CardTime).Int((int)a.Gold));
        }

        /// <summary>Adds a prize such as "g3000" to the account; returns the amount per kind.</summary>
        static Dictionary<char, int> Grant(Account a, string prize)
        {
            var won = "glhcvm".ToDictionary(k => k, k => 0);
            int n = int.Parse(prize.Substring(1));
            won[prize[0]] = n;
            a.Gold += won['g']; a.Lottery += won['l']; a.Horns += won['h']; a.CardTime += won['c']; a.VipValue += won['v'];
            if (won['m'] > 0) { a.VipDays += won['m']; a.Vip = Math.Max(1, a.Vip); }
            return won;
        }
    }
}
