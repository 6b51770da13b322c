using System;
using UnityEngine;

/// <summary>
/// The cooldown of each championship level, counted from a stamp kept in PlayerPrefs under the
/// level's Name + "LastTime" (DateTime ticks as a string).
/// </summary>
public static class UpdateTimer
{
    public static void SaveLastTime(Difficult difficult)
    {
        PlayerPrefs.SetString(difficult.Name + "LastTime", DateTime.Now.Ticks.ToString());
    }

    /// <summary>
    /// True once HoursToWait have passed since the level's stamp; otherwise false, and seconds
    /// holds the seconds left.
    /// </summary>
    public static bool GetTimeIfLess(out int seconds, Difficult difficult)
    {
        DateTime last = new DateTime(long.Parse(PlayerPrefs.GetString(difficult.Name + "LastTime", "0")));
        TimeSpan left = last.AddHours(difficult.HoursToWait) - DateTime.Now;
        seconds = left.TotalSeconds > 0 ? (int)Math.Ceiling(left.TotalSeconds) : 0;
        return seconds == 0;
    }
}
