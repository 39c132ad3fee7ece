/*
 * Signs the player in to Google Play Games and reports scores to its leaderboards. Awake keeps one
 * persistent instance, then waits until the device reports network before activating the platform
 * and authenticating. Activation is skipped if a user is already signed in. ShowLeaderboardUI and
 * ReportHighScores do nothing when signed out, while ReportScoreWithID sends without checking.
 */
using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using System.Collections;

public class GoogleServices : MonoBehaviour {

	public string HIGHSCORES_LEADERBOARD_ID_ENDLESS = string.Empty;

	public string HIGHSCORES_LEADERBOARD_ID_CHALLENGE = string.Empty;
	public static GoogleServices instance = null;
	void Awake()
	{
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        
        StartCoroutine(Init());
	}

    IEnumerator Init()
    {
        // Polls every frame while reachability reads NotReachable. This tests reachability only,
        // not a working connection.
        yield return new WaitWhile(() => Application.internetReachability == NetworkReachability.NotReachable);
        Initialization();
    }
    void Initialization()
	{
		if (authenticated) {
			return;
		}
		PlayGamesPlatform.DebugLogEnabled = true;
		// Activate the Google Play Games platform
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			.Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();
		Authenticate();//Login Googlde game service
	}
	public void Authenticate()
	{
		// The outcome is only logged here.
		Social.localUser.Authenticate((bool success)=>{
			if (success) {
				Debug.Log("Authentication successful");
				string userInfo = "Username: " + Social.localUser.userName + "\nUser ID: " + Social.localUser.id + "\nIsUnderage: " + Social.localUser.underage;
				Debug.Log(userInfo);
			}
			else {
				Debug.Log("Authentication failed");
			}
		});
	}
	bool authenticated
	{
		get
		{
			return Social.Active.localUser.authenticated;
		}
	}
	void ReportScore(int score, string leaderboardKey)
	{
		Social.ReportScore(score, leaderboardKey, (bool success) => {
			if (success)
			{
				Debug.Log("Report successful!");
			}
			else {
				Debug.LogWarning("Failed to Report!");
			}
		});
	}
	public void ShowLeaderboardUI()
	{
		if (authenticated)
		{
			Social.ShowLeaderboardUI();
		}
	}
	public void ShowLeaderboardUI(string _leaderboardId)
	{
		if (authenticated)
		{
			PlayGamesPlatform.Instance.ShowLeaderboardUI(_leaderboardId);
		}
	}
	/// <summary>
	/// Unlike ReportHighScores, this sends without checking sign-in, and it vibrates the device
	/// when the report fails.
	/// </summary>
	public void ReportScoreWithID(string _leaderboardId,int _scoreReport)
	{
		Social.ReportScore(_scoreReport, _leaderboardId, (bool success) => {
			if (success)
			{
				Debug.Log("Report successful!");
			}
			else {
				Debug.LogWarning("Failed to Report!");
				Handheld.Vibrate();
			}
		});
	}
	public void ReportHighScores(int highScore)
	{
		if (authenticated)
		{
			// Always reports to the challenge leaderboard, whose id is the serialized field set on
			// the component.
			Social.ReportScore(highScore, HIGHSCORES_LEADERBOARD_ID_CHALLENGE, (bool success) => {
				if (success)
				{
					Debug.Log("Report successful!");
				}
				else {
					Debug.LogWarning("Failed to Report!");
				}
			});
		}
	}

}
