using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Challenges played from the list: a bot reads the blocks and food ahead and drags a
/// finger to the lane it wants, as a player would.</summary>
public class ChallengeTests : GameTest
{
    static SnakeMovement SM => GC.SM;
    static Transform Head => SM.BodyParts.Count > 0 && SM.BodyParts[0] ? SM.BodyParts[0] : null;
    string Panels => Play("show").Split('\n').First(l => l.StartsWith("panels:"));
    static bool Saved(int n) => PlayerPrefs.GetInt("Challenge_" + n + "_Completed") == 1;

    /// <summary>Opens the list, picks challenge n, and starts it.</summary>
    void Start(int n)
    {
        Play("wait 0.5", "tap GameController.OnChallenges", "tap ChallengesManager.OnChallenges " + n, "wait 0.5", "tap ChallengesManager.Challenge_Start");
        Assert.Contains("panel_StartChallenge", Panels);
        Play("tap GameController.TabToStartChallenge", "wait 0.2");
    }

    static GameObject[] Blocks => GameObject.FindGameObjectsWithTag("Box").Concat(GameObject.FindGameObjectsWithTag("SimpleBox")).ToArray();
    static int Lane(float x) => Mathf.RoundToInt(x / 1.125f) + 2;
    static float X(int lane) => (lane - 2) * 1.125f;

    /// <summary>Block numbers by lane (0 = free) in the nearest row of blocks ahead of the head.</summary>
    static int[] NextRow(float y)
    {
        var ahead = Blocks.Where(b => b.transform.position.y > y).ToList();
        var lives = new int[5];
        if (ahead.Count == 0) return lives;
        float row = ahead.Min(b => b.transform.position.y);
        foreach (var b in ahead.Where(b => b.transform.position.y < row + 1.6f))
            lives[Lane(b.transform.position.x)] = Math.Max(lives[Lane(b.transform.position.x)], b.GetComponent<AutoDestroy>().life);
        return lives;
    }

    static float Weakest(Vector2 head) { var r = NextRow(head.y); return X(Array.IndexOf(r, r.Min())); }
    static float Biggest(Vector2 head) { var r = NextRow(head.y); return X(Array.IndexOf(r, r.Max())); }

    /// <summary>Food just ahead in a lane no dearer than the cheapest, else the cheapest lane; with
    /// balls to spare, the dearest block it can pay for (for score).</summary>
    static Func<Vector2, float> Feed(int spare) => head =>
    {
        var r = NextRow(head.y);
        var food = GameObject.FindGameObjectsWithTag("Food").Select(f => f.transform.position)
            .Where(p => p.y > head.y + 0.3f && p.y < head.y + 4 && r[Lane(p.x)] <= r.Min()).OrderBy(p => p.y).ToList();
        if (food.Count > 0) return food[0].x;
        int afford = Enumerable.Range(0, 5).Where(l => r[l] <= SM.BodyParts.Count - spare).OrderBy(l => -r[l]).FirstOrDefault(-1);
        return X(afford >= 0 ? afford : Array.IndexOf(r, r.Min()));
    };

    /// <summary>Drags a finger, a frame at a time, to bring the head to the lane pick chooses (kept
    /// while passing a row of blocks), until done or the seconds are up.</summary>
    void Steer(Func<Vector2, float> pick, Func<bool> until, float seconds = 60)
    {
        Func<bool> done = until ?? (() => false);
        float finger = 540, target = 0;
        Play("touch 540");
        for (int f = 0; f < seconds * 60 && !done(); f++)
        {
            if (Head == null) { Play("wait 0.1"); f += 5; continue; }
            float y = Head.position.y;
            if (!Blocks.Any(b => b.transform.position.y > y - 0.8f && b.transform.position.y < y + 1.3f)) target = pick(Head.position);
            float want = target - Head.position.x - Head.GetComponent<Rigidbody2D>().velocity.x * 0.1f;
            finger += Mathf.Clamp(want, -0.3f, 0.3f) * 230f;
            Play(finger < 100 || finger > 980 ? "touch " + (finger = 540) : "move " + finger);
        }
        Play("release");
        Assert.True(until == null || done(), "not done in " + seconds + " s\n" + Play("show"));
    }

    static bool Won => GC.isChallengeComp;
    static bool Lost => GC.isChallengeFailed;

