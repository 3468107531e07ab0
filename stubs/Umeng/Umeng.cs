// Stand-in for the Umeng analytics SDK: every call prints one line and reaches no server.
using System;

namespace Umeng
{
    public static class Analytics
    {
        public static string AppKey { get; private set; }
        public static string ChannelId { get; private set; }

        internal static void Report(string call)
        {
            Console.WriteLine("Umeng " + call);
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            AppKey = appKey;
            ChannelId = channelId;
            Report("Analytics.StartWithAppKeyAndChannelId(" + appKey + ", " + channelId + ")");
        }

        /// <summary>
        /// SetLogEnabled changes nothing in this stub: Report prints every call whatever the flag,
        /// while in the SDK the flag turns the SDK's own log output on or off.
        /// </summary>
        public static void SetLogEnabled(bool value)
        {
            Report("Analytics.SetLogEnabled(" + value + ")");
        }

        public static void onResume(string appKey, string channelId)
        {
            Report("Analytics.onResume(" + appKey + ", " + channelId + ")");
        }

        public static void onPause()
        {
            Report("Analytics.onPause()");
        }

        public static void onKillProcess()
        {
            Report("Analytics.onKillProcess()");
        }
    }

    public static class GA
    {
        public enum PaySource
        {
            Source9 = 9,
        }

        public enum BonusSource
        {
            Source2 = 2,
            Source3 = 3,
            Source4 = 4,
        }

        public static void StartLevel(string level)
        {
            Analytics.Report("GA.StartLevel(" + level + ")");
        }

        public static void FinishLevel(string level)
        {
            Analytics.Report("GA.FinishLevel(" + level + ")");
        }

        public static void FailLevel(string level)
        {
            Analytics.Report("GA.FailLevel(" + level + ")");
        }

        public static void Pay(double cash, PaySource source, double coin)
        {
            Analytics.Report("GA.Pay(" + cash + ", " + source + ", " + coin + ")");
        }

        public static void Bonus(double coin, BonusSource source)
        {
            Analytics.Report("GA.Bonus(" + coin + ", " + source + ")");
        }

        public static void Bonus(string item, int amount, double price, BonusSource source)
        {
            Analytics.Report("GA.Bonus(" + item + ", " + amount + ", " + price + ", " + source + ")");
        }

        public static void Buy(string item, int amount, double price)
        {
            Analytics.Report("GA.Buy(" + item + ", " + amount + ", " + price + ")");
        }

        public static void Use(string item, int amount, double price)
        {
            Analytics.Report("GA.Use(" + item + ", " + amount + ", " + price + ")");
        }
    }
}
