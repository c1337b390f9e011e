// Stand-in for the engine's UnityEngine.SocialPlatforms (a local platform: sign-in succeeds, reports are logged).
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unity's ILocalUser and ISocialPlatform declare many more members, such as userName, friends
    /// and LoadScores; only these exist here.
    /// </summary>
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }

    public class Local : ISocialPlatform
    {
        readonly LocalUser m_localUser = new LocalUser();

        public ILocalUser localUser
        {
            get { return m_localUser; }
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Social.ReportProgress " + achievementID + " " + progress);
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social.ReportScore " + score + " " + board);
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Social.ShowAchievementsUI");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Social.ShowLeaderboardUI");
        }
    }
}
