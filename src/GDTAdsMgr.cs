/*
 * Bridges Unity to an Android Java ad manager through one AndroidJavaObject, covering banner,
 * rewarded video, interstitial and two native express slots. InitSdk must run first: it obtains
 * the Java instance and registers callback wrappers, each around a fresh GDTAdsMgr, and all state
 * is static, so every instance shares it. Load calls retry once a second until the Java side
 * reports OnFragmentCreated. After that, the Java side reports through the instance callbacks,
 * which update the ready flags and reload ads: after fReloadTime seconds on error, or at once
 * after a reward completes or an interstitial closes.
 */
using System;
using System.Linq;
using UnityEngine;
using UniRx;

public class GDTAdsMgr: IUnifiedBannerCallback, IRewardVideoCallback, IUnifiedInterstitialCallback, INativeExpressCallback, IGDTAdsMgrCallback
{
    /// <summary>
    /// Geometry of native slot 0 is cached here by LoadNativeExpress, so ReloadNative can request
    /// the same size and position later without the RectTransform.
    /// </summary>
    private static int nativeWidth1;
    private static int nativeHeight1;
    private static int nativeXPos1;
    private static int nativeYPos1;
    
    /// <summary>
    /// Geometry of native slot 1, cached in the same way.
    /// </summary>
    private static int nativeWidth2;
    private static int nativeHeight2;
    private static int nativeXPos2;
    private static int nativeYPos2;

    /// <summary>
    /// Gates every Load method. It is set only by OnFragmentCreated and cleared by InitSdk.
    /// </summary>
    static bool bFragmentCreated = false;
    static private AndroidJavaObject mgrJo;
    
    /// <summary>
    /// Ready flags are set by the matching Ready callbacks and cleared on error, close or
    /// completion.
    /// </summary>
    static private bool bUnifiedBannerReady { get; set; }
    static private bool bRewardVideoReady { get; set; }
    static private bool bUnifiedInterstitialReady { get; set; }
    static private bool bNativeExpree1Ready { get; set; }
    static private bool bNativeExpree2Ready { get; set; }
    
    /// <summary>
    /// Holds the reward action from the most recent ShowRewardVideo. It is not cleared after being
    /// invoked.
    /// </summary>
    static System.Action rewardCallback;

    /// <summary>
    /// Values passed to the Java init calls. The int and bool values are forwarded unchanged,
    /// except the auto-height flag, which becomes 1 or 0.
    /// </summary>
    static private class GDTAdsSetting
    {
        public const string strAppID = "YOUR_GDT_APP_ID";
        
        public const string strUnifiedBannerPosID = "";
        public const int nBannerRefreshTime = 30;
        public const int nUnifiedBannerPos = 0;
        
        public const string strRewardVideoPosID = "0";
        
        public const string strUnifiedInterstitialPosID = "YOUR_INTERSTITIAL_POS_ID";
        
        public const string strNativeExpressPosID = "0";
        public const bool bNativeExpressAutoHeight = true;
    }

    /// <summary>
    /// Delay in seconds before reloading after an error, or after a native ad closes.
    /// </summary>
    static private float fReloadTime = 10f;
    
