/*
 * Shows and edits Settings.maxScore on this object's Text. Decreasing stops once the value equals
 * one above the higher current score; for example, scores 3 and 5 hold it at 6.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaxScoreSettings : MonoBehaviour
{
    Text score;

    void Awake()
    {
        score = GetComponent<Text>();
        score.text = Settings.maxScore.ToString();
        Debug.Log("Score " + Settings.maxScore);
    }

    public void IncScore()
    {
        Settings.maxScore += 1;
        score.text = Settings.maxScore.ToString();
    }

    public void DecScore()
    {
        if (Settings.maxScore != Mathf.Max(Score.top, Score.bot) + 1)
        {
            Settings.maxScore -= 1;
        }
        score.text = Settings.maxScore.ToString();
    }
}
