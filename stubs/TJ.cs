// Stand-in for the TJ ad, analytics, config and app SDK (namespaces TJ.ADS, TJ.GSA, TJ.CFG,
// TJ.APP, TJ.DevKit and the global CallbackInfo), written for this project from the game's calls;
// it is not the SDK. Ads are logged; a reward ad is watched at once, or none is to be had when
// TJ_NO_AD=1. Analytics events are logged. TJ_AD_SHIELD=1 shields ads, TJ_CHANNEL names the channel.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class CallbackInfo
{
    private readonly Dictionary<TJ.DevKit.EventType, Action> callbacks = new Dictionary<TJ.DevKit.EventType, Action>();
    public void Add(TJ.DevKit.EventType type, Action action) { callbacks[type] = action; }
    internal void Raise(TJ.DevKit.EventType type) { if (callbacks.TryGetValue(type, out Action action)) action(); }
}

namespace TJ.DevKit
{
    public enum EventType { 发放奖励, 关闭, 没有广告 }
}

namespace TJ.ADS
{
    public enum Place { LEFT = 0x03, RIGHT = 0x05, CENTER = 0x11, TOP = 0x30, BOTTOM = 0x50 }

    public class Param
    {
        public CallbackInfo cbi;
        public Place place;
        public bool extraAd;
    }

    public static class Api
    {
        private static bool NoAd { get { return Environment.GetEnvironmentVariable("TJ_NO_AD") == "1"; } }
        public static void ShowBanner(Param param) { Debug.Log("[ADS] banner at " + param.place); }
        public static void RemoveBanner(Param param) { Debug.Log("[ADS] banner removed"); }
        public static bool NormalReady(Param param) { return !NoAd; }
        public static void ShowNormal(Param param) { Debug.Log("[ADS] interstitial"); }
        public static bool RewardReady(Param param) { return !NoAd; }

        /// <summary>Calls 发放奖励 then 关闭, or 没有广告 when no ad is to be had.</summary>
        public static void ShowReward(Param param)
        {
            Debug.Log(NoAd ? "[ADS] no reward ad" : "[ADS] reward ad watched");
            if (NoAd)
            {
                param.cbi?.Raise(TJ.DevKit.EventType.没有广告);
                return;
            }
            param.cbi?.Raise(TJ.DevKit.EventType.发放奖励);
            param.cbi?.Raise(TJ.DevKit.EventType.关闭);
        }
    }
}

namespace TJ.GSA
{
    public class Param
    {
        public string id;
        public Dictionary<string, string> dic = new Dictionary<string, string>();
    }

    public static class Api
    {
        private static void Log(string kind, Param param) { Debug.Log("[GSA] " + kind + " " + param.id + " " + JsonConvert.SerializeObject(param.dic)); }
        public static void Event(Param param) { Log("Event", param); }
        public static void EventBegin(Param param) { Log("EventBegin", param); }
        public static void EventEnd(Param param) { Log("EventEnd", param); }
        public static void PageBegin(Param param) { Log("PageBegin", param); }
        public static void PageEnd(Param param) { Log("PageEnd", param); }
        public static void LevelStart(Param param) { Log("LevelStart", param); }
        public static void LevelFinish(Param param) { Log("LevelFinish", param); }
        public static void LevelFail(Param param) { Log("LevelFail", param); }
        public static void Pay(Param param) { Log("Pay", param); }
        public static void Buy(Param param) { Log("Buy", param); }
        public static void Use(Param param) { Log("Use", param); }
        public static void Bonus(Param param) { Log("Bonus", param); }
    }
}

namespace TJ.CFG
{
    public static class Api
    {
        /// <summary>The stand-in has no server to sync with: its config is there at once.</summary>
        public static bool synced { get { return true; } }
        public static bool shield { get { return Environment.GetEnvironmentVariable("TJ_AD_SHIELD") == "1"; } }
        public static void WaitSync(Action action) { action(); }
    }
}

namespace TJ.APP
{
    public static class Api
    {
        public static string channel { get { return Environment.GetEnvironmentVariable("TJ_CHANNEL") ?? "desktop"; } }
        public static void Quit() { Application.Quit(); }
    }
}
