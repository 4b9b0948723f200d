/*
 * Shows the saved Coin total in totalCoinText's Text component every time this tutorial screen
 * becomes enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    [Header("IPhone X UI Safe Area")]
    public Transform backBtn;
    public Transform tutorialText;
    public Transform totalCoinText;
    public Transform coinIconImg;

    private void OnEnable()
    {
        totalCoinText.GetComponent<Text>().text = PlayerPrefs.GetInt("Coin").ToString();
    }

    // Use this for initialization
    void Start()
    {
        
    }




}
