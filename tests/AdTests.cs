/*
 * Drives the game through GameTest's Play commands and checks the ad features mostly from the log
 * lines the game prints. A rewarded video buys one extra life, with a countdown, resuming from
 * where the snake died. Without a network the tap only shows a message. An interstitial follows a
 * set number of game overs unless the NoAds pref is set. The start logs app_open exactly once.
 * Each test starts on a fresh scene and data folder, but AdManager.gameoverCounter is static, so
 * the tests set it wherever its value matters.
 */
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
    /// <summary>Plays a solo run until the snake has lost its last ball.</summary>
    void PlayToGameOver()
    {
        Play("tap GameController.SetGame");
        // At most 120 half-second waits, or 60 s of game time; the assert that follows makes a run
        // that never ends fail instead of looping on.
        for (int s = 0; s < 120 && GameController.gameState != GameController.GameState.GAMEOVER; s++) Play("wait 0.5");
        Assert.Equal(GameController.GameState.GAMEOVER, GameController.gameState);
    }

    [Fact]
    public void OneMoreLifeShowsTheVideoCountsDownAndGoesOnFromTheLastPosition()
    {
        PlayToGameOver();
        Assert.True(GC.panel_GameOver.activeSelf && GC.oneMoreLifeVideoBtn.activeSelf);
        Vector3 last = GC.oneMoreLifeLastBodyDestroyPos;
        // A nonzero counter lets the check after the tap prove that the rewarded video resets it
        // to 0.
        AdManager.gameoverCounter = 2;
        Play("tap GameController.OneMoreLifeBtn");
        Assert.Contains("[Ads] showing rewardedVideo", Printed);
        Assert.Equal(0, AdManager.gameoverCounter);
        string counts = "";
        // Each wait is followed by a show, and only the first character after "countDownText: " is
        // kept. Cumulative times of 0.5, 1.5, 2.5 and 3.2 s sample 3, 2, 1, and then a text that
        // starts with G.
        foreach (string wait in new[] { "0.5", "1", "1", "0.7" }) counts += Play("wait " + wait, "show").Split("countDownText: ")[1][0];
        Assert.Equal("321G", counts);
        Assert.False(GC.panel_GameOver.activeSelf);
        Play("wait 0.35");
        Assert.Equal(GC.SM.initialAmount, GC.SM.BodyParts.Count);
        // The head comes back at the height of the last destroyed body part, compared to one
        // decimal place.
        Assert.Equal(last.y, GC.SM.BodyParts[0].position.y, 1);
        Play("wait 1");
        Assert.Equal(GameController.GameState.GAME, GameController.gameState);
        Assert.True(GC.SM.BodyParts[0].position.y > last.y + 1);
        Assert.False(GC.panel_OneMoreLifeCounter.activeSelf);

        // The extra life is offered once a run: the next game over hides the offer.
        for (int s = 0; s < 120 && GameController.gameState != GameController.GameState.GAMEOVER; s++) Play("wait 0.5");
        Assert.True(GC.panel_GameOver.activeSelf);
        Assert.False(GC.oneMoreLifeVideoBtn.activeSelf);
    }

    [Fact]
    public void WithoutNetworkOneMoreLifeOnlyShowsTheMessage()
    {
        PlayToGameOver();
        Application.internetReachability = NetworkReachability.NotReachable;
        ClearPrinted();
        Play("tap GameController.OneMoreLifeBtn", "wait 5");
        Assert.Contains("messagePopup", Play("show"));
        Assert.DoesNotContain("[Ads]", Printed);
        Assert.True(GC.panel_GameOver.activeSelf);
        Assert.False(GC.panel_OneMoreLifeCounter.activeSelf);
        Assert.Equal(GameController.GameState.GAMEOVER, GameController.gameState);
    }

    [Fact]
    public void AnInterstitialFollowsTheSetNumberOfGameOversButNotForPremium()
    {
        var ads = Object.FindObjectOfType<AdManager>();
        AdManager.gameoverCounter = 0;
        // Printed is not cleared inside the loop, so each earlier run must show no interstitial at
        // all, and only the last run may add one.
        for (int run = 1; run <= ads.gameoversPerInterstitial; run++)
        {
            PlayToGameOver();
            Play("tap GameController.TabToContinue", "wait 0.5");
            Assert.Equal(run == ads.gameoversPerInterstitial, Printed.Contains("[Ads] showing interstitial"));
        }
        Assert.Equal(0, AdManager.gameoverCounter);

        PlayerPrefs.SetInt("NoAds", 1);
        ClearPrinted();
        // One below the threshold: without NoAds this game over would bring an interstitial, yet
        // the counter must still reset to 0.
        AdManager.gameoverCounter = ads.gameoversPerInterstitial - 1;
        PlayToGameOver();
        Play("tap GameController.TabToContinue", "wait 0.5");
        Assert.DoesNotContain("[Ads]", Printed);
        Assert.Equal(0, AdManager.gameoverCounter);
    }

    [Fact]
    public void TheStartLogsTheAppOpenEventOnce()
    {
        // The brackets are escaped for the regex; Single fails on zero or on two matches.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Printed, @"\[Firebase Analytics\] event: app_open"));
    }
}