    /// <summary>
    /// Resets the fragment gate and ready flags first, so a re-init blocks loading again until the
    /// Java side reports a new fragment.
    /// </summary>
    public static void InitSdk()
    {
        bFragmentCreated = false;

        bUnifiedBannerReady = false;
        bRewardVideoReady = false;
        bUnifiedInterstitialReady = false;
        bNativeExpree1Ready = false;
        bNativeExpree2Ready = false;
        
        mgrJo = new AndroidJavaClass("com.rentador.gdtads.GDTAdsMgr")
            .CallStatic<AndroidJavaObject>("GetInstance", new GDTAndroidMgrCallback(new GDTAdsMgr()));
        
        // 初始化bannr广告
        mgrJo.Call("InitUnifiedBanner", 
            GDTAdsSetting.strAppID, 
            GDTAdsSetting.strUnifiedBannerPosID,
            GDTAdsSetting.nBannerRefreshTime,
            GDTAdsSetting.nUnifiedBannerPos,
            new UnifiedBannerCallback(new GDTAdsMgr()));
        
        // 初始化激励视频
        mgrJo.Call("InitRewardVideo",
            GDTAdsSetting.strAppID,
            GDTAdsSetting.strRewardVideoPosID,
            new RewardVideoCallback(new GDTAdsMgr()));
        
        // 初始化插屏广告
        mgrJo.Call("InitUnifiedInterstitial",
            GDTAdsSetting.strAppID,
            GDTAdsSetting.strUnifiedInterstitialPosID,
            new UnifiedInterstitialback(new GDTAdsMgr()));
        
        // 初始化原生模板广告
        mgrJo.Call("InitNativeExpress",
            GDTAdsSetting.strAppID,
            GDTAdsSetting.strNativeExpressPosID,
            Convert.ToInt32(GDTAdsSetting.bNativeExpressAutoHeight),
            new NativeExpressCallback(new GDTAdsMgr()));
    }
    
    /// <summary>
    /// Polls through a UniRx timer: each attempt before the fragment exists schedules another
    /// attempt one second later, with no limit on retries.
    /// </summary>
    public static void LoadUnifiedBanner()
    {
        if (bFragmentCreated)
        {
            mgrJo.Call("LoadUnifiedBanner");
        }
        else
        {
            Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe(_ => 
            {
                LoadUnifiedBanner();
            });
        }
    }
    
    public static void LoadRewardVideo()
    {
        if (bFragmentCreated)
        {
            mgrJo.Call("LoadRewardVideo");
        }
        else
        {
            Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe(_ => 
            {
                LoadRewardVideo();
            });
        }
    }

    public static void LoadUnifiedInterstitial()
    {
        if (bFragmentCreated)
        {
            mgrJo.Call("LoadUnifiedInterstitial");
        }
        else
        {
            Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe(_ => 
            {
                LoadUnifiedInterstitial();
            });
        }
    }

    /// <summary>
    /// Both slots use the same rect, rect and camera that were passed in, even across retries.
    /// Geometry is computed only once the fragment exists, and the last argument selects slot 0 or
    /// 1.
    /// </summary>
    public static void LoadNativeExpress(RectTransform rect1, RectTransform rect2, Camera cam)
    {
        if (bFragmentCreated)
        {
            CalcSizeAndPos(rect1, cam, out nativeWidth1, out nativeHeight1, out nativeXPos1, out nativeYPos1);
            CalcSizeAndPos(rect2, cam, out nativeWidth2, out nativeHeight2, out nativeXPos2, out nativeYPos2);
        
            mgrJo.Call("LoadNativeExpress", nativeWidth1, nativeHeight1, nativeXPos1, nativeYPos1, 0);
            mgrJo.Call("LoadNativeExpress", nativeWidth2, nativeHeight2, nativeXPos2, nativeYPos2, 1);
        }
        else
        {
            Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe(_ => 
            {
                LoadNativeExpress(rect1, rect2, cam);
            });
        }
    }

    /// <summary>
    /// The Show and Hide methods do not check bFragmentCreated or the ready flags, and they need
    /// mgrJo to be set by InitSdk.
    /// </summary>
    public static void ShowUnifiedBanner()
    {
        Debug.Log("GDT:Unity.GDTAdsMgr:ShowUnifiedBanner");
        mgrJo.Call("ShowUnifiedBanner");
    }

    /// <summary>
    /// The action is stored before showing, so OnRewardVideoCompleted can invoke it.
    /// </summary>
    public static void ShowRewardVideo(System.Action _rewardCallback)
    {
        Debug.Log("GDT:Unity.GDTAdsMgr:ShowRewardVideo");
        rewardCallback = _rewardCallback;
        mgrJo.Call("ShowRewardVideo");
    }

