/*
 * Drives a video-ad button. ShowVideo starts a preload if none is ready or running, then starts a
 * coroutine that animates a loading label until the ad SDK leaves its Loading state. The coroutine
 * then either plays the video or opens a no-connection or no-videos popup. Coins are granted
 * later, when some code sets the static update flag; Update sees it, calls AddMoney once and
 * clears it.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.Popups;
using UnityEngine.UI;
using Assets.Scripts;

namespace Assets.Scripts
{
    public class VideoLoader : MonoBehaviour
    {
        public Text loadingText;
        public Text gainedCoinsText;
        public Button videoBtn;
        public bool isFreeWindow = false;

        /// <summary>
        /// Assigned only in ShowVideo, so AddMoney needs ShowVideo to have run on this component
        /// first.
        /// </summary>
        private Currency instance;


        /// <summary>
        /// Shared by all instances; the first instance whose Update runs while it is true grants
        /// the coins and clears it.
        /// </summary>
        public static bool update = false;

        public void ShowVideo()
        {
            instance = UnitySingleton<Currency>.Instance;
            Debug.Log("ShowVideo");
            PrepareVideo();
            StartCoroutine(StartPreload());

        }


        private IEnumerator StartPreload()
        {
            Debug.Log("StartPreloadCotoutine" + AdSDK.stateVideo);
            videoBtn.interactable = false;
            loadingText.gameObject.SetActive(true);
            while (AdSDK.stateVideo == AdSDK.State.Loading)
            {
                Debug.Log("StartPreloadLoading" + AdSDK.stateVideo);
                // Adds zero to three dots, cycling with whole seconds: at Time.time 6.7, floor 6
                // mod 4 gives two dots.
                int t = Mathf.FloorToInt(Time.time) % 4;
                loadingText.text = LanguageManager.Texts.GetText(LanguageManager.Places.LoadingText);
                for (int i = 0; i < t; ++i)
                {
                    loadingText.text += ".";
                }
                yield return new WaitForSeconds(1);
            }

            videoBtn.interactable = true;
            if (AdSDK.stateVideo == AdSDK.State.LoadingFailed)
            {
                Debug.Log("LoadingFailed" + AdSDK.stateVideo);
                // A failed load is reported as no connection only when the device has no network;
                // otherwise the no-videos popup is shown.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    Debug.Log("There is no internet connection");
                    loadingText.gameObject.SetActive(false);
                    NoConnectionPopup.isMenuWindow = false;
                    UnitySingleton<PopupsController>.Instance.Show(PopupType.NoConnection);
                }
                else
                {
                    Debug.Log("There are no videos");
                    loadingText.gameObject.SetActive(false);
                    UnitySingleton<PopupsController>.Instance.Show(PopupType.NoVideos);
                }
            }
            else if (AdSDK.stateVideo == AdSDK.State.Ready)
            {
                loadingText.gameObject.SetActive(false);
                AdSDK.ShowOrPreloadVideo();
            }

            yield return null;
        }

        

        private void PrepareVideo()
        {
            Debug.Log("PrepareVideo" + AdSDK.stateVideo);
            // Skips preloading when a video is already ready or a load is in progress, so repeated
            // taps don't start another request.
            if (AdSDK.stateVideo != AdSDK.State.Ready && AdSDK.stateVideo != AdSDK.State.Loading)
            {
                AdSDK.PreloadVideo();
            }
        }

        public void Update()
        {
            if (update)
            {
                AddMoney();
                update = false;
            }
        }

        public void AddMoney()
        {
            if (isFreeWindow)
            {
                instance.AddCoins(5);
            }
            else
            {
                instance.AddCoins(PlayerPrefs.GetInt("lastAddCoins", 1));
                // Adds the stored amount and shows twice that amount: with no saved value, 1 coin
                // is added and 2 is shown.
                gainedCoinsText.text = (PlayerPrefs.GetInt("lastAddCoins", 1) * 2).ToString();
                videoBtn.interactable = false;
            }
        }
    }
}
