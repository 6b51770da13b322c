/// <summary>
/// The one-on-one bot follows the player: one level up after a win, one down after a loss.
/// </summary>
public static class SmartRandom
{
    public static void WinGame()
    {
        if (Settings.difficultOneByOne < Settings.Difficult.Hard)
            Settings.difficultOneByOne++;
    }

    public static void LoseGame()
    {
        if (Settings.difficultOneByOne > Settings.Difficult.Easy)
            Settings.difficultOneByOne--;
    }
}
