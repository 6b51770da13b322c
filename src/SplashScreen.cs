/*
 * After a half-second splash, seeds first-launch defaults (player name, zeroed cup and game
 * counters, 15 coins and a Junior timer mark), then loads the Menu scene.
 */
using System.Collections;
using Assets.Scripts;
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
            // A missing key reads as 1, so this block runs until it stores 0.
            if (PlayerPrefs.GetInt("firstVisit", 1) == 1)
            {
                UpdateTimer.SaveLastTime(Championship.JUNIOR);
                PlayerPrefs.SetString("nameOfPlayer", "User");
                PlayerPrefs.SetInt("firstVisit", 0);
                PlayerPrefs.SetInt("JuniorCups", 0);
                PlayerPrefs.SetInt("HighCups", 0);
                PlayerPrefs.SetInt("EliteCups", 0);
                PlayerPrefs.SetInt("numberOfGames", 0);
                PlayerPrefs.SetInt("numberOfWins", 0);
                Currency.Instance.AddCoins(15);
            }
        AsyncOperation loadLevel = Application.LoadLevelAsync("Menu");
        yield return loadLevel;
    }
}
