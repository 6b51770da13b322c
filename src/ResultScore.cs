/// <summary>
/// The numbers the result and pause popups show: the score when the match ended or paused, the
/// experience gained in the match and its length in seconds.
/// </summary>
public static class ResultScore
{
    public static int savedTop;
    public static int savedBot;
    public static int xpInGame;
    public static int timeGame;
}
