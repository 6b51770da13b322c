using Assets.Scripts;
using UnityEngine;

/// <summary>
/// The player's coins, kept in PlayerPrefs across launches.
/// </summary>
public class Currency : UnitySingleton<Currency>
{
    private const string CoinsKey = "coins";

    /// <summary>
    /// The price of the last game paid for with PayForGame.
    /// </summary>
    public int lastGamePrice;

    public int CoinsCount
    {
        get { return PlayerPrefs.GetInt(CoinsKey, 0); }
        private set { PlayerPrefs.SetInt(CoinsKey, value); }
    }

    public void AddCoins(int count)
    {
        CoinsCount += count;
    }

    /// <summary>
    /// Takes count coins; with fewer coins nothing is taken and false is returned.
    /// </summary>
    public bool Spend(int count)
    {
        if (CoinsCount < count)
            return false;
        CoinsCount -= count;
        return true;
    }

    /// <summary>
    /// Records the price of a game already paid with Spend; takes no coins.
    /// </summary>
    public void PayForGame(int price)
    {
        lastGamePrice = price;
    }
}
