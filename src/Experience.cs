/*
 * Keeps the player's level and experience in static fields shared across the game, loading them
 * from PlayerPrefs on each enable and saving experience after every award. Puck touches, goals and
 * wins add experience scaled by difficulty, each award running checkLevel and adding to
 * ResultScore.xpInGame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Experience : MonoBehaviour
{
	public static int currentLevel;
	public static int currentExperience;
	public static int experienceToNextlevel;
	public static bool endGame;
	
	public bool UI;
	public Text xpText;
	public Image xpImage;

	private void OnEnable()
	{
		currentLevel = PlayerPrefs.GetInt("level", 1);
		// Levels at or past the table length reuse its last threshold; otherwise level N uses
		// entry N-1.
		experienceToNextlevel = currentLevel >= Constants.levels.Length ? Constants.levels[Constants.levels.Length - 1] : Constants.levels[currentLevel - 1];
		endGame = Convert.ToBoolean(PlayerPrefs.GetInt("endGame", 0));
		// Once the end-game flag is stored, experience shows as full.
		currentExperience = endGame? experienceToNextlevel : PlayerPrefs.GetInt("experience", 0);
		
		if (UI)
		{
			xpText.text = currentExperience + "/" + experienceToNextlevel;
			if (xpImage != null)
			{				
				xpImage.fillAmount = (float)currentExperience / experienceToNextlevel;
				Debug.Log( currentExperience / experienceToNextlevel);
			}
		}
	}	
	//puck
	public static void touchPuck()
	{
		if (!endGame)
		{
			// The award is the difficulty index plus one; goals give 50 times and wins 100 times
			// that, e.g. index 2 gives 3, 150 and 300.
			currentExperience += (int)Settings.difficult + 1;
			checkLevel();
			PlayerPrefs.SetInt("experience", currentExperience);
			ResultScore.xpInGame += (int)Settings.difficult + 1;
		}
	}
	//goal
	public static void scoreGoal()
	{
		if (!endGame)
		{
			currentExperience += 50*((int)Settings.difficult + 1);
			checkLevel();
			PlayerPrefs.SetInt("experience", currentExperience);			
			ResultScore.xpInGame += 50*((int)Settings.difficult + 1);
		}	
	}
	//win
	public static void winGame()
	{
		if(!endGame)
		{
			currentExperience += 100*((int)Settings.difficult + 1);		
			checkLevel();
			PlayerPrefs.SetInt("experience", currentExperience);
			ResultScore.xpInGame += 100*((int)Settings.difficult + 1);	
		}
        // Wins are counted even after end-game, but never in training.
        if (!Settings.training)
        {
            PlayerPrefs.SetInt("numberOfWins", PlayerPrefs.GetInt("numberOfWins", 0) + 1);
        }
	}

	public static void checkLevel()
	{
		// At most one level is gained per call; at max level experience is clamped and the
		// end-game flag stored, which the static endGame reads on the next OnEnable.
		if (currentExperience >= experienceToNextlevel)
		{
			if (currentLevel == Constants.maxLevel)
			{
				currentExperience = experienceToNextlevel;
				PlayerPrefs.SetInt("endGame", 1);
			}
			else
			{
				currentLevel++;
				// Surplus carries over, e.g. 130 against a 100 threshold leaves 30 at the next
				// level.
				currentExperience %= experienceToNextlevel;
				experienceToNextlevel = Constants.levels[currentLevel - 1];
			}
			PlayerPrefs.SetInt("level", currentLevel);
		}		
	} 
}
