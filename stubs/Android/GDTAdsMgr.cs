// Stand-in for the Java side of the GDT ad bridge (com.rentador.gdtads.GDTAdsMgr), reached through the
// engine stand-in's Android bridge. An ad service: it fetches and draws no ad; it answers each call
// through the callback proxy it was handed, and keeps what it was asked to load and show.
using System.Collections.Generic;
using UnityEngine;

namespace com.rentador.gdtads
{
    public class GDTAdsMgr
    {
        readonly Dictionary<string, (string posId, AndroidJavaProxy callback)> slots = new Dictionary<string, (string, AndroidJavaProxy)>();

        /// <summary>The manager last handed out.</summary>
        public static GDTAdsMgr Current { get; private set; }

        /// <summary>Each load, by slot name ("RewardVideo", "NativeExpress", …).</summary>
        public List<string> loads { get; } = new List<string>();

        /// <summary>Width, height, x and y sent for each native slot index.</summary>
        public Dictionary<int, int[]> nativeExpress { get; } = new Dictionary<int, int[]>();

        public HashSet<string> shown { get; } = new HashSet<string>();

        /// <summary>The fragment is reported created on the next frame.</summary>
        public static GDTAdsMgr GetInstance(AndroidJavaProxy callback)
        {
            Current = new GDTAdsMgr();
            Host.Schedule(0, () => callback.Invoke("OnFragmentCreated", new object[0]));
            return Current;
        }

        public void InitUnifiedBanner(string appId, string posId, int refreshTime, int pos, AndroidJavaProxy callback) => slots["UnifiedBanner"] = (posId, callback);
        public void InitRewardVideo(string appId, string posId, AndroidJavaProxy callback) => slots["RewardVideo"] = (posId, callback);
        public void InitUnifiedInterstitial(string appId, string posId, AndroidJavaProxy callback) => slots["UnifiedInterstitial"] = (posId, callback);
        public void InitNativeExpress(string appId, string posId, int autoHeight, AndroidJavaProxy callback) => slots["NativeExpress"] = (posId, callback);

        public void LoadUnifiedBanner() => Load("UnifiedBanner");
        public void LoadRewardVideo() => Load("RewardVideo");
        public void LoadUnifiedInterstitial() => Load("UnifiedInterstitial");

        public void LoadNativeExpress(int width, int height, int xPos, int yPos, int index)
        {
            nativeExpress[index] = new[] { width, height, xPos, yPos };
            Load("NativeExpress", index);
        }

        /// <summary>Ready, or error where the slot has no position id.</summary>
        void Load(string slot, params object[] args)
        {
            loads.Add(slot);
            Answer(slot, slots[slot].posId == "" ? "Error" : "Ready", args);
        }

        /// <summary>The slot's callback On{slot}{what}: also the host's way to close a shown ad.</summary>
        public void Answer(string slot, string what, params object[] args) => slots[slot].callback.Invoke("On" + slot + what, args);

        public void ShowRewardVideo()
        {
            Answer("RewardVideo", "Completed");
            Answer("RewardVideo", "Closed");
        }

        public void ShowUnifiedInterstitial() => shown.Add("UnifiedInterstitial");
        public void ShowNativeExpress(int index) => shown.Add("NativeExpress" + index);
        public void HideNativeExpress(int index) => shown.Remove("NativeExpress" + index);
        public void ShowUnifiedBanner() => shown.Add("UnifiedBanner");
        public void HidUnifiedBanner() => shown.Remove("UnifiedBanner");
    }
}
