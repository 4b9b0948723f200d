using UnityEngine;
using UnityEngine.UI;

public class ChallengeGamePlay : MonoBehaviour
{
    /// <summary>
    /// Holds the title transform placed for notched screens.
    /// </summary>
    [Header("IPhone X UI Safe Area")]
    public Transform challengeText;

    void OnEnable()
    {
        
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
