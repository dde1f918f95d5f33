// The hall's login side of the stand-in server: account login (1/9) and WeChat register (1/22),
// answered with the version notice (3/100), login success (1/100) with its extension blocks, the hall's switch (1/104),
// the addition score (1/103), the game list (2/101) and login finish (1/102); an empty account or a wrong password gets
// the login error (1/101).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace GameServer
{
    public partial class Account
    {
        public int Face, Gender;
        public string UnionId;
        public bool Confirmed;
        public DateTime LastLogin;
    }

    public static class Login
    {
        /// <summary>The games the hall lists: kind id, name, process name.</summary>
        public static readonly List<(int Kind, string Name, string Process)> Games = new List<(int, string, string)>
        {
            (606, "打大A", "DaDaA"), (605, "捕鱼", "Fishing"), (609, "干瞪眼", "GanDengYan"),
        };
        /// <summary>The client version the hall serves: an older client is told to update, and let in unless ForceUpdate.</summary>
        public static int PlazaVersion = 1572875;
        public static bool ForceUpdate;
        public const int NewAccountGold = 20000;
        /// <summary>The hall's switch sent at login (1/104): whether it shows its activity, VIP, wheel and other buttons. From
        /// PhoneControl.txt in the server's www folder when it starts (0 hides); shown without it.</summary>
        public static bool ShowButtons = true;

        public static void Register(Server s)
        {
            var control = Path.Combine(s.Www, "PhoneControl.txt");
            ShowButtons = !File.Exists(control) || File.ReadAllText(control).Trim() != "0";
            s.Hall.On(1, 9, (c, f) =>
            {
                var r = f.Reader();
                int version = r.ReadInt32();
                string name = r.Str(32), pass = r.Str(33);
                if (Outdated(c, version)) return;
                if (!s.Accounts.TryGetValue(name, out var a) && name.Length > 0) (a = Make(s, name, pass, name, 0, 0)).Confirmed = true;
                else if (a?.Password != Hash(pass)) { Error(c, 3, name, "帐号或密码错误，请重新输入！"); return; }
                Success(s, c, a);
            });
            s.Hall.On(1, 22, (c, f) => Regist(s, c, f));
        }

        // WeChat register: face, gender, pad, version, spreader 32, account 32, password 33, nickname 32, machine id 32,
        // pad 3, union id, WeChat union id 50 ... A WeChat user who registered before logs in to that account again.
        static void Regist(Server s, Session c, Frame f)
        {
            var r = f.Reader();
            int face = r.ReadUInt16(), gender = r.ReadByte(); r.ReadByte();
            int version = r.ReadInt32();
            r.Str(32);
            string name = r.Str(32), pass = r.Str(33), nick = r.Str(32);
            r.Str(32); r.ReadBytes(3); r.ReadInt32();
            string union = r.Str(50);
            if (Outdated(c, version)) return;
            var a = s.Accounts.Values.FirstOrDefault(x => x.UnionId == union);
            if (a == null && s.Accounts.ContainsKey(name)) { Error(c, 2, name, "帐号已存在，请重新注册！"); return; }
            a ??= Make(s, name, pass, nick, face, gender);
            a.UnionId = union;
            Success(s, c, a);
        }

        static Account Make(Server s, string name, string pass, string nick, int face, int gender)
        {
            var a = new Account { UserId = 10001 + s.Accounts.Count, Name = name, Password = Hash(pass), NickName = nick, Face = face, Gender = gender, Gold = NewAccountGold };
            s.Accounts[name] = a;
            return a;
        }

        // The client logs in with the password's hash and keeps (and changes, binds, confirms with) the hash of that: the account holds the latter.
        static string Hash(string p) => Convert.ToHexStringLower(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(p)));

        static void Error(Session c, int code, string name, string text) => c.Send(1, 101, new Body().Int(code).Str(name, 32).Str(text, 128));

        // An older client hears of the new version (update, then whether it may go on); true when it may not.
        static bool Outdated(Session c, int version)
        {
            if (version < PlazaVersion) c.Send(3, 100, new Body().Byte(1).Byte(ForceUpdate ? 0 : 1).Short(0).Int(version).Int(PlazaVersion));
            return version < PlazaVersion && ForceUpdate;
        }

        static void Success(Server s, Session c, Account a)
        {
            c.UserId = a.UserId;
            bool first = a.LastLogin.Date != DateTime.Today;
            a.LastLogin = DateTime.Now;
            var b = new Body().Short(a.Face).Byte(a.Gender).Byte(a.Vip > 0 ? 1 : 0).Int(a.UserId).Int(a.UserId).Int(0)
                .Int((int)a.Gold).Int((int)a.Bank).Byte(0).Byte(0).Byte(a.Confirmed ? 1 : 0).Byte(a.BankPass != null ? 1 : 0).Byte(first ? 1 : 0).Zero(332 - 29);
            foreach (var (type, text) in new[] { (3, a.Name), (11, a.NickName), (4, a.Password) })
            {
                var t = Encoding.UTF8.GetBytes(text);
                b.Short(t.Length).Short(type).Bytes(t);
            }
            c.Send(1, 100, b.Short(0).Short(0));
            c.Send(1, 104, new Body().Byte(ShowButtons ? 1 : 0));
            c.Send(1, 103, new Body().Int(a.Lottery).Int((int)a.Ingot).Int(a.Vip).Int(a.CardTime).Int(a.FreeLuckySeconds).Int(a.VipDays).Int(a.Horns)
                .Int(a.VipValue).Int(Hall.LowGold).Str(a.VipGifts, 10).Byte(a.VipDays > 0 ? 1 : 0).Byte(a.VipGoldTaken ? 0 : 1).Int(a.Referrals).Int(a.ReferralTaken)
                .Byte(0).Zero(3).Int(a.RoomCards).Byte(a.CardShared ? 1 : 0).Zero(3));
            var kinds = new Body();
            for (int i = 0; i < Games.Count; i++)
                kinds.Short(i + 1).Short(1).Short(Games[i].Kind).Short(0).Int(0).Int(s.Hall.Sessions.Count).Str(Games[i].Name, 32).Str(Games[i].Process, 32);
            c.Send(2, 101, kinds);
            c.Send(1, 102);
        }
    }
}
