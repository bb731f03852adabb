// Plain stand-in for the Umeng analytics SDK (not the real one): it keeps the app key and channel
// and prints each event while logging is on; nothing is sent anywhere.
using System;

namespace Umeng
{
    public static class Analytics
    {
        public static string AppKey, ChannelId;
        static bool log;

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            AppKey = appKey;
            ChannelId = channelId;
            Print("start " + appKey + " " + channelId);
        }
        public static void SetLogEnabled(bool value) { log = value; }
        public static void onResume(string appKey, string channelId) { Print("resume"); }
        public static void onPause() { Print("pause"); }
        public static void onKillProcess() { Print("kill"); }
        internal static void Print(string e) { if (log) Console.WriteLine("umeng: " + e); }
    }

    public static class GA
    {
        public static void StartLevel(string level) { Analytics.Print("start level " + level); }
        public static void FinishLevel(string level) { Analytics.Print("finish level " + level); }
        public static void FailLevel(string level) { Analytics.Print("fail level " + level); }
    }
}