    public static void ShowUnifiedInterstitial()
    {
        Debug.Log("GDT:Unity.GDTAdsMgr:ShowUnifiedInterstitial");
        mgrJo.Call("ShowUnifiedInterstitial");
    }

    public static void ShowNative1()
    {
        Debug.Log("GDT:Unity.GDTAdsMgr:ShowNative1");

        mgrJo.Call("ShowNativeExpress", 0);
    }
    
    public static void ShowNative2()
    {
        Debug.Log("GDT:Unity.GDTAdsMgr:ShowNative2");

        mgrJo.Call("ShowNativeExpress", 1);
    }

    public static void HideNative1()
    {
        mgrJo.Call("HideNativeExpress", 0);
    }
    
    public static void HideNative2()
    {
        mgrJo.Call("HideNativeExpress", 1);
    }
    
    public static void HideUnifiedBanner()
    {
        mgrJo.Call("HidUnifiedBanner");
    }

    /// <summary>
    /// Converts a UI rect into pixel size and a pixel offset from the screen centre.
    /// GetWorldCorners orders the corners bottom-left, top-left, top-right, bottom-right, so [0],
    /// [1] and [3] give the left, top and right edges.
    /// </summary>
    private static void CalcSizeAndPos(RectTransform rect, Camera cam, out int width, out int height, out int xPos, out int yPos)
    {
        Vector3[] corners = new Vector3[4];
        rect.GetWorldCorners(corners);
        
        // World corners go to screen pixels through cam, then to viewport coordinates in 0..1
        // through Camera.main.
        Vector2[] screenPoints = corners.Select(p => RectTransformUtility.WorldToScreenPoint(cam, p))
            .Select(p => (Vector2)Camera.main.ScreenToViewportPoint(p))
            .ToArray();
                
        // On a 1000x2000 screen, take a rect spanning x 0.1 to 0.5 and y 0.2 to 0.4 in the
        // viewport. That gives xCenter -0.2 and yCenter 0.2, so xPos is -200 and yPos is 400. The
        // y offset is positive below the centre.
        var xCenter = (screenPoints[3].x + screenPoints[0].x) / 2 - 0.5f;
        var yCenter = 0.5f - (screenPoints[1].y + screenPoints[0].y) / 2;
        
        var widthScale = screenPoints[3].x - screenPoints[0].x;
        var heightScale = screenPoints[1].y - screenPoints[0].y;

        // Width is 80% of the rect's pixel width: floor(1000*0.4*0.8) = 320. Height is not scaled:
        // floor(2000*0.2) = 400.
        width = Mathf.FloorToInt(Screen.width * widthScale * 0.8f);
        height = Mathf.FloorToInt(Screen.height * heightScale);
        xPos = Mathf.FloorToInt(Screen.width * xCenter);
        yPos = Mathf.FloorToInt(Screen.height * yCenter);
    }

    /// <summary>
    /// Unblocks all pending and future Load polling.
    /// </summary>
    public void OnFragmentCreated()
    {
        bFragmentCreated = true;
        
        Debug.Log("GDT:Unity收到OnFragmentCreated");
    }
    
    public void OnUnifiedBannerReady()
    {
        Debug.Log("GDT:Unity收到回调:OnUnifiedBannerReady");
        
        bUnifiedBannerReady = true;
    }

    public void OnUnifiedBannerError()
    {
        Debug.Log("GDT:Unity收到回调:OnUnifiedBannerError");
        
        bUnifiedBannerReady = false;

        // Error reloads call Java directly, bypassing the fragment gate, because the fragment
        // already exists by then.
        Observable.Timer(TimeSpan.FromSeconds(fReloadTime)).Subscribe(_ => 
        {
            mgrJo.Call("LoadUnifiedBanner");
        });
    }

