// Stand-in for the Umeng analytics SDK (Umeng.Analytics, GA): calls are recorded in a list, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        public static readonly List<string> Calls = new List<string>();
        static bool log;

        protected static void Record(string call, params object[] args)
        {
            var line = call + "(" + string.Join(", ", args) + ")";
            Calls.Add(line);
            if (log) Debug.Log("[Umeng] " + line);
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) => Record(nameof(StartWithAppKeyAndChannelId), appKey, channelId);
        /// <summary>
        /// Here the flag only echoes recorded calls, this one included, to the Unity console; in
        /// the Umeng SDK it turns on the SDK's own debug log.
        /// </summary>
        public static void SetLogEnabled(bool value) { log = value; Record(nameof(SetLogEnabled), value); }
    }

    public class GA : Analytics
    {
        public enum BonusSource { Source1 = 1, Source2, Source3, Source4 }
        public enum PaySource { Source1 = 1, Source2, Source3, Source4 }
        public static void ProfileSignIn(string userId) => Record(nameof(ProfileSignIn), userId);
        public static void ProfileSignOff() => Record(nameof(ProfileSignOff));
        public static void StartLevel(string level) => Record(nameof(StartLevel), level);
        public static void FinishLevel(string level) => Record(nameof(FinishLevel), level);
        public static void SetUserLevel(int level) => Record(nameof(SetUserLevel), level);
        public static void Bonus(double coin, BonusSource source) => Record(nameof(Bonus), coin, source);
        public static void Pay(double cash, PaySource source, double coin) => Record(nameof(Pay), cash, source, coin);
        public static void Buy(string item, int amount, double price) => Record(nameof(Buy), item, amount, price);
        public static void Use(string item, int amount, double price) => Record(nameof(Use), item, amount, price);
    }
}
