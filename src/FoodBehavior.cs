/*
 * Sets up and runs one food pickup. On start it finds the snake manager and game controller, rolls
 * a random food amount shown on its child TextMesh, and removes itself if it spawned too close to
 * a box, simple box, magnet, power ball, bumb or wall breaker. Each frame it removes itself once
 * it is more than 10 units below the snake manager's first child, and while the magnet flag is on
 * it is pulled toward that child from within 2 units. Contact with a Box or SimpleBox also
 * destroys it.
 */
using UnityEngine;

public class FoodBehavior : MonoBehaviour
{
    //Managers
    [Header("Managers")]
    public GameController GC;
    //Snake
    [Header("Snake Manager")]
    private SnakeMovement SM;

    /// <summary>
    /// Set in Start; every branch there overwrites any Inspector value.
    /// </summary>
    [Header("Food Amount")]
    public int foodAmount;

    // Start is called before the first frame update
    void Start()
    {
        SM = GameObject.FindGameObjectWithTag("SnakeManager").GetComponent<SnakeMovement>();
        GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

        // Integer Random.Range excludes its upper bound: (1, 9) gives 1 to 8 in challenge 11, (1,
        // 7) gives 1 to 6 in challenges 12 and 13, (2, 8) gives 2 to 7 in challenge 18, and (1, 6)
        // gives 1 to 5 otherwise.
        if (GC.isChallenge)
        {
            if (GC.currentChallenge == 11)
            {
                foodAmount = Random.Range(1, 9);
            }
            else if (GC.currentChallenge == 12 || GC.currentChallenge == 13)
            {
                foodAmount = Random.Range(1, 7);
            }
            else if (GC.currentChallenge == 18)
            {
                foodAmount = Random.Range(2, 8);
            }
            else
            {
                foodAmount = Random.Range(1, 6);
            }
        }
        else
        {
            foodAmount = Random.Range(1, 6);
        }

        // Concatenating with string.Empty turns the int into text, e.g. 4 becomes "4".
        transform.GetComponentInChildren<TextMesh>().text = string.Empty + foodAmount;

        // Spacing checks against placed objects: 1.1 units for the box kinds, 1.0 for the pickups
        // below. Destroy takes effect at frame end, so the later loops still run after a match.
        GameObject[] box = GameObject.FindGameObjectsWithTag("Box");
        foreach (GameObject bo in box)
        {
            float dist = Vector2.Distance(transform.position, bo.transform.position);
            if(dist < 1.1f) 
            {
                Destroy(gameObject);
            }
        }

        GameObject[] simplebox = GameObject.FindGameObjectsWithTag("SimpleBox");
        foreach (GameObject bo in simplebox)
        {
            float dist = Vector2.Distance(transform.position, bo.transform.position);
            if(dist < 1.1f) 
            {
                Destroy(gameObject);
            }
        }

        GameObject[] magnet = GameObject.FindGameObjectsWithTag("Magnet");
        foreach (GameObject bo in magnet)
        {
            float dist = Vector2.Distance(transform.position, bo.transform.position);
            if(dist < 1.0f) 
            {
                Destroy(gameObject);
            }
        }

        GameObject[] powerBall = GameObject.FindGameObjectsWithTag("PowerBall");
        foreach (GameObject bo in powerBall)
        {
            float dist = Vector2.Distance(transform.position, bo.transform.position);
            if(dist < 1.0f) 
            {
                Destroy(gameObject);
            }
        }

        GameObject[] bumb = GameObject.FindGameObjectsWithTag("Bumb");
        foreach (GameObject bo in bumb)
        {
            float dist = Vector2.Distance(transform.position, bo.transform.position);
            if(dist < 1.0f) 
            {
                Destroy(gameObject);
            }
        }

        GameObject[] wallBreker = GameObject.FindGameObjectsWithTag("WallBreker");
        foreach (GameObject bo in wallBreker)
        {
            float dist = Vector2.Distance(transform.position, bo.transform.position);
            if(dist < 1.0f) 
            {
                Destroy(gameObject);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Guards GetChild(0), which needs at least one child. Example: head at y=20, food at y=9
        // gives -11, so the food is removed.
        if(SM.transform.childCount > 0) 
        {
            if(transform.position.y - SM.transform.GetChild(0).position.y < -10) 
            {
                Destroy(gameObject);
            }
        }
    }

    private void LateUpdate()
    {
        // Inside 2 units each LateUpdate moves the food up to 0.5 units toward the head, so from
        // 1.8 units away with the head still it arrives in four frames.
        if(  SM.transform.childCount > 0 && GameController.Instance.isMagnet )
        {
            float dist = Vector2.Distance(transform.position, SM.transform.GetChild(0).position);
            if(dist < 2) 
            {
                Vector2 target = Vector2.MoveTowards(transform.position, SM.transform.GetChild(0).position, 0.5f);
                transform.position = target;
            }
        }
    }

    /// <summary>
    /// Fires on every physics step while contact lasts, so food still touching a box is removed
    /// after the enter event below.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if(collision.transform.tag == "Box") 
        {
            Debug.Log("Food Overlapping");
            Destroy(gameObject);
        }

        else if(collision.transform.tag == "SimpleBox") 
        {
            Debug.Log("Food Overlapping");
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.transform.tag == "Box") 
        {
            Destroy(gameObject);
        }
        
        else if(collision.transform.tag == "SimpleBox") 
        {
            Destroy(gameObject);
        }
    }
}
