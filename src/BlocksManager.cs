using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns a run's blocks ahead of the snake's head during GAME, in the five lanes PowerManager
/// uses: a barrier (a row of numbered Box objects across the lanes, with Bar walls above it) each
/// time the head has advanced distanceBetweenBarriers, and single SimpleBox blocks at free lane
/// positions on its timer. The numbers suit the current challenge. In versus play it also brings
/// the rival snakes in ahead of the player, and it carries out the wall breaker.
/// </summary>
public class BlocksManager : MonoBehaviour
{
    public static BlocksManager Inst;

    #region Manager Objects
    [Header("Managers")]
    public GameController GC;

    [Header("Snake Manager")]
    private SnakeMovement SM;

    void Awake()
    {
        Inst = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        SM = GameObject.FindGameObjectWithTag("SnakeManager").GetComponent<SnakeMovement>();
        GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }
    #endregion

    #region Block Variables
    [Header("Block Prefabs")]
    public GameObject boxPrefab;
    public GameObject simpleBoxPrefab;
    public GameObject barPrefab;

    [Header("Barrier Management")]
    //How far ahead of the head new blocks appear, and how far the head goes between two barriers
    public float spawnDistance = 12f;
    public float distanceBetweenBarriers = 10f;
    //The head's position when the last barrier was spawned
    public Vector2 previousSnakePos;
    //The boxes of the latest barrier
    public List<Transform> boxStoreTemp = new List<Transform>();

    [Header("Time to spawn Management")]
    public float timeBetweenBoxSpawn = 1.5f;
    public float thisTime = 0;
    //Where single blocks were placed, so a new one goes to a free position
    public List<Vector2> SimpleBoxPositions = new List<Vector2>();

    // Block numbers for the current run, set by IsChallengeSelect: ordinary blocks take
    // minLife to maxLife - 1, one lane of each barrier takes bigLife or more when it is above 0,
    // and in a one-ball run each barrier leaves its weak lane empty.
    int minLife = 1;
    int maxLife = 10;
    int bigLife;
    bool oneBallRun;
    bool wallBrekerUsed;
    #endregion

    #region Rival Variables
    [Header("Rival Snakes (Versus)")]
    public GameObject rivalSnakePrefab;
    public int maxAISnakes = 2;
    public float timeBetweenAISpawn = 5f;
    float aiTime;
    List<GameObject> aiSnakes = new List<GameObject>();
    #endregion

    #region Update Method
    // Update is called once per frame
    void Update()
    {
        if (GameController.gameState != GameController.GameState.GAME || GC.isPause || SM.transform.childCount == 0)
        {
            return;
        }
        // A challenge already won or lost gets no more blocks while its panel shows.
        if (GC.isChallenge && (GC.isChallengeComp || GC.isChallengeFailed))
        {
            return;
        }

        Vector2 head = SM.transform.GetChild(0).position;
        boxStoreTemp.RemoveAll(box => box == null);

        //A barrier each time the head has advanced far enough
        if (head.y - previousSnakePos.y >= distanceBetweenBarriers)
        {
            SpawnBarrier();
        }

        //A single block on the timer (none in a one-ball run: one ball cannot pass any block)
        if (thisTime < timeBetweenBoxSpawn)
        {
            thisTime += Time.deltaTime;
        }
        else
        {
            if (!oneBallRun)
            {
                SpawnSimpleBox();
            }
            thisTime = 0;
        }

        // GameController sets isWallBreker for one second; the barrier ahead breaks once per use.
        if (GC.isWallBreker && !wallBrekerUsed)
        {
            wallBrekerUsed = true;
            BreakBarrierAhead(head.y);
        }
        else if (!GC.isWallBreker)
        {
            wallBrekerUsed = false;
        }

        //Rivals in versus play: SnakeMovementAI places its own head 10 units ahead of the player
        if (GameController.gamePlayType == GameController.GamePlayType.Versus && !GC.isChallenge)
        {
            aiTime += Time.deltaTime;
            if (aiTime >= timeBetweenAISpawn && IsRivalSpotFree(head.y))
            {
                aiTime = 0;
                aiSnakes.RemoveAll(snake => snake == null);
                if (aiSnakes.Count < maxAISnakes)
                {
                    aiSnakes.Add(Instantiate(rivalSnakePrefab));
                }
            }
        }

        //Walls and remembered positions more than 10 units below the head are dropped
        foreach (GameObject bar in GameObject.FindGameObjectsWithTag("Bar"))
        {
            if (bar.transform.position.y - head.y < -10)
            {
                Destroy(bar);
            }
        }
        SimpleBoxPositions.RemoveAll(pos => pos.y - head.y < -10);
    }
    #endregion

    #region Challenge Select Method
    /// <summary>
    /// Sets the block numbers for the run: solo and most challenges 1 to 9; a 10+, 20+ or 30+
    /// block in every barrier for challenges 1, 11 and 22; soft blocks for the length and
    /// break-count goals; big blocks for the die-in-time and score-in-time goals; a gap in every
    /// barrier for the one-ball travels.
    /// </summary>
    public void IsChallengeSelect()
    {
        minLife = 1;
        maxLife = 10;
        bigLife = 0;
        oneBallRun = false;

        if (!GC.isChallenge)
        {
            return;
        }

        switch (GC.currentChallenge)
        {
            case 1:
                bigLife = 10;
                break;
            case 11:
                bigLife = 20;
                break;
            case 22:
                bigLife = 30;
                break;
            case 2:
            case 9:
            case 13:
            case 18:
            case 23:
            case 27:
                maxLife = 6;
                break;
            case 5:
            case 7:
            case 16:
            case 17:
            case 26:
            case 28:
                minLife = 10;
                maxLife = 50;
                break;
            case 8:
            case 19:
                oneBallRun = true;
                break;
        }
    }
    #endregion

