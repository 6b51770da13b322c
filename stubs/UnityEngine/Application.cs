// Part of the plain stand-in for the Unity game engine (not the engine): Application,
// SystemLanguage and NetworkReachability. Level loads go through EngineHost's scene builders.
using System.Globalization;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// The last level loaded; "" before any.
        /// </summary>
        public static string loadedLevelName { get; internal set; } = "";

        public static NetworkReachability internetReachability => EngineHost.Reachability;

        /// <summary>
        /// From CultureInfo.CurrentUICulture; Unknown for a language not listed here.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ru": return SystemLanguage.Russian;
                    case "es": return SystemLanguage.Spanish;
                    case "fr": return SystemLanguage.French;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>
        /// The load runs at the end of the current frame, or at the start of the next one when
        /// asked outside a frame: the objects not kept with DontDestroyOnLoad are destroyed, then
        /// the scene's registered builder runs.
        /// </summary>
        public static void LoadLevel(string name) => EngineHost.RequestLoad(name, null);

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation();
            EngineHost.RequestLoad(name, operation);
            return operation;
        }

        public static void OpenURL(string url) => EngineHost.AddLog("OpenURL " + url);

        /// <summary>
        /// Logs, sets EngineHost.QuitRequested and calls OnApplicationQuit on live behaviours.
        /// </summary>
        public static void Quit()
        {
            EngineHost.AddLog("Quit");
            EngineHost.QuitRequested = true;
            EngineHost.CallAll("OnApplicationQuit");
        }
    }

    public enum SystemLanguage { French, Russian, Spanish, Unknown }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
}
