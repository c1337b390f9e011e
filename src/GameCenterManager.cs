/*
 * Connects to Google Play Games through Unity's Social API and forwards achievement, score and UI
 * requests to it. Start configures and activates the Play Games platform, then signs the user in
 * unless already authenticated. Every static method does nothing until the local user is
 * authenticated, so reports made before sign-in or after a failed sign-in are dropped, not queued.
 * Achievement ids come from AchievementId, and leaderboard ids are mapped by LeaderboardID.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public static class AchievementId
{
    public static readonly string Highscore100 = "ACHIEVEMENT_ID_HIGHSCORE_100";
    public static readonly string Highscore200 = "ACHIEVEMENT_ID_HIGHSCORE_200";
    public static readonly string Highscore300 = "ACHIEVEMENT_ID_HIGHSCORE_300";
    public static readonly string Kawaii = "ACHIEVEMENT_ID_KAWAII";
    public static readonly string Playah = "ACHIEVEMENT_ID_PLAYAH";
    public static readonly string Fighter = "ACHIEVEMENT_ID_FIGHTER";
    public static readonly string Jumper = "ACHIEVEMENT_ID_JUMPER";
    public static readonly string Breaker = "ACHIEVEMENT_ID_BREAKER";
    public static readonly string Hard = "ACHIEVEMENT_ID_HARD";
    public static readonly string VeryHard = "ACHIEVEMENT_ID_VERY_HARD";
    public static readonly string Insane = "ACHIEVEMENT_ID_INSANE";
}

public class GameCenterManager : MonoBehaviour
{
    public static string m_currentLeaderboardID;

    void Start()
    {
        DontDestroyOnLoad(this);
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        // Activate makes Play Games the active Social platform, so it must come before the
        // authenticated check and the Authenticate call.
        PlayGamesPlatform.Activate();

        if (Social.Active.localUser.authenticated)
        {
            return;
        }

        // Sign-in runs asynchronously; its result is only logged.
        Social.localUser.Authenticate(success =>
        {
            if (success)
                Debug.Log("Authentication successful");
            else
                Debug.Log("Authentication failed");
        });
    }

    public static void ReportProgress(string id, double progress)
    {
        if (!Social.localUser.authenticated)
        {
            return;
        }

        // A progress of 100 marks an achievement as fully unlocked, which is the value GameManager
        // passes.
        Social.ReportProgress(id, progress, success =>
        {
            if (success)
                Debug.Log("Reported: " + id + " with progress: " + progress + " State: " + success);
            else
                Debug.Log("Failed to report: " + id);
        });
    }

    public static void ReportHighscore(long score, LeaderboardID.ID id)
    {
        if (!Social.localUser.authenticated)
        {
            return;
        }

        // The leaderboard enum is turned into the platform's id string by
        // LeaderboardID.GetPlatformID.
        Social.ReportScore(score, LeaderboardID.GetPlatformID(id), success =>
        {

        });
    }


    public static void ShowAchievementsUI()
    {
        if (!Social.localUser.authenticated)
        {
            return;
        }

        Social.ShowAchievementsUI();
    }

    public static void ShowLeaderboardUI()
    {
        if (!Social.localUser.authenticated)
        {
            return;
        }

        Social.ShowLeaderboardUI();
    }
}
