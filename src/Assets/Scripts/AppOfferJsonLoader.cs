/*
 * Fills a fixed set of offer buttons with apps from a remote JSON list. Start runs a connectivity
 * probe that retries every two seconds until a request succeeds. A second coroutine then downloads
 * the JSON, LoadJson parses its applications array into AppInfo values, and ChooseRandomItems
 * gives each button a different random app.
 */
using Assets.Scripts.AppOffer;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts
{
    public class AppOfferJsonLoader : MonoBehaviour
    {
        /// <summary>
        /// Each entry receives one app; the array is filled in the inspector.
        /// </summary>
        [SerializeField] private AppOfferBtnVisualizer[] buttons;

        void Start()
        {
            StartCoroutine(CheckInternet());
        }

        IEnumerator JSONLoadingCoroutine()
        {
            var www = new WWW("http://brivelin.example/app_offers.json");
            // Yielding the WWW object suspends the coroutine until the download finishes or fails.
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError(www.error);
                yield break;
            }
            LoadJson(www.text);
        }

        IEnumerator CheckInternet()
        {
            WWW www = new WWW("http://www.google.com");
            yield return www;
            // An empty error string is taken as proof that the network is reachable.
            if (string.IsNullOrEmpty(www.error))
            {
                Debug.Log("Internet connection");
                StartCoroutine(JSONLoadingCoroutine());
            }
            else
            {
                Debug.Log("No internet connection");
                yield return new WaitForSeconds(2f);
                // Starts a fresh probe instead of looping, so only one probe is pending at a time.
                StartCoroutine(CheckInternet());
            }
        }

        void LoadJson(string json_text)
        {
            var result = new JSONObject(json_text);

            var listForRandom = new List<AppInfo>();

            foreach (var app in result["applications"].list)
            {
                // Strips the double quotes that surround each serialized string value.
                var name = app["name"].ToString().Trim(new char[] { '\"' });
                var url = app["url"].ToString().Trim(new char[] { '\"' });
                var icon = app["icon"].ToString().Trim(new char[] { '\"' });
                listForRandom.Add(new AppInfo(name, icon, url));
            }

            ChooseRandomItems(listForRandom);
        }

        void ChooseRandomItems(List<AppInfo> applist)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                // Integer Random.Range excludes its upper bound, so the index stays valid, and
                // removing the pick keeps two buttons from showing the same app.
                var rand_el = applist[Random.Range(0, applist.Count)];
                applist.Remove(rand_el);
                AppOfferBtnVisualizer btn = buttons[i].GetComponent<AppOfferBtnVisualizer>();
                btn.Init(rand_el);
            }
        }
    }
}
