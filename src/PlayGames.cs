/*
 * Sets up Google Play Games on Start with a default configuration, makes it the active Social
 * platform, and signs the local user in, logging only success or failure. Two static helpers
 * report a score to a leaderboard and open the leaderboard UI.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PlayGames : MonoBehaviour
{
    public GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        // Initialising and activating the platform have to come before SignIn, because
        // Authenticate goes through Social.Active.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();
        SignIn();
    }

    

    void SignIn()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                // Sign in succeeded
                Debug.Log("Login Sucess");
            }
            else
            {
                // Sign in failed
                Debug.Log("Login failed");
            }
        });
    }

    public static void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        // The callback is empty, so the result of the report is ignored.
        Social.ReportScore(score, leaderboardId, success => { });
    }

    public static void ShowLeaderboardsUI()
    {
        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(GPGSIds.leaderboard_leaderboard);

        // After the UI opens, a signed-in user's object named Player is destroyed.
        if (Social.localUser.authenticated == true)
        {
            
            Destroy(GameObject.Find("Player"));
        }
    }
}