    /// <summary>Completion: the completed panel, the save, and after 3 s the list with a fresh snake.</summary>
    void AssertCompleted(int n)
    {
        Assert.Contains("panel_ChallengeCompleted", Panels);
        Assert.True(Saved(n));
        Play("wait 2.8");
        Assert.Contains("panel_ChallengeCompleted", Panels);
        Play("wait 0.4");
        Assert.Equal("panels: panel_Challenges", Panels.Trim());
        Assert.Equal(4, SM.BodyParts.Count);
        Assert.Equal(Vector3.zero, Head.position);
        Assert.Empty(Blocks);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Food"));
    }

    /// <summary>Failure: the challenge-over panel after 1 s; continuing goes back to the list with a fresh snake.</summary>
    void AssertFailedAndContinue(int n)
    {
        Play("wait 1.1");
        Assert.Contains("panel_ChallengeOver", Panels);
        Assert.Empty(SM.BodyParts);
        Assert.False(Saved(n));
        Assert.Empty(Blocks);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Food"));
        Play("tap GameController.TabToContinueChallenge", "wait 0.2");
        Assert.Equal("panels: panel_Challenges", Panels.Trim());
        Assert.Equal(4, SM.BodyParts.Count);
    }

    [Fact]
    public void ListDimsCompletedChallengesAndShowsTheirStars()
    {
        PlayerPrefs.SetInt("Challenge_1_Completed", 1);
        PlayerPrefs.SetInt("Challenge_30_Completed", 1);
        var list = GC.panel_Challenges.GetComponent<Challenge>();
        Func<int, bool> marked = i => list.totalChallenges[i].color.a < 0.6f && list.ChallengesStar[i].Star.All(s => s.enabled);
        Func<int, bool> plain = i => list.totalChallenges[i].color.a == 1f && list.ChallengesStar[i].Star.All(s => !s.enabled);
        Play("tap GameController.OnChallenges");
        Assert.True(marked(0) && marked(29));
        Assert.True(Enumerable.Range(1, 28).All(plain));
        // The list rereads the saves each time it opens.
        PlayerPrefs.SetInt("Challenge_2_Completed", 1);
        Play("tap GameController.OnChallenges_BackBtn", "tap GameController.OnChallenges");
        Assert.True(marked(1) && plain(2));
    }

    [Fact]
    public void PopupShowsTheChallengeAndCancelClosesItAfterItsAnimation()
    {
        Play("tap GameController.OnChallenges", "tap ChallengesManager.OnChallenges 13");
        string screen = Play("show");
        Assert.Contains("challengePopup/titalChallenge: Challenge 13", screen);
        Assert.Contains("challengePopup/ChallengeInstructions: Get a snake of 50 balls", screen);
        Play("tap ChallengesManager.Challenge_cancel", "wait 0.4");
        Assert.Contains("challengePopup", Panels);
        Play("wait 0.2");
        Assert.Equal("panels: panel_Challenges", Panels.Trim());
        Assert.Equal(GameController.GameState.MENU, GameController.gameState);
    }

    /// <summary>Cuts the snake to its first balls, as ChallengesManager cuts it.</summary>
    static void Cut(int keep)
    {
        for (int i = keep; i < SM.BodyParts.Count; i++) UnityEngine.Object.Destroy(SM.BodyParts[i].gameObject);
        SM.BodyParts.RemoveRange(keep, SM.BodyParts.Count - keep);
    }

    [Fact]
    public void SurvivalIsLostOnDeathAndWonWhenTheTimerRunsOut()
    {
        Start(4);
        Assert.Equal(100, SM.BodyParts.Count);
        Cut(3); // a short snake runs into the big blocks
        Steer(Biggest, () => Lost, 10);
        Assert.True(GC.Timer > 30);
        AssertFailedAndContinue(4);

        Start(4);
        Assert.Equal(100, SM.BodyParts.Count);
        Steer(Weakest, null, 1);
        Assert.Contains("panel_ChallengeGamePanel/challengeTxt: 00:43", Play("show"));
        GC.Timer = 1.5f; // the last seconds of the 45
        Steer(Weakest, () => Won, 1);
        AssertCompleted(4);
    }

    [Fact]
    public void DieInTimeIsLostBySurvivingAndWonByDying()
    {
        Start(5);
        Assert.Equal(100, SM.BodyParts.Count);
        Steer(Weakest, null, 1);
        GC.Timer = 1.5f; // the last seconds of the 25
        Steer(Weakest, () => Lost, 1);
        Assert.True(SM.BodyParts.Count > 90);
        AssertFailedAndContinue(5);

        Start(5);
        Cut(12);
        Steer(Biggest, () => Won, 10);
        Assert.True(GC.Timer > 1);
        Assert.StartsWith("Die: 0 00:", GC.challengeTxt.text);
        AssertCompleted(5);
    }

