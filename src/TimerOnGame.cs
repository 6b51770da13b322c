/*
 * Counts a 90-second match down once per second, skips ticks while paused, and shows the time as
 * minutes : seconds, red in the last ten seconds. At zero, a tied match gets one 30-second
 * extension. Otherwise the match ends: ticking stops, scores are saved and reset, counters rise,
 * and the popup for the result and game mode is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Popups;
using Assets.Scripts;

public class TimerOnGame : MonoBehaviour
{

    private const int durationOfMatch = 90;
    private const int addingTime = 30;
    private const int valueForLighting = 10;
    
    
    private int secondsInTime;
    /// <summary>
    /// Set once the extension is used, so a second tie ends the match as a draw.
    /// </summary>
    private bool addTime;

    public Text text;  
    
    public void Start()
    {
        secondsInTime = durationOfMatch;
        ResultScore.xpInGame = 0;
        // The first tick runs at once and shows 01 : 30; zero is reached on the 91st unpaused
        // tick.
        InvokeRepeating("UpdateEverySecond", 0f, 1f);
        ResultScore.timeGame = 0;
        addTime = false;
    }

    //обновление таймера каждую секунду
    public void UpdateEverySecond()
    {
        if (!Pause.pause)
        {
            ResultScore.timeGame++;
            // Example: 75 seconds gives 1 and 15, shown as 01 : 15.
            int secondValue = secondsInTime % 60;
            int minuteValue = secondsInTime / 60;
            text.text = string.Format("{0:00} : {1:00}", minuteValue, secondValue);
            text.color = (secondsInTime <= valueForLighting) ? Constants.redColor : Constants.whiteColor;
            if (secondsInTime <= 0)
            {

                // Bottom score minus top score. It is computed before the scores are reset, and
                // the outcome branches below use it.
                int resultScorePlayer = Score.bot - Score.top;

                if (resultScorePlayer == 0 && !addTime)
                {
                    secondsInTime += addingTime;
                    addTime = true;
                    // Returning skips the decrement, so the next tick shows 00 : 30.
                    return;
                }

                // Stops further ticks, so the end-of-match steps below run once per match.
                CancelInvoke();

                if (!Settings.training)
                {
                    // Training matches are not added to the stored match total.
                    PlayerPrefs.SetInt("numberOfMatches", PlayerPrefs.GetInt("numberOfMatches", 0) + 1);
                }
                ResultScore.savedBot = Score.bot;
                ResultScore.savedTop = Score.top;
                Score.ResetScore();
                Puck.start = true;
                Settings.gamesCount++;
                if (Settings.readyShowFullscreen())
                {
                    AdSDK.ShowFullscreen();
                }
                if (resultScorePlayer == 0)
                {
                    if (Settings.vsBot)
                    {
                        UnitySingleton<PopupsController>.Instance.Show(PopupType.OnePlayerDraw);
                        Pause.pause = true;
                    }
                    else
                    {
                        UnitySingleton<PopupsController>.Instance.Show(PopupType.TwoPlayersDraw);
                    }
                }
                if (resultScorePlayer > 0)
                {
                    Experience.winGame();
                    // Against the bot, the one-player or championship popup is shown and the game
                    // is paused; otherwise the two-player popup is shown without setting pause.
                    if (Settings.vsBot)
                    {
                        if (Settings.oneByOne)
                        {
                            SmartRandom.WinGame();
                        }
                        if (Settings.championship)
                        {
                            Championship.WinGame();
                            UnitySingleton<PopupsController>.Instance.Show(PopupType.Championship);
                        }
                        else
                        {
                            UnitySingleton<PopupsController>.Instance.Show(PopupType.OnePlayerWin);
                        }
                        Pause.pause = true;
                    }
                    else
                    {
                        UnitySingleton<PopupsController>.Instance.Show(PopupType.TwoPlayersWin);
                    }
                }
                
                if (resultScorePlayer < 0)
                {
                    Score.ResetScore();
                    
                    if (Settings.vsBot)
                    {
                        if (Settings.oneByOne)
                        {
                            SmartRandom.LoseGame();
                        }
                        if (Settings.championship)
                        {
                            Championship.LoseGame();
                            UnitySingleton<PopupsController>.Instance.Show(PopupType.Championship);
                        }
                        else
                        {
                            UnitySingleton<PopupsController>.Instance.Show(PopupType.OnePlayerLose);
                        }
                    }
                    else
                    {
                        UnitySingleton<PopupsController>.Instance.Show(PopupType.TwoPlayersLose);
                    }
                }
                RateUsCaller.count++;
                Buttons.stop = true;
            }
            secondsInTime--;
        }
    }

}
