/*
 * Quitting during a championship records the game as lost, then checks the championship outcome.
 */
using UnityEngine;

public class SystemCloseExit : MonoBehaviour
{
    void OnApplicationQuit()
    {
        if (Settings.championship)
        {
            Championship.LoseGame();
            Championship.CheckWinOrLoseChampionship();
        }
    }
}