    public void OnRewardVideoReady() 
    {
        Debug.Log("GDT:Unity收到回调:OnRewardVideoReady");
        
        bRewardVideoReady = true; 
    }

    public void OnRewardVideoError()
    {
        Debug.Log("GDT:Unity收到回调:OnRewardVideoError");
        
        bRewardVideoReady = false;

        Observable.Timer(TimeSpan.FromSeconds(fReloadTime)).Subscribe(_ => 
        {
            mgrJo.Call("LoadRewardVideo");
        });
    }

    /// <summary>
    /// The reward action runs before the next video is requested. This reload is immediate, unlike
    /// the delayed reload after an error.
    /// </summary>
    public void OnRewardVideoCompleted() 
    {
        Debug.Log("GDT:Unity收到回调:OnRewardVideoCompleted");

        rewardCallback?.Invoke();
        
        bRewardVideoReady = false;
        mgrJo.Call("LoadRewardVideo");
    }

    public void OnRewardVideoClosed()
    {
        Debug.Log("GDT:Unity收到回调:OnRewardVideoClosed");
    }

    public void OnUnifiedInterstitialReady() 
    {
        Debug.Log("GDT:Unity收到回调:OnUnifiedInterstitialReady");
        
        bUnifiedInterstitialReady = true; 
    }
    
    public void OnUnifiedInterstitialError()
    {
        Debug.Log("GDT:Unity收到回调:OnUnifiedInterstitialError");

        bUnifiedInterstitialReady = false;

        Observable.Timer(TimeSpan.FromSeconds(fReloadTime)).Subscribe(_ => 
        {
            mgrJo.Call("LoadUnifiedInterstitial");
        });
    }

    /// <summary>
    /// The next interstitial is requested immediately after close.
    /// </summary>
    public void OnUnifiedInterstitialClosed()
    {
        Debug.Log("GDT:Unity收到回调:OnUnifiedInterstitialClosed");
        
        bUnifiedInterstitialReady = false;
        mgrJo.Call("LoadUnifiedInterstitial");
    }

    public void OnNativeExpressReady(int index)
    {
        Debug.Log("GDT:Unity收到回调:OnNativeExpressReady, index = " + index);
        
        // Indices other than 0 and 1 are logged but otherwise ignored.
        if (index == 0)
        {
            bNativeExpree1Ready = true;
        }
        else if (index == 1)
        {
            bNativeExpree2Ready = true;
        }
    }

    public void OnNativeExpressError(int index)
    {
        Debug.Log("GDT:Unity收到回调:OnNativeExpressError, index = " + index);

        ReloadNative(index);
    }
    
    /// <summary>
    /// A closed native ad is treated like an error: it is reloaded after the same delay.
    /// </summary>
    public void OnNativeExpressClosed(int index)
    {
        Debug.Log("GDT:Unity收到回调:OnNativeExpressClosed, index = " + index);
        
        ReloadNative(index);
    }

    /// <summary>
    /// Reuses the geometry cached by the last LoadNativeExpress. If no load has happened, that
    /// geometry is all zeros. Indices other than 0 and 1 do nothing.
    /// </summary>
    public void ReloadNative(int index)
    {
        if (index == 0)
        {
            bNativeExpree1Ready = false;
            
            Observable.Timer(TimeSpan.FromSeconds(fReloadTime)).Subscribe(_ => 
            {
                mgrJo.Call("LoadNativeExpress", nativeWidth1, nativeHeight1, nativeXPos1, nativeYPos1, 0);
            });
        }
        else if (index == 1)
        {
            bNativeExpree2Ready = false;
            
            Observable.Timer(TimeSpan.FromSeconds(fReloadTime)).Subscribe(_ => 
            {
                mgrJo.Call("LoadNativeExpress", nativeWidth2, nativeHeight2, nativeXPos2, nativeYPos2, 1);
            });
        }
    }
}
