using UnityEngine;

public class PowerManager : MonoBehaviour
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
        // Both lookups need objects tagged "SnakeManager" and "GameController" in the scene; if
        // either is missing, the Find call returns null and the GetComponent call throws.
        SM = GameObject.FindGameObjectWithTag("SnakeManager").GetComponent<SnakeMovement>();
        GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }
    #endregion

    #region Food Variables
    //Choose a random prefab between your prefabs
    [Header("Food Variables")]
    public GameObject[] allPowerPrefab;

    //Frequency of the appearance
    public int appearanceFrequency;
    #endregion

    #region Update Method
    [Header("Time to spawn Management")]
    public float timeBetweenFoodSpawn;
    float thisTime = 0;

    // Update is called once per frame
    void Update()
    {
        if (GC.isChallenge == false && GameController.gameState == GameController.GameState.GAME)
        {
            // The spawn timer only advances during GAME outside challenge mode, so pausing or a
            // challenge freezes it rather than resetting it.
            if (thisTime < timeBetweenFoodSpawn)
            {
                thisTime += Time.deltaTime;
            }
            else
            {
                //spawn a food
                SpawnPower();
                // This resets to zero instead of subtracting the interval, so the overshoot of the
                // last frame is dropped and spawns drift slightly later than timeBetweenFoodSpawn.
                thisTime = 0;
            }
        }
    }
    #endregion

    #region SpawnPower Method
    //Spawn a random food in a random position
    public void SpawnPower()
    {
        #region Game Variables
        //Get the half screen width in world units
        float halfScreenWidth = (Camera.main.orthographicSize * Screen.width) / Screen.height;

        //Calculate the game area size
        float gameAreaSize = halfScreenWidth / 5;
        #endregion

        #region Random position
        //Random position X
        float positionX = Random.Range(-2, 3) * gameAreaSize * 2;

        //Random position Y
        float positionY = 0;

        if (SM.transform.childCount > 0)
        {
            // The spawn point sits ahead of the first child of the snake, truncated to a whole
            // unit, plus one lane width, plus 10 world units. With a first child at y 4.7 and
            // gameAreaSize 1, this gives 4 + 2 + 10 = 16.
            positionY = (int)SM.transform.GetChild(0).position.y + (gameAreaSize * 2) + 10;
        }

        //Create the position
        Vector3 randomPosition = new Vector3(positionX, positionY, 0);
        #endregion

        #region Check the food frequency calculations
        int frequency;

        // With appearanceFrequency below 99, the roll takes one of (100 - appearanceFrequency)
        // values and spawns only when it lands on 1. For example, 80 gives 1 chance in 20. At 99
        // or above, every tick spawns.
        if (appearanceFrequency < 99)
        {
            frequency = UnityEngine.Random.Range(0, 100 - appearanceFrequency);
        }
        else
        {
            frequency = 1;
        }
        #endregion

        #region Instantiate random Food
        // This line requires allPowerPrefab to be non-empty, otherwise indexing throws. The new
        // object is parented to this manager.
        if (frequency == 1)
        {
            //Instantiate the food in this random position
            GameObject randomFood = Instantiate(allPowerPrefab[Random.Range(0, allPowerPrefab.Length)],
                randomPosition, Quaternion.identity, transform);
        }
        #endregion
    }
    #endregion
}
