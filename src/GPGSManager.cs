/*
 * Connects the game to Google Play Games: Start makes Play Games the backend behind Unity's Social
 * API and signs the player in, and later calls read or post leaderboard scores through that same
 * backend. Score posting and leaderboard reads run only while the local user is authenticated, so
 * they depend on the sign-in begun in Start having succeeded. Best scores pass through static
 * fields on GameController: leaderboard reads write them there, and reports send them out.
 * GameController.gamePlayType picks which leaderboard a score is posted to.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GPGSManager : MonoBehaviour {

    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static GPGSManager Inst;

    public string ios_soloHighScore = string.Empty;
    public string ios_versusHighScore = string.Empty;

    // Android or All
    public string soloHighScore;
    public string versusHighScore;

	void Start () {
        Inst = this;

        // Enable Play Games debug log
        PlayGamesPlatform.DebugLogEnabled = true;
        
        // Activates it
        PlayGamesPlatform.Activate();

        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                // 로그인 성공
                Debug.Log("Login Sucess");
            }
            else
            {
                // 로그인 실패
                Debug.Log("Login failed");
            }
        });
    }


    void CompareLocalLiveLeaderboardScore()
    {
        // Each request asks for one player-centred, all-time public row, so PlayerScore holds this
        // player's own entry. It is null when the player has no score yet, and its long value is
        // cast to int.
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // SOLO
            PlayGamesPlatform.Instance.LoadScores(
                "YOUR_SOLO_LEADERBOARD_ID",
                LeaderboardStart.PlayerCentered,
                1,
                LeaderboardCollection.Public,
                LeaderboardTimeSpan.AllTime, (data) =>
                {
                    if (data.PlayerScore == null) return;
                    MonoBehaviour.print(data.PlayerScore.value);
                    GameController.BESTSCORESOLO = (int)data.PlayerScore.value;
                });
        }

        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // VERSUS
            PlayGamesPlatform.Instance.LoadScores(
                "YOUR_VERSUS_LEADERBOARD_ID",
                LeaderboardStart.PlayerCentered,
                1,
                LeaderboardCollection.Public,
                LeaderboardTimeSpan.AllTime, (data) =>
                {
                    if (data.PlayerScore == null) return;
                    MonoBehaviour.print(data.PlayerScore.value);
                    GameController.BESTSCOREVERSUS = (int)data.PlayerScore.value;
                });
        }
    }

    public void OnShowLeaderBoard()
    {

        // Authenticates again before opening the leaderboard UI; if sign-in fails, nothing is
        // shown.
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
				// Show Leaderboards
                ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI();
            }
        });
    }

    public void OnAddScoreToLeaderBorad()
    {
        // Posts the stored best score rather than the last round's score, and does nothing when
        // the player is not signed in.
        if (GameController.gamePlayType == GameController.GamePlayType.Solo)
        {
            // 해당 리더보드에 점수를 갱신한다
             if (Social.localUser.authenticated)
             {
                    Social.ReportScore(GameController.BESTSCORESOLO, soloHighScore, (bool success) =>
                    {
                        if (success)
                        {
                            // 갱신 성공
                            Debug.Log("Update Score Success");
                        }
                        else
                        {
                            // 갱신 실패
                            Debug.Log("Update Score Fail");
                        }
                    });
             }
        }
        else
        {
            if (Social.localUser.authenticated)
            {
                Social.ReportScore(GameController.BESTSCOREVERSUS, versusHighScore, (bool success) =>
                {
                    if (success)
                    {
                        // 갱신 성공
                        Debug.Log("Update Score Success");
                    }
                    else
                    {
                        // 갱신 실패
                        Debug.Log("Update Score Fail");
                    }
                });
            }
        }
    }

    public void OnLogOut()
    {
      ((PlayGamesPlatform)Social.Active).SignOut();
    }
}
