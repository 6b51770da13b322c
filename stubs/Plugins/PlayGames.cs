// Stands in for the Google Play Games plugin for Unity (sign-in and leaderboards), which is
// outside code and not rebuilt here. It holds what GameService calls, working in memory: sign-in
// succeeds as a local player and scores are kept per leaderboard id. It also gives the shapes of
// the plugin types that the plugin files kept in src/GooglePlayGames and src/Com name but lack;
// nothing calls those.
//
// The plugin's enums LeaderboardStart, LeaderboardCollection, LeaderboardTimeSpan and DataSource
// are in src/ (Assembly-CSharp), which references this assembly, not the other way round. So
// LoadScores takes those arguments as System.Enum: GameService passes its enum values unchanged.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    /// <summary>
    /// The Play Games social platform. Activate makes it Social.Active.
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;

        /// <summary>
        /// The stand-in writes no debug log of its own.
        /// </summary>
        public static bool DebugLogEnabled
        {
            set { }
        }

        private readonly LocalUser user = new LocalUser();

        // The kept score of each leaderboard id.
        private readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        /// <summary>
        /// The stand-in has nothing to configure: the instance only has to exist.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance == null)
            {
                instance = new PlayGamesPlatform();
            }
        }

        public static void Activate()
        {
            Social.Active = Instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            callback(true);
        }

        /// <summary>
        /// Answers the kept score of the leaderboard; its formattedValue is null when none is kept.
        /// </summary>
        public void LoadScores(string leaderboardId, Enum start, int rowCount, Enum collection,
            Enum timeSpan, Action<LeaderboardScoreData> callback)
        {
            long score;
            string formatted = scores.TryGetValue(leaderboardId, out score) ? score.ToString() : null;
            callback(new LeaderboardScoreData(new Score(formatted)));
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            long score;
            if (scores.TryGetValue(leaderboardId, out score))
            {
                Debug.Log("Leaderboard " + leaderboardId + ": " + score);
            }
            else
            {
                Debug.Log("Leaderboard " + leaderboardId + ": no score");
            }
        }

        /// <summary>
        /// The signed-in player. Authenticate always succeeds, as a local player.
        /// </summary>
        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        private class Score : IScore
        {
            public Score(string formattedValue)
            {
                this.formattedValue = formattedValue;
            }

            public string formattedValue { get; private set; }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }

    /// <summary>
    /// The answer of LoadScores: the signed-in player's score.
    /// </summary>
    public class LeaderboardScoreData
    {
        public LeaderboardScoreData(IScore playerScore)
        {
            PlayerScore = playerScore;
        }

        public IScore PlayerScore { get; private set; }
    }

    // Shape only.
    public enum ResponseStatus
    {
        Success = 1,
    }

    // Shape only.
    public enum CommonStatusCodes
    {
        Success = 0,
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    // Shape only.
    public class Invitation
    {
    }

    // Shape only.
    public class TurnBasedMatch
    {
    }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    // Shape only.
    public struct EndpointDetails
    {
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    // Shape only.
    public interface IEvent
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    // Shape only.
    public class PlatformConfiguration
    {
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    // Shape only.
    public class Status
    {
    }
}
