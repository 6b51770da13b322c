/*
 * Shows the player's name and, for each tier that is running or unlocked, its button state and a
 * countdown from UpdateTimer. Cup counts are read once in Start, and the tiers are refreshed every
 * frame.
 */
using UnityEngine;

public class ChampionshipMenu : MonoBehaviour {

    public TextMesh username_text;

    public Buttons junior_champ;
    int juniorCups = 0;
    int junior_seconds = 0;
    public TextMesh junior_text;
    public TextMesh junior_timer;

    public Buttons high_champ;
    int highCups = 0;
    int high_seconds = 0;
    public TextMesh high_text;
    public TextMesh high_timer;

    public Buttons elite_champ;
    int eliteCups = 0;
    int elite_seconds = 0;
    public TextMesh elite_text;
    public TextMesh elite_timer;

    public void Start()
    {
        junior_seconds = high_seconds = elite_seconds = 0;
        juniorCups = PlayerPrefs.GetInt("JuniorCups", 0);
        highCups = PlayerPrefs.GetInt("HighCups", 0);
        eliteCups = PlayerPrefs.GetInt("EliteCups", 0);
        username_text.text = PlayerPrefs.GetString("nameOfPlayer");
    }

    /// <summary>
    /// During a championship only its own tier refreshes. Otherwise Junior always refreshes, and
    /// High or Elite only once the tier below has RequiredWins cups.
    /// </summary>
    public void Update()
    {
        if (Championship.currentDifficult != null)
        {
            UpdateText(Championship.currentDifficult);
            return;
        }

        UpdateText(Championship.JUNIOR);
        if(juniorCups >= Championship.JUNIOR.RequiredWins)
        {
            UpdateText(Championship.HIGH);
        }
        if(highCups >= Championship.HIGH.RequiredWins)
        {
            UpdateText(Championship.ELITE);
        }
    }

    public void UpdateText(Difficult difficult)
    {
        Buttons fixedButton = null;
          
        int virtualSeconds = 0;
        TextMesh fixedText = null;
        TextMesh fixedTimer = null;

        switch (difficult.Name)
        {
            case "Junior":
                fixedButton = junior_champ;
                virtualSeconds = junior_seconds;
                fixedText = junior_text;
                fixedTimer = junior_timer;
                break;
            case "High":
                fixedButton = high_champ;
                virtualSeconds = high_seconds;
                fixedText = high_text;
                fixedTimer = high_timer;
                break;
            case "Elite":
                fixedButton = elite_champ;
                virtualSeconds = elite_seconds;
                fixedText = elite_text;
                fixedTimer = elite_timer;
                break;
        }
        
        // The out argument replaces the value set in the switch. When the call returns false, the
        // seconds are shown unwrapped, so 3725 reads 01 : 02 : 05.
        if (UpdateTimer.GetTimeIfLess(out virtualSeconds, difficult))
        {
            fixedButton.enabled = true;
            fixedTimer.text = string.Format("00 : 00 : 00");
        }
        else
        {
            int seconds = virtualSeconds % 60;
            int minutes = (virtualSeconds / 60) % 60;
            int hours = (virtualSeconds / 60) / 60;
           
            fixedButton.enabled = false;
            fixedTimer.text = string.Format("{0:00} : {1:00} : {2:00}", hours, minutes, seconds);
        }
    }
}
