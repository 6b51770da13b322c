/*
 * Bridges the game to an Android-side ad proxy through Unity's Java interop. Each call builds a
 * class handle from packagePath plus ".SDKProxyNew" and passes the current Unity activity. Awake
 * keeps a single persistent instance, and the static methods read it for the activity and the
 * NoADS flag, so they need Awake to have run first. packagePath is set only in Init, which Start
 * calls, so proxy calls need Start to have run. Start shows the banner, counts launches, then
 * polls the interstitial state every 30 seconds to preload when nothing is loading or ready.
 */
using System;
using System.Collections;
using Assets.Scripts;
using UnityEngine;

public class AdSDK : MonoBehaviour{

    public enum State{LoadingFailed,Loading,Ready,Idle}
    public enum BannerAlignment{TOP,BOTTOM}

    /// <summary>
    /// The one kept component, set in Awake; the static calls go through it for the activity and
    /// the no-ads check.
    /// </summary>
    private static AdSDK instance = null;

    /// <summary>
    /// Launch counter stored in PlayerPrefs; every get and set goes straight to storage, so the ++
    /// in Start is a read followed by a write.
    /// </summary>
    private int conversions
    {
        get
        {
            return PlayerPrefs.GetInt("conversions", 0);
        }
        set
        {
            PlayerPrefs.SetInt("conversions", value);
        }
    }

    /// <summary>
    /// Maps the proxy's static interstitialState int: 1 is Loading, 2 LoadingFailed, 3 Ready, and
    /// any other value, including 0, is Idle. Each read makes a new Java call, so two reads in a
    /// row can disagree.
    /// </summary>
    public static State fullscreenState
    {
        get
        {
            int interstitialState = new AndroidJavaClass(packagePath + ".SDKProxyNew").GetStatic<int>("interstitialState");
            if (interstitialState == 1)
                return State.Loading;
            if(interstitialState == 2)
                return State.LoadingFailed;
            if (interstitialState == 3)
                return State.Ready;
            return State.Idle;
        }
    }

    /// <summary>
    /// Java package of the proxy class; it stays null until Init runs.
    /// </summary>
    public static string packagePath;
    private const string publisherId = "DalreLio";
    private const string market = "googleplay";
    private const string flurryKey = "YOUR_FLURRY_KEY";
    private const string placementRKey = "r_game";
    private const string placementIRKey = "ir_game";
    private const string placementFKey = "f_game";
    private const string appKey = "airhockey";
    private const string affId = "YOUR_AFF_ID";

    /// <summary>
    /// Updated only by SetBannerVisibleJava; the public static SetBannerVisible does not change it.
    /// </summary>
    [NonSerialized]
    public bool bannerActive = false;
    public static bool forWatch;
    public static bool forDouble;
    public static bool forShuflle;

    private AdSDK.BannerAlignment alignment = AdSDK.BannerAlignment.BOTTOM;

    private void DestroyBanner()
    {
            new AndroidJavaClass(packagePath + ".SDKProxyNew").CallStatic("DestroyBanner", new object[] { instance.getCurrentActivity() });
    }

    private void CreateBanner()
    {
            new AndroidJavaClass(packagePath + ".SDKProxyNew").CallStatic("CreateBanner", new object[] { instance.getCurrentActivity() });
    }


    private void SetBannerVisibleJava(bool active)
    {
        bannerActive = active;
            new AndroidJavaClass(packagePath + ".SDKProxyNew").CallStatic("SetBannerVisible", new object[] { instance.getCurrentActivity(), active});
    }

    /// <summary>
    /// Looks up UnityPlayer's static currentActivity on every request instead of caching it.
    /// </summary>
    public AndroidJavaObject getCurrentActivity()
    {
        return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
    }

    /// <summary>
    /// Fills a Java parameter builder with the publisher, app, market and affiliate constants and
    /// returns the builder itself, ignoring each setter's return value.
    /// </summary>
    private AndroidJavaObject GetParams()
    {
        AndroidJavaObject param = new AndroidJavaObject("com.inappertising.ads.ad.AdParametersBuilder");
        param.Call<AndroidJavaObject>("setPublisherId", new object[] { publisherId});
        param.Call<AndroidJavaObject>("setAppKey", new object[] { appKey });
        param.Call<AndroidJavaObject>("setMarket", new object[] { market });
        param.Call<AndroidJavaObject>("setAffId", new object[] { affId });
        return param;
    }