    #region Spawn Methods
    //Two times the game area size of PowerManager: the distance between two lanes
    float LaneWidth()
    {
        float halfScreenWidth = (Camera.main.orthographicSize * Screen.width) / Screen.height;
        float gameAreaSize = halfScreenWidth / 5;
        return gameAreaSize * 2;
    }

    /// <summary>
    /// Spawns a barrier spawnDistance ahead of the head: a Box in each of the five lanes, one
    /// weak lane (1 to 3) so a short snake can pass, and Bar walls between some lanes above it.
    /// </summary>
    public void SpawnBarrier()
    {
        IsChallengeSelect();

        previousSnakePos = SM.transform.childCount > 0 ? (Vector2)SM.transform.GetChild(0).position : Vector2.zero;
        float laneWidth = LaneWidth();
        float positionY = (int)previousSnakePos.y + spawnDistance;

        int weakLane = Random.Range(0, 5);
        int bigLane = bigLife > 0 ? (weakLane + Random.Range(1, 5)) % 5 : -1;

        // Single blocks placed ahead just before this row would stand in or against it.
        foreach (GameObject simpleBox in GameObject.FindGameObjectsWithTag("SimpleBox"))
        {
            if (Mathf.Abs(simpleBox.transform.position.y - positionY) < laneWidth)
            {
                SimpleBoxPositions.Remove(simpleBox.transform.position);
                Destroy(simpleBox);
            }
        }

        boxStoreTemp.Clear();
        for (int lane = 0; lane < 5; lane++)
        {
            if (oneBallRun && lane == weakLane)
            {
                continue;
            }

            int life;
            if (lane == weakLane)
            {
                life = Random.Range(1, 4);
            }
            else if (lane == bigLane)
            {
                life = Random.Range(bigLife, bigLife + 6);
            }
            else
            {
                life = Random.Range(minLife, maxLife);
            }

            Vector3 position = new Vector3((lane - 2) * laneWidth, positionY, 0);
            GameObject box = Instantiate(boxPrefab, position, Quaternion.identity, transform);
            box.GetComponent<AutoDestroy>().SetLife(life);
            boxStoreTemp.Add(box.transform);
        }

        //Walls on the four lines between lanes, one chance in three each
        for (int line = 0; line < 4; line++)
        {
            if (Random.Range(0, 3) == 0)
            {
                Vector3 position = new Vector3((line - 1.5f) * laneWidth, positionY + distanceBetweenBarriers / 2, 0);
                Instantiate(barPrefab, position, Quaternion.identity, transform);
            }
        }
    }

    //A single block in a random lane ahead, unless that position is taken
    void SpawnSimpleBox()
    {
        float laneWidth = LaneWidth();
        Vector2 position = new Vector2(Random.Range(-2, 3) * laneWidth, (int)SM.transform.GetChild(0).position.y + spawnDistance);

        foreach (Vector2 used in SimpleBoxPositions)
        {
            if (Vector2.Distance(used, position) < laneWidth)
            {
                return;
            }
        }
        //Not in or against a barrier row
        foreach (GameObject box in GameObject.FindGameObjectsWithTag("Box"))
        {
            if (Mathf.Abs(box.transform.position.y - position.y) < laneWidth)
            {
                return;
            }
        }

        GameObject simpleBox = Instantiate(simpleBoxPrefab, position, Quaternion.identity, transform);
        simpleBox.GetComponent<AutoDestroy>().SetLife(Random.Range(minLife, maxLife));
        SimpleBoxPositions.Add(position);
    }

    // A rival's head appears one lane right of the middle, 10 units ahead of the player's
    // truncated y (SnakeMovementAI.AddBodyPart), and grows there for a second or two: it comes
    // only when no block stands just ahead of that spot, so it is not emptied while growing.
    bool IsRivalSpotFree(float headY)
    {
        Vector2 spot = new Vector2(LaneWidth(), (int)headY + 10);
        foreach (string tag in new[] { "Box", "SimpleBox" })
        {
            foreach (GameObject box in GameObject.FindGameObjectsWithTag(tag))
            {
                float dy = box.transform.position.y - spot.y;
                if (Mathf.Abs(box.transform.position.x - spot.x) < LaneWidth() && dy > -1 && dy < 5)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// The snake respawns with its head at the origin (SnakeMovement.AddBodyPart), so barriers
    /// are measured from there again and the single-block timer starts over.
    /// </summary>
    public void SetPreviousSnakePosAfterGameover()
    {
        previousSnakePos = Vector2.zero;
        thisTime = 0;
    }
    #endregion

    #region Wall Breker Method
    //Breaks every box of the nearest barrier ahead of the head and the walls up to it and above it
    void BreakBarrierAhead(float headY)
    {
        GameObject[] boxes = GameObject.FindGameObjectsWithTag("Box");
        float rowY = float.MaxValue;
        foreach (GameObject box in boxes)
        {
            if (box.transform.position.y > headY && box.transform.position.y < rowY)
            {
                rowY = box.transform.position.y;
            }
        }
        if (rowY == float.MaxValue)
        {
            return;
        }

        // AutoDestroy breaks a block at life 0 (and reports it to the current challenge).
        foreach (GameObject box in boxes)
        {
            if (Mathf.Abs(box.transform.position.y - rowY) < 0.5f)
            {
                box.GetComponent<AutoDestroy>().life = 0;
            }
        }
        foreach (GameObject bar in GameObject.FindGameObjectsWithTag("Bar"))
        {
            if (bar.transform.position.y < rowY + distanceBetweenBarriers)
            {
                Destroy(bar);
            }
        }
    }
    #endregion
}
