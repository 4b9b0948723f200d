/*
 * Shows the saved coin total on the spin-wheel screen and doubles a prize held in winPrice and
 * winItemName once RewardedVideoAdsFinished runs. That method writes to PlayerPrefs, clears both
 * fields and disables FortuneWheelManager's 2x button.
 */
using UnityEngine;
using UnityEngine.UI;



public class SpinWheelScript : MonoBehaviour
{
    // Instance
    public static SpinWheelScript Inst;

    [Header("IPhone X UI Safe Area")]
    public Transform backBtn;
    public Transform spinWheelText;
    public Transform totalCoinText;
    public Transform coinIconImg;

    [Header("Coins Management")]
    public Text totalCoinTxt;

    public int winPrice;
    public string winItemName;

    private void OnEnable()
    {
        totalCoinTxt.text = PlayerPrefs.GetInt("Coin").ToString();
    }


    // Use this for initialization
    void Start()
    {
        // Inst is assigned in Start rather than Awake, so code that reads it earlier does not yet
        // see this instance.
        Inst = this;
    }

    public void TwoXWinPrice()
    {
        // This only requests the ad; the prize is granted in RewardedVideoAdsFinished.
        AdManager.Instance.ShowUnityRewardedVideoAds();
    }
    public void RewardedVideoAdsFinished()
    {
        // With winPrice 50 and item "Reward", winPrice becomes 100 and all 100 coins are added;
        // the power items add 2 whatever winPrice is.
        if (winPrice > 1 && winItemName=="Reward")
        {
            Debug.Log("Win Reward Double");

            winPrice = winPrice * 2;

            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + winPrice);

            totalCoinTxt.text = PlayerPrefs.GetInt("Coin").ToString();
        }
        else if (winPrice >= 1 && winItemName == "WallBreker")
        {
            Debug.Log("Win WallBreker Double");
            PlayerPrefs.SetInt("WallBreker", PlayerPrefs.GetInt("WallBreker") + 2);
        }
        else if (winPrice >= 1 && winItemName == "Magnet")
        {
            Debug.Log("Win Magnet Double");
            PlayerPrefs.SetInt("Magnet", PlayerPrefs.GetInt("Magnet") + 2);
        }

        // Clearing the prize makes a second call fall through every branch, so it grants nothing.
        winPrice = 0;
        winItemName = string.Empty;
        FortuneWheelManager.Inst.win2xRewardBtn.interactable = false;
    }
}
