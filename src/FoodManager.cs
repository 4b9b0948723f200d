using UnityEngine;

/// <summary>
/// Spawns numbered food (FoodBehavior sets its amount) ahead of the snake's head in a random one
/// of the five lanes, on a timer during GAME, in challenges too — but for the one-ball travels
/// (8 and 19), which start without food.
/// </summary>
public class FoodManager : MonoBehaviour
{
    #region Manager Objects
    [Header("Managers")]
    public GameController GC;

    //Connect the Snake with the food
    [Header("Snake Manager")]
    private SnakeMovement SM;

    // Start is called before the first frame update
    void Start()
    {
        SM = GameObject.FindGameObjectWithTag("SnakeManager").GetComponent<SnakeMovement>();
        GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }
    #endregion

    #region Food Variables
    [Header("Food Variables")]
    public GameObject foodPrefab;
    #endregion

    #region Update Method
    [Header("Time to spawn Management")]
    public float timeBetweenFoodSpawn = 1f;
    float thisTime = 0;

    // Update is called once per frame
    void Update()
    {
        // A challenge already won or lost gets no more food while its panel shows: food left then
        // would wait ahead for the next challenge.
        if (GameController.gameState == GameController.GameState.GAME && !GC.isPause && !(GC.isChallenge && (GC.isChallengeComp || GC.isChallengeFailed)))
        {
            if (thisTime < timeBetweenFoodSpawn)
            {
                thisTime += Time.deltaTime;
            }
            else
            {
                //spawn a food
                SpawnFood();
                thisTime = 0;
            }
        }
    }
    #endregion

    #region SpawnFood Method
    //Spawn a food in a random lane ahead of the head
    public void SpawnFood()
    {
        if (SM.transform.childCount == 0 || (GC.isChallenge && (GC.currentChallenge == 8 || GC.currentChallenge == 19)))
        {
            return;
        }

        //Get the half screen width in world units
        float halfScreenWidth = (Camera.main.orthographicSize * Screen.width) / Screen.height;

        //Calculate the game area size
        float gameAreaSize = halfScreenWidth / 5;

        //Random lane X, ahead of the head Y
        float positionX = Random.Range(-2, 3) * gameAreaSize * 2;
        float positionY = (int)SM.transform.GetChild(0).position.y + (gameAreaSize * 2) + 10;

        Instantiate(foodPrefab, new Vector3(positionX, positionY, 0), Quaternion.identity, transform);
    }
    #endregion
}
