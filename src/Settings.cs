using UnityEngine;

/// <summary>
/// The choices of the current run: game mode, table, difficulty, speed and the like.
/// </summary>
public static class Settings
{
    /// <summary>
    /// Order of LanguageManager.Places Easy, Medium, Hard.
    /// </summary>
    public enum Difficult { Easy, Medium, Hard }

    /// <summary>
    /// Order of LanguageManager.Places Hockey, Football, Cosmos; sprite and colour arrays are
    /// indexed by it.
    /// </summary>
    public enum Table { Hockey, Football, Cosmos }

    /// <summary>
    /// Indexes Constants.PUCK_SPEEDS.
    /// </summary>
    public enum Speed { Slow, Fast }

    public static bool vsBot;
    public static bool oneByOne;
    public static bool training;
    public static bool championship;
    public static bool onGame;

    public static int maxScore = 7;
    public static int gamesCount;
    public static int pauseInGameCount;

    public static bool vibration = true;
    public static Table table = Table.Hockey;
    public static Difficult difficult = Difficult.Medium;
    /// <summary>
    /// The one-on-one bot's level; SmartRandom moves it after each result.
    /// </summary>
    public static Difficult difficultOneByOne = Difficult.Medium;
    public static Speed speed = Speed.Slow;

    /// <summary>
    /// Follows the system language; any language without its own texts reads as English.
    /// </summary>
    public static LanguageManager.Language language
    {
        get
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Russian:
                    return LanguageManager.Language.Russian;
                case SystemLanguage.Spanish:
                    return LanguageManager.Language.Spanish;
                case SystemLanguage.French:
                    return LanguageManager.Language.French;
                default:
                    return LanguageManager.Language.English;
            }
        }
    }

    /// <summary>
    /// Read right after gamesCount++ at a match end: every second finished match shows an
    /// interstitial.
    /// </summary>
    public static bool readyShowFullscreen()
    {
        return gamesCount % 2 == 0;
    }
}
