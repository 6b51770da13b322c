/*
 * Signs the player in to Google Play Games at start, seeds a running total from their public
 * all-time leaderboard entry, and reports it raised by one on each AddScoreToLeaderBorad call.
 */
using Assets.Scripts;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

class GameService : UnitySingleton<GameService>
{
	private const string LeaderboardId = "LEADERBOARD_ID_PLACEHOLDER";

	protected int totalScore;

	void Start()
	{
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration
			.Builder()
			.Build();
		PlayGamesPlatform.InitializeInstance(config);
		LogIn();
	}

	private void LogIn()
	{
		Social.localUser.Authenticate((bool success) =>
		{
			if(success)
			{
				Debug.Log("Login Sucess");
				LoadScore();
			}
			else
			{
				Debug.Log("Login failed");
			}
		});
	}

	public void OnShowLeaderBoard()
	{
		((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(LeaderboardId);
	}

	public void AddScoreToLeaderBorad()
	{
		// The total rises even when signed out; only the report needs authentication.
		totalScore++;
		if(Social.localUser.authenticated)
		{
			Social.ReportScore(totalScore, LeaderboardId, (bool success) =>
			{
				if(success)
				{
					Debug.Log("Update Score Success");
				}
				else
				{
					Debug.Log("Update Score Fail");
				}
			});
		}
	}

	private void LoadScore()
	{
		PlayGamesPlatform.Instance.LoadScores(LeaderboardId,
			LeaderboardStart.PlayerCentered,
			1, LeaderboardCollection.Public,
			LeaderboardTimeSpan.AllTime, (data) =>
			{
				// Parses the player's formatted score text as the integer total.
				totalScore = System.Convert.ToInt32(data.PlayerScore.formattedValue);
			});
	}

	/// <summary>
	/// Writes the total under a PlayerPrefs key and flushes it to disk.
	/// </summary>
	private void SaveScore()
	{
		PlayerPrefs.SetInt("Total_Score", totalScore);
		PlayerPrefs.Save();
	}

	
}
