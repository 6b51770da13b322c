// Stands in for the Java class com.brivelin.airhockey.SDKProxyNew, the ad SDK's Java proxy that
// AdSDK reaches through AndroidJavaClass (packagePath + ".SDKProxyNew"). Ads are not rebuilt:
// preloads make the ad ready at once, shows consume it, the rest only logs what it was given.
using UnityEngine;
using com.unity3d.player;

namespace com.brivelin.airhockey
{
    public class SDKProxyNew
    {
        /// <summary>
        /// 1 loading, 2 failed, 3 ready, any other value idle. A test may set it.
        /// </summary>
        public static int interstitialState;

        /// <summary>
        /// Same values as interstitialState. A test may set it.
        /// </summary>
        public static int videoState;

        public static void PreloadIntersisialAd(AndroidJavaObject activity)
        {
            interstitialState = 3;
        }

        public static void ShowIntersisialAd(AndroidJavaObject activity)
        {
            Debug.Log("SDKProxyNew.ShowIntersisialAd");
            if (interstitialState == 3)
            {
                interstitialState = 0;
                Debug.Log("SDKProxyNew.ShowIntersisialAd: interstitial shown");
            }
        }

        public static void PreloadVideoAd(AndroidJavaObject activity)
        {
            videoState = 3;
        }

        /// <summary>
        /// Plays the ready video and, as the Java side does when a video ends, tells the "AdSDK"
        /// object; with no video ready it preloads one (AdSDK calls it ShowOrPreloadVideo).
        /// </summary>
        public static void ShowVideoAd(AndroidJavaObject activity)
        {
            if (videoState == 3)
            {
                videoState = 0;
                Debug.Log("SDKProxyNew.ShowVideoAd: video shown");
                UnityPlayer.UnitySendMessage("AdSDK", "OnVideoFinished", "");
            }
            else
            {
                PreloadVideoAd(activity);
            }
        }

        public static void CreateBanner(AndroidJavaObject activity)
        {
            Debug.Log("SDKProxyNew.CreateBanner");
        }

        public static void DestroyBanner(AndroidJavaObject activity)
        {
            Debug.Log("SDKProxyNew.DestroyBanner");
        }

        public static void SetBannerVisible(AndroidJavaObject activity, bool visible)
        {
            Debug.Log("SDKProxyNew.SetBannerVisible " + visible);
        }

        public static void SendConversion(AndroidJavaObject activity)
        {
            Debug.Log("SDKProxyNew.SendConversion");
        }

        public static void SendEvent(AndroidJavaObject activity, string someEvent)
        {
            Debug.Log("SDKProxyNew.SendEvent " + someEvent);
        }
    }
}
