/// <summary>
/// Goals of the running match: top is scored into the bottom goal, bot into the top goal.
/// </summary>
public static class Score
{
    public static int top;
    public static int bot;

    public static void ResetScore()
    {
        top = 0;
        bot = 0;
    }
}
