/*
 * Each time the challenge screen is enabled, it shows the stored coin total and marks completed
 * challenges, reading both from PlayerPrefs. Each totalChallenges entry pairs by index with a
 * ChallengesStar entry. For a completed challenge, the entry is dimmed to partial alpha and all
 * its star images are enabled and made opaque.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]
public class Multitype
{
    public Image[] Star;
}

public class Challenge : MonoBehaviour
{
    [Header("IPhone X UI Safe Area")]
    public Transform backButton;
    public Transform challengesText;
    public Transform totalCoinText;
    public Transform coinIconImg;

    [Header("Coins Management")]
    public Text totalCoinTxt;
    public Image[] totalChallenges;
    public Multitype[] ChallengesStar;

    void OnEnable()
    {
        totalCoinTxt.text = PlayerPrefs.GetInt("Coin").ToString();
        ChallengesCompleteCheck();
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    void ChallengesCompleteCheck()
    {
        for(int i = 0; i < totalChallenges.Length; i++)
        {

            // Keys are one-based, so index 0 reads Challenge_1_Completed. Only a stored 1 counts
            // as complete, and a missing key reads as 0.
            if(PlayerPrefs.GetInt("Challenge_"+ (i+1)+ "_Completed") == 1)
            {
                totalChallenges[i].GetComponent<Image>().color = new Color32(255, 255, 255, 133);

                for(int y = 0; y < ChallengesStar[i].Star.Length; y++)
                {
                    ChallengesStar[i].Star[y].enabled = true;
                    ChallengesStar[i].Star[y].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                }

            }
            else
            {
                totalChallenges[i].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }

        }
    }
}
