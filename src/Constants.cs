using UnityEngine;

public static class Constants
{
    /// <summary>
    /// Experience needed to pass each level, indexed by level minus one; one entry per rank title.
    /// </summary>
    public static int[] levels = { 500, 1000, 1500, 2000, 3000, 4000, 5000, 6500, 8000, 10000, 12000, 15000, 18000, 22000 };
    public static int maxLevel = 14;

    /// <summary>
    /// Opponent names; Elite draws 31 of them without repeats.
    /// </summary>
    public static string[] players =
    {
        "Alex", "Max", "Sam", "Kim", "Leo", "Nika", "Robin", "Jordan", "Dana", "Chris",
        "Taylor", "Morgan", "Casey", "Jamie", "Riley", "Sasha", "Nico", "Eli", "Ray", "Toni",
        "Ari", "Kai", "Lou", "Jules", "Remy", "Avery", "Quinn", "Rowan", "Sky", "Blake",
        "Drew", "Frankie", "Noel", "Pat", "Ash", "Val"
    };

    /// <summary>
    /// The puck's speed cap, indexed by Settings.Speed.
    /// </summary>
    public static float[] PUCK_SPEEDS = { 15f, 22f };

    /// <summary>
    /// The bot's speed factor, indexed by Settings.Difficult.
    /// </summary>
    public static float[] diffSpeed = { 5f, 8f, 12f };

    public static Color redColor = new Color(1f, 0f, 0f, 1f);
    public static Color whiteColor = new Color(1f, 1f, 1f, 1f);
}
