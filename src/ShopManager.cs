/*
 * Lets the player spend saved coins on power-up counts kept in PlayerPrefs, and mirrors those
 * totals in UI labels. Start reads the coin total and six power-up counts once. After that, each
 * buy-with-coins handler checks the balance, subtracts 10 coins, adds one to its power-up key, and
 * rewrites its two labels from the stored values. The labels change only in Start and these
 * handlers, so edits to the same keys made elsewhere while this component stays loaded are not
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Each label mirrors one PlayerPrefs key: Coin, Magnet, StarPower, PowerBall, Bumb, WallBreker
    /// and Trio.
    /// </summary>
    public Text totalCoinText;
    public Text totalMagnetTxt;
    public Text totalStarPowerTxt;
    public Text totalPowerBallTxt;
    public Text totalBumbTxt;
    public Text totalWallBreker;
    public Text totalTrioTxt;

    private void Start()
    {
        // Missing keys read as 0, so a first launch shows zero for every total.
        totalCoinText.text = PlayerPrefs.GetInt("Coin").ToString();
        totalMagnetTxt.text = PlayerPrefs.GetInt("Magnet").ToString();
        totalStarPowerTxt.text = PlayerPrefs.GetInt("StarPower").ToString();
        totalPowerBallTxt.text = PlayerPrefs.GetInt("PowerBall").ToString();
        totalBumbTxt.text = PlayerPrefs.GetInt("Bumb").ToString();
        totalWallBreker.text = PlayerPrefs.GetInt("WallBreker").ToString();
        totalTrioTxt.text = PlayerPrefs.GetInt("Trio").ToString();
    }

    private void Update()
    {
    }

    #region Buy Coin 
    public void BuyCoin_100()
    {
    }

    public void BuyCoin_500()
    {
    }

    public void BuyCoin_1000()
    {
    }
    #endregion

    #region Buy Magnet
    public void BuyMagnetToCoin()
    {
        // The >= test lets a balance of exactly 10 buy. With 9 coins nothing changes and no
        // message is shown. Example: 25 coins and 2 magnets become 15 coins and 3 magnets.
        if (PlayerPrefs.GetInt("Coin") >= 10)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - 10);
            PlayerPrefs.SetInt("Magnet", PlayerPrefs.GetInt("Magnet") + 1);
            // Both labels are rewritten from a fresh PlayerPrefs read rather than from local
            // arithmetic, so they show exactly what was stored.
            totalMagnetTxt.text = PlayerPrefs.GetInt("Magnet").ToString();
            totalCoinText.text = PlayerPrefs.GetInt("Coin").ToString();
        }
    }

    public void BuyMagnetToStore()
    {
    }
    #endregion

    #region Buy Star Power
    public void BuyStarPowerToCoin()
    {
        // Uses the same pattern as the magnet purchase and the same price. Every coin handler in
        // this class charges 10 coins and grants one unit.
        if (PlayerPrefs.GetInt("Coin") >= 10)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - 10);
            PlayerPrefs.SetInt("StarPower", PlayerPrefs.GetInt("StarPower") + 1);
            totalStarPowerTxt.text = PlayerPrefs.GetInt("StarPower").ToString();
            totalCoinText.text = PlayerPrefs.GetInt("Coin").ToString();
        }
    }

    public void BuyStarPowerToStore()
    {
    }
    #endregion

    #region Buy Power Ball
    public void BuyPowerBallToCoin()
    {
        if (PlayerPrefs.GetInt("Coin") >= 10)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - 10);
            PlayerPrefs.SetInt("PowerBall", PlayerPrefs.GetInt("PowerBall") + 1);
            totalPowerBallTxt.text = PlayerPrefs.GetInt("PowerBall").ToString();
            totalCoinText.text = PlayerPrefs.GetInt("Coin").ToString();
        }
    }

    public void BuyPowerBallToStore()
    {
    }
    #endregion

    #region Buy Bumb
    public void BuyBumbToCoin()
    {
        if (PlayerPrefs.GetInt("Coin") >= 10)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - 10);
            PlayerPrefs.SetInt("Bumb", PlayerPrefs.GetInt("Bumb") + 1);
            totalBumbTxt.text = PlayerPrefs.GetInt("Bumb").ToString();
            totalCoinText.text = PlayerPrefs.GetInt("Coin").ToString();
        }
    }

    public void BuyBumbToStore()
    {
    }
    #endregion

    #region Buy Wall Breker
    public void BuyWallBrekerToCoin()
    {
        if (PlayerPrefs.GetInt("Coin") >= 10)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - 10);
            PlayerPrefs.SetInt("WallBreker", PlayerPrefs.GetInt("WallBreker") + 1);
            totalWallBreker.text = PlayerPrefs.GetInt("WallBreker").ToString();
            totalCoinText.text = PlayerPrefs.GetInt("Coin").ToString();
        }
    }

    public void BuyWallBrekerToStore()
    {
    }
    #endregion

    #region Buy Trio
    public void BuyTrioToCoin()
    {
        // A Trio costs the same 10 coins as any single power-up and adds one to its own "Trio"
        // count.
        if (PlayerPrefs.GetInt("Coin") >= 10)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - 10);
            PlayerPrefs.SetInt("Trio", PlayerPrefs.GetInt("Trio") + 1);
            totalTrioTxt.text = PlayerPrefs.GetInt("Trio").ToString();
            totalCoinText.text = PlayerPrefs.GetInt("Coin").ToString();
        }
    }

    public void BuyTrioToStore()
    {
    }
    #endregion
}
