/*
 * Shows the saved coin total whenever this panel is enabled, and has buttons that play the shared
 * click sound and then open store pages outside the app.
 */
using UnityEngine;
using UnityEngine.UI;

public class AboutUs : MonoBehaviour
{
    #region IPhone X UI Safe Area
    [Header("IPhone X UI Safe Area")]
    public Transform backBtn;

    public Transform aboutText;

    public Transform totalCoinText;
    
    public Transform coinIconImg;
    #endregion

    #region Coins Management
    [Header("Coins Management")]
    public Text totalCoinTxt;

    private void OnEnable()
    {
        // A missing "Coin" key reads as 0. Reading it in OnEnable rather than Start refreshes the
        // label every time the panel is reopened.
        totalCoinTxt.text = PlayerPrefs.GetInt("Coin").ToString();
    }
    #endregion

    #region Start & Update Method
    // Start is called before the first frame update
    void Start()
    {
    }
    #endregion

    #region Sylanex Games Link & Mail
    public void SylanexGames()
    {
        // The click sound is played before OpenURL so the button still gives feedback as the app
        // hands off to the browser or store.
        SoundManager.Inst.PlayButtonAudio();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=YOUR_DEVELOPER_ID");
    }

    public void SylanexGamesMail()
    {
    }
    #endregion

    #region How To Play Link & Mail
    public void HowToPlay()
    {
    }
    #endregion

    #region Send Feedback Link & Mail
    public void SendFeedback()
    {
    }
    #endregion

    #region Review App Link & Mail
    public void ReviewApp()
    {
        SoundManager.Inst.PlayButtonAudio();
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID&hl=en");
    }
    #endregion
}
