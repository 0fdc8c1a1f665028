/*
 * Wraps Google Play Games through Unity's Social API. Initialize makes the platform Social.Active
 * and must run before the other calls. SignIn authenticates and stores the outcome in PlayerPrefs.
 * Score reporting and leaderboard display are skipped unless the local user is authenticated.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class SocialManager : MonoBehaviour
{

    public static void Initialize()
    {
        PlayGamesPlatform.DebugLogEnabled = false;

        PlayGamesPlatform.Activate();
    }

    public static void SignIn()
    {
        Social.Active.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                // The outcome is stored as 1 for success and 0 for failure under socialSignedIn.
                PlayerPrefs.SetInt("socialSignedIn", 1);
            }
            else
            {
                PlayerPrefs.SetInt("socialSignedIn", 0);
            }
        });
    }

    public static bool IsSignedIn()
    {
        return Social.Active.localUser.authenticated;
    }

    public static void ReportHighScore(string leaderboard, int score)
    {
        if (IsSignedIn())
        {
            // The report result is ignored, so a failed submit is dropped without notice.
            Social.Active.ReportScore(score, leaderboard, (bool success) =>
            {

            });
        }
    }

    public static void ShowLeaderboard(string leaderboard)
    {
        if (IsSignedIn())
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboard);
        }
    }

    public static void SignOut()
    {
        // Unlike the other calls, this one is not gated on being signed in.
        PlayGamesPlatform.Instance.SignOut();
    }
}
