/*
 * Drives whole runs through the host's tap, touch and wait commands and checks the outcome in the
 * game's state. Time advances in one-frame steps of Frame: Until runs up to sixty steps per second
 * of its budget until its condition holds, and when StartRun asked for a wall-breaking player it
 * calls Dodge before every step. Steer and SteerTo move the head with drags whose target is
 * derived from the head's current x. PlaceFood, PickUp and Grow put prefabs just ahead of the head
 * and wait for them to be taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A run's blocks, food and rivals (BlocksManager, AutoDestroy, FoodManager), played
/// with the host's commands.</summary>
public class RunTests : GameTest
{
    /// <summary>
    /// One step of about 1/60 s; Until counts its budget in these steps, so 30 seconds allows up to
    /// 1800 of them.
    /// </summary>
    const string Frame = "wait 0.0167";
    const float Lane = 1.125f;

    /// <summary>
    /// Null when GC.SM.BodyParts is empty or its first entry has been destroyed, since a destroyed
    /// Unity object tests false.
    /// </summary>
    static Transform Head => GC.SM.BodyParts.Count > 0 && GC.SM.BodyParts[0] ? GC.SM.BodyParts[0] : null;
    static int Balls => GC.SM.BodyParts.Count;
    static int Life(GameObject block) => block.GetComponent<AutoDestroy>().life;
    /// <summary>
    /// Every Box-tagged object whose y is within 0.1 of the given height, which is one barrier row;
    /// the tests expect five of them, one per lane.
    /// </summary>
    static List<GameObject> Row(float y) => GameObject.FindGameObjectsWithTag("Box").Where(b => Mathf.Abs(b.transform.position.y - y) < 0.1f).ToList();
    /// <summary>
    /// The entries of GC.BM.boxStoreTemp that still exist, as GameObjects; destroyed entries are
    /// dropped.
    /// </summary>
    static List<GameObject> Barrier => GC.BM.boxStoreTemp.Where(t => t).Select(t => t.gameObject).ToList();
    /// <summary>
    /// The first object carrying a SnakeMovementAI with at least one body part, or null before any
    /// rival has appeared.
    /// </summary>
    static SnakeMovementAI Rival => Engine.AllObjects().Select(g => g.GetComponent<SnakeMovementAI>()).FirstOrDefault(a => a != null && a.BodyParts.Count > 0);

    bool breakWalls;
    /// <summary>
    /// Time.time of the last sideways dodge; Dodge waits 0.3 s after it before it drags again.
    /// </summary>
    float dodged;

    /// <summary>Waits for the menu, then plays (versus after the switch).</summary>
    void StartRun(bool versus = false, bool breakingWalls = false)
    {
        breakWalls = breakingWalls;
        Play("wait 1");
        if (versus) Play("tap GameController.SelectGameType");
        Play("tap GameController.SetGame", "wait 0.5");
    }

    void Until(Func<bool> done, float seconds)
    {
        // The condition is checked before each step, so one that is already true costs no frames;
        // Until never asserts, so callers check the outcome afterwards.
        for (int i = 0; i < seconds * 60 && !done(); i++)
        {
            if (breakWalls && Head) Dodge();
            Play(Frame);
        }
    }

    /// <summary>A player who breaks walls: the wall breaker for a barrier 3 units ahead, a lane
    /// aside for a single block.</summary>
    void Dodge()
    {
        // Blocks of either tag whose y lies strictly between the head's y and 3 units above it.
        var ahead = new[] { "Box", "SimpleBox" }.SelectMany(GameObject.FindGameObjectsWithTag).Where(b => b.transform.position.y - Head.position.y is > 0 and < 3).ToList();
        if (!GC.isWallBreker && ahead.Any(b => b.CompareTag("Box"))) Play("tap GameController.OnWallBreker");
        var block = ahead.FirstOrDefault(b => b.CompareTag("SimpleBox") && Mathf.Abs(b.transform.position.x - Head.position.x) < 0.8f);
        if (block && Time.time > dodged + 0.3f)
        {
            dodged = Time.time;
            // A single block at positive x is dodged with a drag to 280 and one at the left with a
            // drag to 800; as in Steer, a larger target moves toward positive x.
            Play("touch 540", "move " + (block.transform.position.x > 0 ? 280 : 800), "release");
        }
    }

    /// <summary>One drag toward x, then the given seconds.</summary>
    void Steer(float x, float then)
    {
        // The drag target is 540 plus 230 per unit of dx: from x 0 toward Lane that is 540 + 1.125
        // × 230 = 798.75, sent as 798. Below 0.1 the drag is skipped, but the wait still runs.
        float dx = x - Head.position.x;
        if (Mathf.Abs(dx) > 0.1f) Play("touch 540", "move " + (int)(540 + dx * 230), "release");
        // A condition that is never true makes Until use the full time, still dodging if that is
        // enabled.
        Until(() => false, then);
    }

    void SteerTo(float x)
    {
        // Up to eight drags of 0.2 s each, stopping once the head is within 0.12 of x or has been
        // destroyed.
        for (int i = 0; i < 8 && Head && Mathf.Abs(Head.position.x - x) > 0.12f; i++) Steer(x, 0.2f);
    }

    /// <summary>Food from the food spawner's prefab, placed ahead; returns it with its number.</summary>
    GameObject PlaceFood(float x, float ahead)
    {
        var food = UnityEngine.Object.Instantiate(UnityEngine.Object.FindObjectOfType<FoodManager>().foodPrefab,
            new Vector3(x, Head.position.y + ahead, 0), Quaternion.identity);
        // The label is compared with foodAmount only after one frame has run.
        Play(Frame);
        Assert.Equal(food.GetComponent<FoodBehavior>().foodAmount.ToString(), food.GetComponentInChildren<TextMesh>().text);
        return food;
    }

    /// <summary>A pick-up from the power spawner's prefabs (0 magnet, 1 speed) placed just ahead,
    /// taken by the head.</summary>
    void PickUp(int power)
    {
        var pickup = UnityEngine.Object.Instantiate(UnityEngine.Object.FindObjectOfType<PowerManager>().allPowerPrefab[power],
            new Vector3(Head.position.x, Head.position.y + 1.5f, 0), Quaternion.identity);
        // Being taken means being destroyed; the wait allows two seconds before the assertion.
        Until(() => !pickup, 2);
        Assert.False(pickup);
    }

    /// <summary>Eats food placed just ahead until the snake has the given balls.</summary>
    void Grow(int balls)
    {
        // At most ten foods, each given up to a second to be eaten; the loop stops once Balls
        // reaches the target, which a large foodAmount can overshoot.
        for (int i = 0; i < 10 && Balls < balls; i++)
        {
            var food = PlaceFood(Head.position.x, 1.5f);
            Until(() => !food, 1);
        }
    }

    [Fact]
    public void ASoloRunEndsWhenTheBallsRunOutAndContinueKeepsAndReportsTheBest()
    {
        StartRun();
        Until(() => GameController.gameState == GameController.GameState.GAMEOVER, 30);
        int score = GameController.SCORE;
        string screen = Play("show");
        Assert.True(score > 0);
        Assert.Contains("panel_GameOver", screen);
        Assert.Contains("gameover_Score: " + score, screen);
        Assert.Contains("gameover_HighScore: " + score, screen);
        Assert.DoesNotContain("rivals:", screen);

        Play("tap GameController.TabToContinue", "wait 1");
        Assert.Contains("panels: MENU", Play("show"));
        Assert.Contains($"score {score} reported to leaderboard_solo", Printed);
        // Start restarts the scene, and the best score must still be shown afterwards.
        Start();
        Assert.Contains("best: " + score, Play("show"));
    }

    [Fact]
    public void SteeringIntoFoodGrowsTheSnakeByItsNumber()
    {
        StartRun();
        var food = PlaceFood(Lane, 4);
        int balls = Balls, amount = food.GetComponent<FoodBehavior>().foodAmount;
        SteerTo(Lane);
        Until(() => !food, 3);
        Assert.False(food);
        Assert.Equal(balls + amount, Balls);
    }

    [Fact]
    public void EachBlockHitCostsABallAndALifePointAndScoresOne()
    {
        StartRun();
        // Chooses the weakest barrier block that has more than one life point, so the first hit
        // leaves it standing; growing to its life plus one gives the snake enough balls to empty
        // it.
        var box = Barrier.Where(b => Life(b) > 1).OrderBy(Life).First();
        Grow(Life(box) + 1);
        int life = Life(box), balls = Balls;
        SteerTo(box.transform.position.x);
        Until(() => Life(box) < life, 5);
        // For example, a life of 3 and 10 balls give 9 balls, a life of 2 and a score of 1 after
        // the first hit.
        Assert.Equal((balls - 1, life - 1, 1), (Balls, Life(box), GameController.SCORE));
        Assert.Equal((life - 1).ToString(), box.GetComponentInChildren<TextMesh>().text);
        Until(() => !box, 2);
        Assert.False(box);
        // With the same numbers, once the block is gone there are 10 − 3 = 7 balls and a score of
        // 3: one ball and one point per life point.
        Assert.Equal((balls - life, life), (Balls, GameController.SCORE));
    }

    [Fact]
    public void WithTwoTimesSpeedOneHitEmptiesABlock()
    {
        StartRun();
        Play("tap GameController.On2xSpeed");
        // Chooses the strongest block, which has at least as many life points as the snake has
        // balls, so without the speed power one run into it could not empty it.
        var box = Barrier.OrderByDescending(Life).First();
        int balls = Balls;
        Assert.True(Life(box) >= balls);
        SteerTo(box.transform.position.x);
        Until(() => !box, 4);
        Assert.False(box);
        Assert.Equal((balls - 1, 1), (Balls, GameController.SCORE));
        Assert.Contains("PowerBallText: 4", Play("show"));
    }

    [Fact]
    public void TheMagnetPullsFoodBesideTheHeadButNotFoodFarAway()
    {
        StartRun();
        Play("tap GameController.OnMagnet");
        // The near food is placed one lane right and the far food two lanes left; the snake is not
        // steered, so only the magnet can bring the near one in.
        var near = PlaceFood(Lane, 4);
        var far = PlaceFood(-2 * Lane, 4);
        int balls = Balls, amount = near.GetComponent<FoodBehavior>().foodAmount;
        Until(() => !near, 3);
        Assert.False(near);
        Assert.Equal(balls + amount, Balls);
        Assert.True(far);
        // The far food's x must be exactly unchanged, not merely still present.
        Assert.Equal(-2 * Lane, far.transform.position.x);
        Assert.Contains("MagnetText: 4", Play("show"));
    }

    [Fact]
    public void AMagnetPickedUpInPlayRunsTenSecondsAndThenStops()
    {
        StartRun();
        PickUp(0);
        // The magnet is still on at 8 s and off by 11 s; two seconds after that the fill bar is
        // back at 1.
        Play("wait 8");
        Assert.True(GC.isMagnet);
        Play("wait 3");
        Assert.False(GC.isMagnet);
        Play("wait 2");
        Assert.Equal(1f, GC.magnetFillBar.fillAmount);
    }

    [Fact]
    public void TheBombBreaksOnlyTheBlocksNearTheHead()
    {
        StartRun();
        // The first bomb fires while the head is far from the first barrier row at y 12, which
        // keeps all five of its blocks.
        Play("tap GameController.OnBumb", "wait 1.2");
        Assert.Equal(5, Row(12).Count);
        // Once the head passes 9.6, the row at 12 is less than 2.4 units ahead; the bomb then
        // clears that row, the row at 22 stays, and the score stays 0.
        Until(() => Head.position.y > 9.6f, 5);
        Play("tap GameController.OnBumb", "wait 0.5");
        Assert.Empty(Row(12));
        Assert.Equal(5, Row(22).Count);
        Play("wait 1");
        Assert.Equal(0, GameController.SCORE);
        Assert.Contains("BumbText: 3", Play("show"));
    }

    [Fact]
    public void TheWallBreakerBreaksTheBarrierAheadOnly()
    {
        StartRun();
        // Waits until the second barrier row at y 22 exists, so the checks below can tell the two
        // rows apart.
        Until(() => Row(22).Count == 5, 5);
        Play("tap GameController.OnWallBreker", Frame);
        Assert.Empty(Row(12));
        Assert.Equal(5, Row(22).Count);
        // No Bar at or below 22 remains after the wall breaker.
        Assert.All(GameObject.FindGameObjectsWithTag("Bar"), bar => Assert.True(bar.transform.position.y > 22));
        Until(() => Head.position.y > 13, 2);
        Assert.Equal(0, GameController.SCORE);
    }

    [Fact]
    public void AVersusRunBringsNamedRivalsThatLoseBallsOnBlocks()
    {
        StartRun(versus: true);
        Grow(12);
        Until(() => Rival != null, 10);
        var rival = Rival;
        Play("wait 2.5");
        // The label holds a capitalised name on its first line and the ball count on its second.
        string[] label = rival.PartsAmountTextMesh.text.Split('\n');
        Assert.Matches("^[A-Z][a-z]+$", label[0]);
        Assert.Equal(rival.BodyParts.Count.ToString(), label[1]);
        Assert.Contains($"rivals: {label[0]} {label[1]} at", Play("show"));

        // The frame its head hits a block, the rival is a ball shorter and the block a point lower.
        List<(GameObject block, int life)> lives = null;
        int balls = 0;
        // Each step takes a snapshot of every block's life and the rival's ball count. The first
        // step whose count is below the last snapshot ends the wait, so lives and balls still hold
        // the frame before the hit.
        Until(() =>
        {
            if (lives != null && rival.BodyParts.Count < balls) return true;
            lives = new[] { "Box", "SimpleBox" }.SelectMany(GameObject.FindGameObjectsWithTag).Select(b => (b, Life(b))).ToList();
            balls = rival.BodyParts.Count;
            return false;
        }, 10);
        Vector2 head = rival.BodyParts[0].position;
        var hit = lives.Where(x => Vector2.Distance(x.block.transform.position, head) < 1.5f);
        // The balls lost must equal the life lost by blocks within 1.5 of the rival's head; a
        // block destroyed since the snapshot counts its whole recorded life.
        Assert.Equal(balls - rival.BodyParts.Count, hit.Sum(x => x.life - (x.block ? Life(x.block) : 0)));
    }

    [Fact]
    public void ThePlayerCutsARivalFromBelowAndKillsItHeadOn()
    {
        StartRun(versus: true);
        Grow(12);
        Until(() => Rival != null && Rival.BodyParts.Count == Rival.initialAmount, 10);
        var rival = Rival;
        Play("tap GameController.On2xSpeed");
        Transform tail = null;
        bool cut = false;
        // Behind the rival's tail, in its lane: each touch from below cuts the rival there.
        for (int i = 0; i < 300 && rival && Head && !GC.SM.isDeath; i++)
        {
            // Each pass drags toward the rival's last body part and waits 0.05 s, for up to 300
            // passes while both snakes are alive.
            Steer(rival.BodyParts[^1].position.x, 0.05f);
            // The object cast tests that a tail was recorded at all, while !tail uses Unity's
            // destroyed check; cut becomes true when the remembered tail has been destroyed while
            // the rival still exists.
            cut |= rival && (object)tail != null && !tail;
            // A tail is recorded only while the rival has more than one part, so its head is never
            // taken for the tail.
            if (rival && rival.BodyParts.Count > 1) tail = rival.BodyParts[^1];
        }
        Assert.True(cut);
        Assert.False(rival);
        // The rival is destroyed, but its managed fields can still be read, so isDeath is checked
        // after the destruction.
        Assert.True(rival.isDeath);
        Assert.False(GC.SM.isDeath);

        // A speed pick-up after the kill's five-second boost keeps the speed for its own time.
        PickUp(1);
        Play("wait 6");
        Assert.Equal((5f, true), (GC.SM.speed, GC.is2xSpeed));
    }

    [Fact]
    public void ARivalKillsThePlayerWhoseHeadItReachesFromBelow()
    {
        StartRun(versus: true, breakingWalls: true);
        Until(() => Rival != null, 10);
        var rival = Rival;
        Play("tap GameController.On2xSpeed");
        // Level with the rival's head in the next lane, then into it: its head is the lower.
        for (int i = 0; i < 200 && Head.position.y < rival.BodyParts[0].position.y - 0.1f; i++)
            Steer(rival.BodyParts[0].position.x + (rival.BodyParts[0].position.x > 0 ? -Lane : Lane), 0.05f);
        // Drags by 250 per unit of x difference toward the rival's head, then allows half a second
        // for the collision.
        Play("touch 540", "move " + (int)(540 + (rival.BodyParts[0].position.x - Head.position.x) * 250), "release", "wait 0.5");
        Assert.True(GC.SM.isDeath);
        Play("wait 2");
        Assert.Equal(GameController.GameState.GAMEOVER, GameController.gameState);
    }

    [Fact]
    public void BarriersComeEveryTenUnitsAcrossTheLanesWithAPassableOneAndSingleBlocksStayClear()
    {
        StartRun(breakingWalls: true);
        var rows = new List<List<(float x, float y, int life)>>();
        var seen = new HashSet<string>();
        Until(() =>
        {
            var row = Barrier.Select(b => (b.transform.position.x, b.transform.position.y, Life(b))).OrderBy(b => b.x).ToList();
            // A row is added only when its first block's y differs from the last recorded row's,
            // so each barrier is counted once.
            if (row.Count > 0 && (rows.Count == 0 || rows[^1][0].y != row[0].y)) rows.Add(row);
            foreach (var g in Engine.AllObjects().Where(g => g.activeInHierarchy && g.transform.position.y > Head.position.y)) seen.Add(g.tag);
            // Checked on every step: no Box lies within Lane vertically of any SimpleBox.
            foreach (var block in GameObject.FindGameObjectsWithTag("SimpleBox"))
                Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Box"), b => Mathf.Abs(b.transform.position.y - block.transform.position.y) < Lane);
            return rows.Count == 5;
        }, 30);

        Assert.Equal(5, rows.Count);
        for (int i = 0; i < rows.Count; i++)
        {
            // Sorted by x, each row must fill the five lanes at −2.25, −1.125, 0, 1.125 and 2.25.
            Assert.Equal(new[] { -2 * Lane, -Lane, 0, Lane, 2 * Lane }, rows[i].Select(b => b.x));
            Assert.All(rows[i], b => Assert.InRange(b.life, 1, 9));
            // Every row must hold a block with a life of 1 to 3.
            Assert.InRange(rows[i].Min(b => b.life), 1, 3);
            if (i > 0) Assert.Equal(10, rows[i][0].y - rows[i - 1][0].y);
        }
        // Assert.Subset takes the superset first, so all four tags must have been seen ahead of
        // the head.
        Assert.Subset(seen, new HashSet<string> { "Box", "SimpleBox", "Bar", "Food" });
        Assert.Contains(seen, tag => tag is "Magnet" or "PowerBall" or "Bumb" or "WallBreker");
        // What the snake left more than ten units behind is gone.
        Play("wait 0.2");
        // Objects with these tags that lie more than 10.5 units below the head must be gone.
        Assert.DoesNotContain(Engine.AllObjects(), g => new[] { "Box", "SimpleBox", "Bar", "Food" }.Contains(g.tag) && g.transform.position.y < Head.position.y - 10.5f);
    }

    [Fact]
    public void InChallengeOneEachBarrierHasATenPlusBlockAndOnlyItsBreakCounts()
    {
        Play("wait 1", "tap GameController.OnChallenges", "tap ChallengesManager.OnChallenges 1", "wait 0.5",
            "tap ChallengesManager.Challenge_Start", "tap GameController.TabToStartChallenge", Frame);
        // Exactly one block in the barrier has 10 or more life points.
        Assert.Single(Barrier, b => Life(b) >= 10);
        Assert.Contains("challengeTxt: 3 blocks > 10", Play("show"));
        Play("tap GameController.OnWallBreker", Frame);
        Assert.Empty(Barrier);
        Assert.Contains("challengeTxt: 2 Block > 10", Play("show"));
    }

    [Fact]
    public void ARivalEatsFoodItComesOntoAndItsBodyFollowsItsHeadWhateverItsSkin()
    {
        StartRun();
        Until(() => Head.position.y > 4.2f, 2);
        // Rivals from BlocksManager's prefab, their heads on the spot where they appear, until one
        // has skin 3 or 12 (skins that keep the prefab's follow settings); the others go at once.
        var food = PlaceFood(Lane, (int)Head.position.y + 10 - Head.position.y);
        SnakeMovementAI rival = null;
        for (int i = 0; i < 100 && !rival; i++)
        {
            // Each new rival comes from the prefab, and the food must be gone after one frame.
            var next = UnityEngine.Object.Instantiate(GC.BM.rivalSnakePrefab).GetComponent<SnakeMovementAI>();
            Play(Frame);
            Assert.False(food);
            if (next.randomSkin is 3 or 12) rival = next;
            else
            {
                // A rival with another skin is destroyed, and a frame runs before the next one is
                // made.
                UnityEngine.Object.Destroy(next.gameObject);
                Play(Frame);
            }
        }
        Play("wait 1");
        Assert.InRange(Vector2.Distance(rival.BodyParts[0].position, rival.BodyParts[1].position), 0, 1);
    }
}
