/*
 * Routes the settings-screen buttons. Each handler plays the shared button sound through
 * SoundManager.Inst and then either toggles one of three sub-panels, hands off to the SocialShare
 * or InAppPurchaseManager singleton, or opens an external page. Each open handler has a matching
 * back handler that deactivates the same panel, so all three panels must be assigned in the
 * inspector before their buttons are used.
 */
using UnityEngine;

public class Setting : MonoBehaviour
{
    #region IPhone X UI Safe Area
    [Header("IPhone X UI Safe Area")]
    public Transform backBtn;

    public Transform SettingsTxt;
    #endregion

    #region Panels
    /// <summary>
    /// Panels are shown and hidden only with SetActive. Activating one runs OnEnable on the
    /// components it holds, so any that read saved values there refresh on each open.
    /// </summary>
    public GameObject Panel_GameStatus;
    public GameObject Panel_Tutorial;
    public GameObject Panel_aboutUs;
    #endregion

    #region Start & Update Method
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    #endregion

    #region Game Status Method
    public void OnGameStatus()
    {
        SoundManager.Inst.PlayButtonAudio();
        Panel_GameStatus.SetActive(true);
    }

    public void OnGameStatus_BackBtn()
    {
        SoundManager.Inst.PlayButtonAudio();
        Panel_GameStatus.SetActive(false);
    }
    #endregion

    #region Tutorial Method
    public void OnTutorial()
    {
        SoundManager.Inst.PlayButtonAudio();
        Panel_Tutorial.SetActive(true);
    }

    public void OnTutorial_BackBtn()
    {
        SoundManager.Inst.PlayButtonAudio();
        Panel_Tutorial.SetActive(false);
    }
    #endregion

    #region About Us Method
    public void OnAboutUs()
    {
        SoundManager.Inst.PlayButtonAudio();
        Panel_aboutUs.SetActive(true);
    }

    public void OnAboutUs_BackBtn()
    {
        SoundManager.Inst.PlayButtonAudio();
        Panel_aboutUs.SetActive(false);
    }
    #endregion

    #region Share Method
    public void OnShare()
    {
        SoundManager.Inst.PlayButtonAudio();
        // SocialShare.Inst does the sharing itself. This handler only adds the click sound first.
        SocialShare.Inst.OnShare();
    }
    #endregion

    #region Privacy Policy Method
    public void OnPrivacyPolicy()
    {
        SoundManager.Inst.PlayButtonAudio();
        // Opens the privacy policy page in an external browser, after the click sound.
        Application.OpenURL("http://privacy.example/privacy/");
    }
    #endregion

    #region Rate & Reivew Method
    public void OnRateAndReview()
    {
        SoundManager.Inst.PlayButtonAudio();
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID&hl=en");
    }
    #endregion

    #region Restore In-App Method
    public void OnRestoreInApp()
    {
        SoundManager.Inst.PlayButtonAudio();
        // Restoring purchases is handed to the InAppPurchaseManager singleton. This handler adds
        // only the click sound.
        InAppPurchaseManager.Inst.OnRestoreInAppClick();
    }
    #endregion
}
