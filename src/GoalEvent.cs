/*
 * Handles the puck entering one goal. Each collision counts as a goal for the side chosen by top
 * and updates Score. It then either restarts the rally or ends the match. At the score limit it
 * saves the final score, resets the score and pieces, may show a fullscreen ad, and picks a popup
 * from the vsBot and championship settings. Otherwise it raises Buttons.stop and Puck.start,
 * resets the pieces and activates the goal banner, whose GoalShow pauses play for one second.
 */
using Assets.Scripts;
using Assets.Scripts.Popups;
using UnityEngine;

public class GoalEvent : MonoBehaviour
{
    public bool top = false;
    public PauseObjects puck;
    public PauseObjects topClub;
    public PauseObjects botClub;

    public GameObject goal;
    public GameObject topWin;
    public GameObject botWin;
    public GameObject youLose;
    public GameObject youWin;

    /// <summary>
    /// The colliding object is not checked; any collision with this goal scores.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        // The bot state machine is forced to its return-to-idle state before either branch asks
        // for its next transition.
        BotFSM.CurrentState = BotFSM.returnToIdleState;
        GameMusicManager.Instance.Play(GameMusicManager.ClipType.GoalSound);
        // One-by-one mode always plays to 7, ignoring Settings.maxScore.
        int maxscore = (Settings.oneByOne) ? 7 : Settings.maxScore;
        // A goal here adds to Score.bot. In bot games, only goals on this side award experience.
        if (top)
        {
            BotFSM.CurrentState.ToCenterHitState();
            Score.bot++;
            if (Settings.vsBot)
            {
                Experience.scoreGoal();
            }
            // Compared with == right after a single increment, so the match ends exactly when the
            // score reaches the limit.
            if (Score.bot == maxscore)
            {
                // Saved before ResetScore clears the score, so the result popup can show the final
                // score.
                ResultScore.savedBot = Score.bot;
                ResultScore.savedTop = Score.top;
                Score.ResetScore();
                Puck.start = true;
                puck.ResetPos(Vector2.zero, false);
                topClub.ResetPos(new Vector2(0, 6), false);
                botClub.ResetPos(new Vector2(0, -6), false);
                Settings.gamesCount++;
                // gamesCount is raised first, so readyShowFullscreen counts this match.
                if (Settings.readyShowFullscreen()) AdSDK.ShowFullscreen();
                if (Settings.vsBot)
                {
                    Experience.winGame();
                    if (Settings.championship)
                    {
                        Championship.WinGame();
                        PopupsController.Instance.Show(PopupType.Championship);
                    }
                    else
                        PopupsController.Instance.Show(PopupType.OnePlayerWin);
                    puck.ResetPos(new Vector2(0, 0), false);
                    Debug.Log("You win");
                    if (Settings.oneByOne)
                    {
                        SmartRandom.WinGame();
                    }
                    Pause.pause = true;
                    Debug.Log("Buttons " + Buttons.stop);

                    // Matches played are counted only outside training.
                    if(!Settings.training)
                        PlayerPrefs.SetInt("numberOfMatches", PlayerPrefs.GetInt("numberOfMatches",0)+1);
                }
                else
                {
                    PopupsController.Instance.Show(PopupType.TwoPlayersWin);
                    puck.ResetPos(new Vector2(0, 0), false);
                    Debug.Log("Bot win");
                    Debug.Log("Buttons " + Buttons.stop);
                    Pause.pause = true;
                }
                RateUsCaller.count++;
                Buttons.stop = true;
            }
            else
            {
                Buttons.stop = true;
                Puck.start = true;
                // The puck restarts at y 1.6 here and at y -1.6 in the other branch; the mallets
                // go to y 6 and -6.
                puck.ResetPos(new Vector2(0, 1.6f), true);
                topClub.ResetPos(new Vector2(0, 6), true);
                botClub.ResetPos(new Vector2(0, -6), true);
                // Activating the banner runs GoalShow, which pauses for one second and clears
                // Buttons.stop when it hides itself.
                goal.SetActive(true);
                Puck.time = 0;
            }
        }
        else
        {
            // This side's goals never award experience.
            BotFSM.CurrentState.ToReturnIdleState();
            Score.top++;
            if (Score.top == maxscore)
            {
                ResultScore.savedBot = Score.bot;
                ResultScore.savedTop = Score.top;
                Score.ResetScore();
                Puck.start = true;
                puck.ResetPos(Vector2.zero, false);
                topClub.ResetPos(new Vector2(0, 6), false);
                botClub.ResetPos(new Vector2(0, -6), false);
                Settings.gamesCount++;
                if (Settings.readyShowFullscreen()) AdSDK.ShowFullscreen();
                if (Settings.vsBot)
                {
                    if (Settings.championship)
                    {
                        Championship.LoseGame();
                        PopupsController.Instance.Show(PopupType.Championship);
                    }
                    else
                        PopupsController.Instance.Show(PopupType.OnePlayerLose);
                    puck.ResetPos(new Vector2(0, 0), false);
                    Debug.Log("You lose");
                    if (Settings.oneByOne)
                    {
                        SmartRandom.LoseGame();
                    }
                    Debug.Log("Buttons " + Buttons.stop);

                    if (!Settings.training)
                        PlayerPrefs.SetInt("numberOfMatches", PlayerPrefs.GetInt("numberOfMatches", 0) + 1);
                }
                else
                {
                    PopupsController.Instance.Show(PopupType.TwoPlayersLose);
                    puck.ResetPos(new Vector2(0, 0), false);
                    Debug.Log("Top win");
                    Debug.Log("Buttons " + Buttons.stop);
                }
                RateUsCaller.count++;
                Buttons.stop = true;
                // In this branch the pause is set for every mode, including bot games.
                Pause.pause = true;
            }
            else
            {
                Buttons.stop = true;
                Puck.start = true;
                puck.ResetPos(new Vector2(0, -1.6f), true);
                topClub.ResetPos(new Vector2(0, 6), true);
                botClub.ResetPos(new Vector2(0, -6), true);
                goal.SetActive(true);
                Puck.time = 0;
            }
        }
    }
}
