// Part of the plain stand-in for the Unity game engine: Social and the platform interfaces that the Play Games stand-in implements.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(System.Action<bool> callback);
        bool authenticated { get; }
    }

    public interface IScore
    {
        string formattedValue { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, System.Action<bool> callback);
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    /// <summary>
    /// Forwards to the active platform, which PlayGamesPlatform.Activate sets.
    /// </summary>
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, System.Action<bool> callback) => Active.ReportScore(score, board, callback);
    }
}