    public static void SendConversion()
    {
        new AndroidJavaClass(packagePath + ".SDKProxyNew").CallStatic("SendConversion", new object[] { instance.getCurrentActivity() });
    }

    /// <summary>
    /// A missing NoADS key reads as 0, so ads stay on until SetNoADS stores 1.
    /// </summary>
    private bool noADS
    {
        get
        {
            return PlayerPrefs.GetInt("NoADS") != 0;
        }
    }

    public static State stateVideo
    {
        get
        {
            int videoState = new AndroidJavaClass(packagePath + ".SDKProxyNew").GetStatic<int>("videoState");
            if (videoState==1)
                return State.Loading;
            if (videoState==2)
                return State.LoadingFailed;
            if (videoState==3)
                return State.Ready;
            return State.Idle;
        }
    }

    private void Init(bool debug=false)
    {
        packagePath = "com.brivelin.airhockey";
    }

    public static void PreloadVideo()
    {
        new AndroidJavaClass(packagePath + ".SDKProxyNew").CallStatic("PreloadVideoAd", new object[] { instance.getCurrentActivity() });
    }


    public static void ShowOrPreloadVideo()
    {
        new AndroidJavaClass(packagePath + ".SDKProxyNew").CallStatic("ShowVideoAd", new object[] { instance.getCurrentActivity() });
    }

    /// <summary>
    /// Returns early for no-ads players; the video methods have no such check, so rewarded video
    /// still works for them.
    /// </summary>
    public static void ShowFullscreen()
    {
        if (instance.noADS) {
            return;
        }
        new AndroidJavaClass(packagePath + ".SDKProxyNew").CallStatic("ShowIntersisialAd", new object[] { instance.getCurrentActivity() });
    }

    public static void PreloadFullscreen()
    {
        if (instance.noADS)
        {
            return;
        }
        new AndroidJavaClass(packagePath + ".SDKProxyNew").CallStatic("PreloadIntersisialAd", new object[] { instance.getCurrentActivity() });

    }

    /// <summary>
    /// Sends the visibility straight to the proxy without updating bannerActive.
    /// </summary>
    public static void SetBannerVisible(bool isVisible)
    {
        new AndroidJavaClass(packagePath + ".SDKProxyNew").CallStatic("SetBannerVisible", new object[] { instance.getCurrentActivity(), isVisible });

    }

    public static void SendEvent(string someEvent)
    {
        new AndroidJavaClass(packagePath + ".SDKProxyNew").CallStatic("SendEvent", new object[] { instance.getCurrentActivity(), someEvent });
    }

    /// <summary>
    /// Only raises a static flag on VideoLoader, leaving the reaction to that class.
    /// </summary>
    public void OnVideoFinished()
    {
        VideoLoader.update = true;
    }


    /// <summary>
    /// A duplicate created by a reloaded scene destroys its own GameObject; the first instance
    /// survives scene loads.
    /// </summary>
    private void Awake()
	{
		if (instance)
		{
			Destroy(base.gameObject);
		}
		else
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

    private IEnumerator Start()
    {
        Init();
        SetBannerVisible(true);
        // Reports the conversion only when the counter equals exactly 3, so it fires once unless
        // PlayerPrefs is cleared.
        conversions++;
        if (conversions == 3)
        {
            SendConversion();
        }
        // Loops for as long as this object lives. PreloadFullscreen itself returns early for
        // no-ads players. Each pass may query the Java state twice.
        do
        {
            if (fullscreenState == State.Idle || fullscreenState == State.LoadingFailed)
            {
                PreloadFullscreen();
            }
            yield return new WaitForSeconds(30);
        }
        while (true);
    }

    /// <summary>
    /// Hides the banner, then stores the flag so later ShowFullscreen and PreloadFullscreen calls
    /// return early.
    /// </summary>
    public static void SetNoADS()
    {
        SetBannerVisible(false);
        PlayerPrefs.SetInt("NoADS",1);
    }

    private void OnApplicationQuit()
    {

    }
}
