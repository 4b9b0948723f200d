/*
 * Drives the menu panel: while enabled it checks once a second whether the shop, trophy and skin
 * notices are due, and shows or hides each notice with its animation. Each notice keeps its own
 * PlayerPrefs timestamp, and a notice becomes due 30 minutes after its Store*TimeNow method last
 * wrote that timestamp. A notice with no stored time is always shown. The panel also forwards the
 * leaderboard and more-games buttons, playing the click sound first.
 */
using System;
using UnityEngine;
using Firebase;
using Firebase.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Random = UnityEngine.Random;

public class ManuPanelScript : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so other scripts can reach the panel only after its first frame.
    /// </summary>
    public static ManuPanelScript Inst;

    public Transform settingsBtn;
    public Transform moreGameBtn;
    public Transform playGamesBtn;
    public Transform appShareBtn;
    public RectTransform giftBtn;
    public GameObject shopBtn;
    public Animation shopAnimation;
    public GameObject trophyInfromIcon;
    public Animation trophyAnimation;
    public GameObject skinInformIcon;
    public Animation skinInfromIconAnimation;
    private bool isMoreGameOn;
    public GameObject moreGamePanel;

    //Store time...
    public bool isShopInformAvailable = true;
    public bool isTrophyInformAvailable = true;
    public bool isSkinInformAvailable = true;
    DateTime shopCurrentDateupdate;
    DateTime TrophyCurrentDateupdate;
    DateTime SkinCurrentDateupdate;

    private void OnEnable()
    {
        // The first call comes after 1 second and later calls every second. The matching
        // CancelInvoke in OnDisable stops a second set of repeats from piling up each time the
        // panel is enabled again.
        InvokeRepeating("ShopInvoke", 1, 1);
        InvokeRepeating("TrophyInvoke", 1, 1);
        InvokeRepeating("SkinInvoke", 1, 1);
    }
    private void OnDisable()
    {
        CancelInvoke("ShopInvoke");
        CancelInvoke("TrophyInvoke");
        CancelInvoke("SkinInvoke");
    }

    void Start()
    {
        Inst = this;
    }

    void Update()
    {

    }

    public void OnShowLeaderBoard()
    {
        SoundManager.Inst.PlayButtonAudio();
        GPGSManager.Inst.OnShowLeaderBoard();
    }

    //What time store update
    private void ShopInvoke()
    {
        if (PlayerPrefs.GetString("SHOP_TIME", string.Empty) != string.Empty)
        {
            // The stored string is the DateTime.ToBinary value written by ShopStoreTimeNow; a
            // string that isn't a whole number makes Convert.ToInt64 throw.
            long binaryTime = Convert.ToInt64(PlayerPrefs.GetString("SHOP_TIME"));
            DateTime getTime = DateTime.FromBinary(binaryTime);
            DateTime updateTime = getTime.AddMinutes(30);

            shopCurrentDateupdate = System.DateTime.Now;
            // TimeSpan components carry the sign of the whole span. Example: stored at 10:00, the
            // notice is due at 10:30, so at 10:20 the diff is -10 minutes and the icon is hidden.
            // At 10:30 every component is 0 and the icon shows.
            TimeSpan diff = shopCurrentDateupdate.Subtract(updateTime);
            int hours = diff.Hours;
            int minutes = diff.Minutes;
            int seconds = diff.Seconds;

            if (hours >= 0 && minutes >= 0 && seconds >= 0)
            {
                isShopInformAvailable = true;
                shopBtn.SetActive(true);
                shopAnimation.GetComponent<Animation>().Play("InformAnimation");
            }
            else
            {
                if (hours < 0)
                {
                    hours *= -1;
                }
                if (minutes < 0)
                {
                    minutes *= -1;
                }
                if (seconds < 0)
                {
                    seconds *= -1;
                }
                isShopInformAvailable = false;
                shopBtn.SetActive(false);
            }
        }
        else
        {
            shopBtn.SetActive(true);
            shopAnimation.GetComponent<Animation>().Play("InformAnimation");
        }
    }

    //Store store update time...
    public void ShopStoreTimeNow()
    {
        // Writing the current time restarts the 30-minute wait, and the next once-a-second check
        // hides the shop button.
        PlayerPrefs.SetString("SHOP_TIME", DateTime.Now.ToBinary().ToString());
    }

    //What time trophy update
    private void TrophyInvoke()
    {
        if (PlayerPrefs.GetString("TROPHY_TIME", string.Empty) != string.Empty)
        {
            long binaryTime = Convert.ToInt64(PlayerPrefs.GetString("TROPHY_TIME"));
            DateTime getTime = DateTime.FromBinary(binaryTime);
            // The trophy notice uses the same 30-minute rule as the shop, with the TROPHY_TIME key
            // and trophyInfromIcon.
            DateTime updateTime = getTime.AddMinutes(30);

            TrophyCurrentDateupdate = System.DateTime.Now;
            TimeSpan diff = TrophyCurrentDateupdate.Subtract(updateTime);
            int hours = diff.Hours;
            int minutes = diff.Minutes;
            int seconds = diff.Seconds;

            if (hours >= 0 && minutes >= 0 && seconds >= 0)
            {
                isTrophyInformAvailable = true;
                trophyInfromIcon.SetActive(true);
                trophyAnimation.GetComponent<Animation>().Play("InformAnimation");
            }
            else
            {
                if (hours < 0)
                {
                    hours *= -1;
                }
                if (minutes < 0)
                {
                    minutes *= -1;
                }
                if (seconds < 0)
                {
                    seconds *= -1;
                }
                isTrophyInformAvailable = false;
                trophyInfromIcon.SetActive(false);
            }
        }
        else
        {
            trophyInfromIcon.SetActive(true);
            trophyAnimation.GetComponent<Animation>().Play("InformAnimation");
        }
    }

    //Store trophy update time...
    public void TrophyStoreTimeNow()
    {
        PlayerPrefs.SetString("TROPHY_TIME", DateTime.Now.ToBinary().ToString());
    }

    //What time skin update
    private void SkinInvoke()
    {
        if (PlayerPrefs.GetString("SKIN_TIME", string.Empty) != string.Empty)
        {
            long binaryTime = Convert.ToInt64(PlayerPrefs.GetString("SKIN_TIME"));
            DateTime getTime = DateTime.FromBinary(binaryTime);
            // The skin notice follows the same 30-minute rule, with the SKIN_TIME key and
            // skinInformIcon.
            DateTime updateTime = getTime.AddMinutes(30);

            SkinCurrentDateupdate = System.DateTime.Now;
            TimeSpan diff = SkinCurrentDateupdate.Subtract(updateTime);
            int hours = diff.Hours;
            int minutes = diff.Minutes;
            int seconds = diff.Seconds;

            if (hours >= 0 && minutes >= 0 && seconds >= 0)
            {
                isSkinInformAvailable = true;
                skinInformIcon.SetActive(true);
                skinInfromIconAnimation.GetComponent<Animation>().Play("InformAnimation");
            }
            else
            {
                if (hours < 0)
                {
                    hours *= -1;
                }
                if (minutes < 0)
                {
                    minutes *= -1;
                }
                if (seconds < 0)
                {
                    seconds *= -1;
                }
                isSkinInformAvailable = false;
                skinInformIcon.SetActive(false);
            }
        }
        else
        {
            skinInformIcon.SetActive(true);
            skinInfromIconAnimation.GetComponent<Animation>().Play("InformAnimation");
        }
    }

    //Store skin update time...
    public void SkinStoreTimeNow()
    {
        PlayerPrefs.SetString("SKIN_TIME", DateTime.Now.ToBinary().ToString());
    }

    public void OnMoreGameButton()
    {
        SoundManager.Inst.PlayButtonAudio();
        moreGamePanel.SetActive(true);
    }
}
