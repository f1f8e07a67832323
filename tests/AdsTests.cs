/*
 * Tests drive the static GDTAdsMgr calls as a caller would. Each test steps game time through
 * Host.Step, then reads what reached the Java-side object that Java.Current returns: its loads
 * list, its nativeExpress table and its shown list. java.Answer feeds a reply, such as Closed or
 * Error, back for one kind of ad. Each ad test starts from Host.Reset and InitSdk, so timers and
 * loads from an earlier test do not carry over.
 */
using System.Collections.Generic;
using ByteDance.Union;
using UnityEngine;
using Xunit;
using Java = com.rentador.gdtads.GDTAdsMgr;

/// <summary>The ad bridges, as a caller runs them, on the stand-in Java side.</summary>
public class AdsTests
{
    static Java Init()
    {
        // Reset sets game time and timers back to zero, so every delay checked below is counted
        // from this point; Java.Current is read after InitSdk.
        Host.Reset();
        GDTAdsMgr.InitSdk();
        return Java.Current;
    }

    static void Run(float seconds)
    {
        // Advances in 0.1 s frames; the 0.001 margin absorbs float drift, so Run(0.9f) is nine
        // steps and Run(1.1f) is eleven.
        for (float t = 0; t < seconds - 0.001f; t += 0.1f) Host.Step(0.1f);
    }

    [Fact]
    public void AWatchedRewardVideoGivesTheRewardAndLoadsTheNext()
    {
        var java = Init();
        GDTAdsMgr.LoadRewardVideo();
        Run(0.9f);
        // Loads are delayed: none has happened at 0.9 s, and the first one appears by 1.1 s.
        Assert.Empty(java.loads);
        Run(0.2f);
        Assert.Equal(new[] { "RewardVideo" }, java.loads);
        int rewards = 0;
        GDTAdsMgr.ShowRewardVideo(() => rewards++);
        // Here the reward callback has already run when ShowRewardVideo returns, and the next load
        // has already been made.
        Assert.True(rewards == 1 && java.loads.Count == 2);
    }

    [Fact]
    public void FailedAdsRetryAfterTenSecondsAndAClosedInterstitialReloadsAtOnce()
    {
        var java = Init();
        GDTAdsMgr.LoadUnifiedBanner();
        GDTAdsMgr.LoadUnifiedInterstitial();
        Run(1.1f);
        Assert.Equal(new[] { "UnifiedBanner", "UnifiedInterstitial" }, java.loads);
        GDTAdsMgr.ShowUnifiedInterstitial();
        java.Answer("UnifiedInterstitial", "Closed");
        // Closing the interstitial reloads it with no step in between, taking the count from 2 to
        // 3.
        Assert.Equal(3, java.loads.Count);
        Run(9.8f);
        Assert.Equal(3, java.loads.Count);
        Run(0.3f);
        // The fourth load, a banner, comes between 9.8 and 10.1 s after the close.
        Assert.Equal("UnifiedBanner", java.loads[3]);
        // An Error reply for the reward video likewise leads to a new load within 10.1 s.
        java.Answer("RewardVideo", "Error");
        Run(10.1f);
        Assert.Contains("RewardVideo", java.loads);
    }

    [Fact]
    public void NativeAdsGetTheSizeAndPlaceOfTheirRects()
    {
        var java = Init();
        (Screen.width, Screen.height) = (1024, 2048);
        // The camera is passed to LoadNativeExpress together with the rects.
        var cam = new GameObject("Camera").AddComponent<Camera>();
        RectTransform Rect(float x, float y, float w, float h)
        {
            var rect = (RectTransform)new GameObject("Ad").transform;
            (rect.position, rect.sizeDelta) = (new Vector3(x, y), new Vector2(w, h));
            return rect;
        }
        GDTAdsMgr.LoadNativeExpress(Rect(256, 1280, 512, 512), Rect(512, 512, 1024, 256), cam);
        Assert.Empty(java.loads);
        Run(1.1f);
        // Index 0 and index 1 follow the order in which the two rects were passed.
        Assert.Equal(new[] { 409, 512, -256, -256 }, java.nativeExpress[0]);
        Assert.Equal(new[] { 819, 256, 0, 512 }, java.nativeExpress[1]);
        java.nativeExpress.Clear();
        java.Answer("NativeExpress", "Closed", 1);
        Run(10.1f);
        Assert.Equal(new[] { 819, 256, 0, 512 }, java.nativeExpress[1]);
        // After the Clear, only the closed ad, index 1, is loaded again by 10.1 s; index 0 does
        // not come back.
        Assert.False(java.nativeExpress.ContainsKey(0));
        GDTAdsMgr.ShowNative2();
        GDTAdsMgr.ShowUnifiedBanner();
        GDTAdsMgr.HideUnifiedBanner();
        // ShowNative2 is recorded as NativeExpress1, and the banner that was shown and then hidden
        // leaves nothing in shown.
        Assert.Equal(new[] { "NativeExpress1" }, java.shown);
        GDTAdsMgr.HideNative2();
        Assert.Empty(java.shown);
    }

    class Listener : IDislikeInteractionListener
    {
        public readonly List<string> answers = new List<string>();
        /// <summary>
        /// Index and text are joined, so one string checks both values of a choice.
        /// </summary>
        public void OnSelected(int index, string text) => answers.Add(index + text);
        public void OnCancel() => answers.Add("cancel");
    }

    [Fact]
    public void TheDislikeDialogsAnswersReachTheListener()
    {
        // This test needs no Host.Reset or InitSdk: it wraps its own AndroidJavaObject, made from
        // the TTAdDislike class name.
        var dislike = new AdDislike(new AndroidJavaObject("com.bytedance.sdk.openadsdk.TTAdDislike"));
        var listener = new Listener();
        dislike.SetDislikeInteractionCallback(listener);
        dislike.ShowDislikeDialog();
        // Shown acts on the dialog that was shown last, so the choice here and the cancel below
        // each reach the listener once.
        com.bytedance.sdk.openadsdk.TTAdDislike.Shown.Choose(2, "不感兴趣");
        dislike.ShowDislikeDialog();
        com.bytedance.sdk.openadsdk.TTAdDislike.Shown.Cancel();
        Assert.Equal(new[] { "2不感兴趣", "cancel" }, listener.answers);
    }
}
