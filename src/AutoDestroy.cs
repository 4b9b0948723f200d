using UnityEngine;

/// <summary>
/// A numbered block (a barrier's Box or a SimpleBox). It shows its life on its TextMesh child and
/// breaks once the life reaches 0 — from hits, the 2x-speed hit, challenges 7, 17 and 28 (which
/// set it to 0 without UpdateText), the bomb or the wall breaker — reporting the break to the
/// current challenge. It removes itself once it is far behind the snake.
/// </summary>
public class AutoDestroy : MonoBehaviour
{
    [Header("Managers")]
    private GameController GC;

    [Header("Snake Manager")]
    private SnakeMovement SM;

    [Header("Block Life")]
    public int life;
    //The number the block started with, for the 10+, 20+ and 30+ challenges
    int startLife;
    bool isBroken;

    [Header("Movement")]
    //Set when a body part brushes the block: the block stays where it is
    public bool dontMove;
    private Rigidbody2D body;

    [Header("Bumb")]
    //While GameController.isBumb is set, blocks this close to the head break
    public float bumbRadius = 2.5f;

    // Start is called before the first frame update
    void Start()
    {
        SM = GameObject.FindGameObjectWithTag("SnakeManager").GetComponent<SnakeMovement>();
        GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        body = GetComponent<Rigidbody2D>();
        if (startLife == 0)
        {
            startLife = life;
        }
        UpdateText();
    }

    //Called by BlocksManager right after the block is spawned
    public void SetLife(int value)
    {
        life = value;
        startLife = value;
        UpdateText();
    }

    public void UpdateText()
    {
        transform.GetComponentInChildren<TextMesh>().text = string.Empty + life;
    }

    // Update is called once per frame
    void Update()
    {
        if (isBroken)
        {
            return;
        }

        if (SM.transform.childCount > 0)
        {
            Vector2 head = SM.transform.GetChild(0).position;

            if (GC.isBumb && Vector2.Distance(transform.position, head) < bumbRadius)
            {
                life = 0;
            }

            // Blocks more than 10 units below the head are removed without counting as broken.
            if (transform.position.y - head.y < -10)
            {
                isBroken = true;
                Destroy(gameObject);
                return;
            }
        }

        if (life <= 0)
        {
            Break();
        }
    }

    void FixedUpdate()
    {
        if (dontMove && body != null)
        {
            body.velocity = Vector2.zero;
        }
    }

    //The block breaks; in a block challenge the break is reported to GameController
    void Break()
    {
        isBroken = true;

        if (GC.isChallenge && !GC.isChallengeComp && !GC.isChallengeFailed)
        {
            switch (GC.currentChallenge)
            {
                case 1:
                    if (startLife >= 10)
                    {
                        GC.Challenge_1_Completed();
                    }
                    break;
                case 11:
                    if (startLife >= 20)
                    {
                        GC.Challenge_11_Completed();
                    }
                    break;
                case 22:
                    if (startLife >= 30)
                    {
                        GC.Challenge_22_Completed();
                    }
                    break;
                case 9:
                    GC.totalDestroyBlock++;
                    GC.Challenge_9_Completed();
                    break;
                case 18:
                    GC.totalDestroyBlock++;
                    GC.Challenge_18_Completed();
                    break;
                case 27:
                    GC.totalDestroyBlock++;
                    GC.Challenge_27_Completed();
                    break;
            }
        }

        Destroy(gameObject);
    }
}
