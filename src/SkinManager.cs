using UnityEngine;

public class SkinManager : MonoBehaviour
{
    public static SkinManager Inst;

    #region Manager Objects
    //Connect the Snake with the food
    [Header("Snake Manager")]
    private SnakeMovement SM;

    /// <summary>
    /// Inst is set in Awake, so other scripts can use it from their Start onwards; if a second
    /// instance loads, it replaces the first.
    /// </summary>
    private void Awake()
    {
        Inst = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        SM = GameObject.FindGameObjectWithTag("SnakeManager").GetComponent<SnakeMovement>();
    }
    #endregion

    #region Skin Sprites
    /// <summary>
    /// Face and body arrays are presumably indexed by the same skin number, so keep them the same
    /// length and order.
    /// </summary>
    public Sprite[] snakeFace;

    public Sprite[] snakeBody;
    #endregion
}
