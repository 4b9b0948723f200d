/*
 * Fills a status panel from PlayerPrefs each time it is enabled: the coin total, the counts of
 * four power-ups, and a Yes label for each of skins 10 to 17 whose purchase flag is stored as 1.
 * Values are read fresh on every enable, so changes the shop makes to these keys while the panel
 * is hidden appear the next time it opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStatus : MonoBehaviour
{
    #region IPhone X UI Safe Area
    [Header("IPhone X UI Safe Area")]
    public Transform backBtn;

    public Transform statusText;

    public Transform totalCoinText;

    public Transform coinIconImg;
    #endregion

    #region Coins Management
    [Header("Coins Management")]
    public Text totalCoinTxt;
    #endregion

    #region Power Management
    [Header("Power Management")]
    public Text MagnetText;
    public Text PowerBallText;
    public Text BumbText;
    public Text WallBrekerText;
    #endregion

    #region Skin Text
    /// <summary>
    /// Each of skins 10 to 17 has its own label. A skin whose flag is not 1 keeps the text the
    /// label was given in the editor, because OnEnable only ever writes Yes.
    /// </summary>
    public Text skin10BuyYesNoText;
    public Text skin11BuyYesNoText;
    public Text skin12BuyYesNoText;
    public Text skin13BuyYesNoText;
    public Text skin14BuyYesNoText;
    public Text skin15BuyYesNoText;
    public Text skin16BuyYesNoText;
    public Text skin17BuyYesNoText;
    #endregion

    private void OnEnable()
    {
        totalCoinTxt.text = PlayerPrefs.GetInt("Coin").ToString();
        // These are the same keys ShopManager increments, so the counts shown here match its
        // purchases.
        MagnetText.text = PlayerPrefs.GetInt("Magnet").ToString();
        PowerBallText.text = PlayerPrefs.GetInt("PowerBall").ToString();
        BumbText.text = PlayerPrefs.GetInt("Bumb").ToString();
        WallBrekerText.text = PlayerPrefs.GetInt("WallBreker").ToString();

        // Only a flag of exactly 1 counts as bought, and a missing key reads as 0 and leaves the
        // label alone. A label once set to Yes is never set back while the component lives.
        if (PlayerPrefs.GetInt("Skin10Buy") == 1)
        {
            skin10BuyYesNoText.text = "Yes";
        }
        if (PlayerPrefs.GetInt("Skin11Buy") == 1)
        {
            skin11BuyYesNoText.text = "Yes";
        }
        if (PlayerPrefs.GetInt("Skin12Buy") == 1)
        {
            skin12BuyYesNoText.text = "Yes";
        }
        if (PlayerPrefs.GetInt("Skin13Buy") == 1)
        {
            skin13BuyYesNoText.text = "Yes";
        }
        if (PlayerPrefs.GetInt("Skin14Buy") == 1)
        {
            skin14BuyYesNoText.text = "Yes";
        }
        if (PlayerPrefs.GetInt("Skin15Buy") == 1)
        {
            skin15BuyYesNoText.text = "Yes";
        }
        if (PlayerPrefs.GetInt("Skin16Buy") == 1)
        {
            skin16BuyYesNoText.text = "Yes";
        }
        if (PlayerPrefs.GetInt("Skin17Buy") == 1)
        {
            skin17BuyYesNoText.text = "Yes";
        }
    }

    #region Start Method
    // Start is called before the first frame update
    void Start()
    {
    }
    #endregion
}