    [Fact]
    public void ScoreInTimeCountsEachHitBlocksWholeNumber()
    {
        Start(7);
        var row = NextRow(Head.position.y);
        Assert.Equal(4, row.Count(l => l >= 10)); // big blocks but for one weak lane
        GameController.SCORE = 740; // as if most of the 750 were scored
        Steer(Biggest, () => GameController.SCORE > 740, 5);
        Assert.Equal(740 + row.Max(), GameController.SCORE); // the hit block breaks at once, all its number scored
        Assert.Equal(99, SM.BodyParts.Count);
        Assert.True(Won && GC.Timer > 25);
        AssertCompleted(7);

        PlayerPrefs.SetInt("Challenge_7_Completed", 0);
        Start(7);
        GC.Timer = 1.5f;
        Steer(Weakest, () => Lost, 2);
        Assert.True(GameController.SCORE < 750);
        AssertFailedAndContinue(7);
    }

    [Fact]
    public void TravelWithOneBallIsLostOnABlockAndWonAt100m()
    {
        Start(8);
        Assert.Single(SM.BodyParts);
        Steer(Biggest, () => Lost, 10);
        AssertFailedAndContinue(8);

        Start(8);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Box").Length); // a gap, and one box taken at the start
        Steer(Weakest, () => Won || GameObject.FindGameObjectsWithTag("Food").Any(), 40); // no food, a gap in each barrier
        Assert.True(Won);
        Assert.Equal(100, GC.distanceTravelled);
        Assert.Single(SM.BodyParts);
        Assert.Equal(0, GameController.SCORE);
        AssertCompleted(8);
        var list = GC.panel_Challenges.GetComponent<Challenge>();
        Assert.True(list.totalChallenges[7].color.a < 0.6f && list.ChallengesStar[7].Star.All(s => s.enabled));
    }

    [Fact]
    public void TravelInTimeIsLostAtNormalSpeedAndWonWithTheSpeedPower()
    {
        Start(10);
        Steer(Feed(1000), () => Lost, 31);
        Assert.InRange(GC.distanceTravelled, 80, 89);
        AssertFailedAndContinue(10);

        Start(10);
        Play("tap GameController.On2xSpeed");
        Steer(Feed(1000), () => Won, 30);
        Assert.True(GC.distanceTravelled >= 90 && GC.Timer > 1);
        AssertCompleted(10);
    }

    [Fact]
    public void LengthIsLostOnDeathAndWonBySnakeOf30()
    {
        Start(2);
        Steer(Biggest, () => Lost, 20);
        AssertFailedAndContinue(2);

        Start(2);
        Steer(Feed(1000), () => Won, 60);
        Assert.True(SM.BodyParts.Count >= 30);
        AssertCompleted(2);
    }

    [Fact]
    public void ScoreIsLostOnDeathAndWonAt20()
    {
        Start(3);
        Steer(Biggest, () => Lost, 20);
        AssertFailedAndContinue(3);

        Start(3);
        Steer(Feed(4), () => Won, 60);
        Assert.Equal(20, GameController.SCORE);
        AssertCompleted(3);
    }

    [Fact]
    public void BlockBreakGoalsCountBarriersBrokenByTheWallBreakerAndAreLostOnDeath()
    {
        Start(1);
        for (int broken = 1; broken <= 3; broken++)
        {
            // Every barrier has a block of 10 or more; the wall breaker breaks the barrier ahead.
            Steer(Weakest, () => NextRow(Head.position.y).Max() >= 10, 5);
            Play("tap GameController.OnWallBreker", "wait 0.1");
            Assert.Equal(3 - broken, GC.tenOrMoreBlockBreak);
            Assert.Equal(broken == 3, Won);
            if (!Won) Steer(Weakest, null, 1.5f);
        }
        AssertCompleted(1);

        foreach (var (n, goal) in new[] { (9, 15), (18, 30) })
        {
            Start(n);
            Steer(Weakest, () => Blocks.Any(b => b.CompareTag("Box")), 5);
            Play("tap GameController.OnWallBreker", "wait 0.1");
            Assert.Contains("challengeTxt: 5 / " + goal, Play("show"));
            Steer(Biggest, () => Lost, 20);
            Assert.InRange(GC.totalDestroyBlock, 5, goal - 1);
            AssertFailedAndContinue(n);
        }
    }
}
