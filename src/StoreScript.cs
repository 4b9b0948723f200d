/*
 * Runs the store screen. It has three tabs (powers, themes, coins), switched by fading the
 * inactive tab buttons and showing one panel. Power-ups are bought with coins by moving counts
 * between PlayerPrefs keys. Skin, coin-pack and premium purchases are forwarded to
 * InAppPurchaseManager. A chosen skin is applied to the snake found by tag in Start. OnEnable
 * re-reads the coin total, power counts and unlocked skins each time the panel appears, so the
 * text mirrors PlayerPrefs. Each purchase, tab and skin handler first plays the button sound
 * through SoundManager.Inst.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoreScript : MonoBehaviour {
    // Instance
    public static StoreScript Inst;

    /// <summary>
    /// SM is looked up in Start, so Start must have run before SetSkin is called.
    /// </summary>
    [Header("Snake Manager")]
    private SnakeMovement SM;

    [Header("IPhone X UI Safe Area")]
    public Transform backBtn;
    public Transform storeText;
    public Transform totalCoinText;
    public Transform coinIconImg;

    [Header("Coins Management")]
    public Text totalCoinTxt;

    [Header("Power Management")]
    public Image buyPowersBtn;
    public Image buyThemesBtn;
    public Image buyCoinsBtn;

    public Text buyPowersText;
    public Text buySkinsText;
    public Text buyCoinsText;

    public GameObject powersPanel;
    public GameObject themesPanel;
    public GameObject coinsPanel;

    public Text totalMagnetText;
    public Text totalStarPowerText;
    public Text totalPowerBallText;
    public Text totalBumbText;
    public Text totalTrioText;
    public Text totalWallBrekerText;

    /// <summary>
    /// Entry i of these three arrays stands for skin 10 + i (index 0 is skin 10, index 7 is skin
    /// 17), so ExistThemeCheck needs at least eight entries in each.
    /// </summary>
    public GameObject[] SkinBuyBtton;
    public GameObject[] SkinSetButton;
    public Image[] skinBuyLockImage;

    [Header("Premium Account")]
    public GameObject premiumBtn;

    /// <summary>
    /// Unity calls OnEnable before Start on the first activation, so Start sets the same texts
    /// again right after. On later reopenings only this refresh runs, which picks up changes made
    /// while the panel was hidden.
    /// </summary>
    private void OnEnable()
    {
        totalCoinTxt.text = PlayerPrefs.GetInt("Coin").ToString();
        ExistThemeCheck();
        PowerTextUpdate();
    }

    void Awake()
    {
        Inst = this;
    }

    // Use this for initialization
    void Start()
    {
        // FindGameObjectWithTag returns null when no object has the SnakeManager tag, and
        // GetComponent on that null throws, so the scene needs that tagged object with a
        // SnakeMovement.
        SM = GameObject.FindGameObjectWithTag("SnakeManager").GetComponent<SnakeMovement>();

        // Alpha 255 marks the selected tab and 130 the others; Start opens on the powers tab, the
        // same state BuyPowersBtn sets but without the button sound.
        buyPowersBtn.GetComponent<Image>().color = new Color32(255,255,255,255);
        buyThemesBtn.GetComponent<Image>().color = new Color32(255, 255, 255, 130);
        buyCoinsBtn.GetComponent<Image>().color = new Color32(255, 255, 255, 130);

        buyPowersText.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
        buySkinsText.GetComponent<Text>().color = new Color32(255, 255, 255, 130);
        buyCoinsText.GetComponent<Text>().color = new Color32(255, 255, 255, 130);

        powersPanel.SetActive(true);
        themesPanel.SetActive(false);
        coinsPanel.SetActive(false);

        totalMagnetText.text = PlayerPrefs.GetInt("Magnet").ToString();
        totalStarPowerText.text = PlayerPrefs.GetInt("StarPower").ToString();
        totalPowerBallText.text = PlayerPrefs.GetInt("PowerBall").ToString();
        totalBumbText.text = PlayerPrefs.GetInt("Bumb").ToString();
        totalTrioText.text = PlayerPrefs.GetInt("Trio").ToString();
        totalWallBrekerText.text = PlayerPrefs.GetInt("WallBreker").ToString();
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    /// <summary>
    /// This only hides GameController's store_Panel; no PlayerPrefs are touched.
    /// </summary>
    public void OnBack()
    {
        GameController.Instance.store_Panel.SetActive(false);

    }

    /// <summary>
    /// Tab switch: the powers button and text go to full alpha, the other two to 130, and only
    /// powersPanel stays active.
    /// </summary>
    public void BuyPowersBtn()
    {

        SoundManager.Inst.PlayButtonAudio();

        buyPowersBtn.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        buyThemesBtn.GetComponent<Image>().color = new Color32(255, 255, 255, 130);
        buyCoinsBtn.GetComponent<Image>().color = new Color32(255, 255, 255, 130);

        buyPowersText.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
        buySkinsText.GetComponent<Text>().color = new Color32(255, 255, 255, 130);
        buyCoinsText.GetComponent<Text>().color = new Color32(255, 255, 255, 130);

        powersPanel.SetActive(true);
        themesPanel.SetActive(false);
        coinsPanel.SetActive(false);
    }

    public void BuyMagnet()
    {
        SoundManager.Inst.PlayButtonAudio();
        // Every power-up costs 1000 coins. With 1500 coins the balance drops to 500 and Magnet
        // rises by 1. With 999 nothing changes, though the button sound has already played. The
        // coin and item texts are updated right after each write.
        if (PlayerPrefs.GetInt("Coin") >= 1000)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - 1000);
            totalCoinTxt.text = PlayerPrefs.GetInt("Coin").ToString();

            PlayerPrefs.SetInt("Magnet", PlayerPrefs.GetInt("Magnet") + 1);
            totalMagnetText.text = PlayerPrefs.GetInt("Magnet").ToString();
        }
      
    }

    public void BuyStarPower()
    {
        SoundManager.Inst.PlayButtonAudio();

        if (PlayerPrefs.GetInt("Coin") >= 1000)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - 1000);
            totalCoinTxt.text = PlayerPrefs.GetInt("Coin").ToString();

            PlayerPrefs.SetInt("StarPower", PlayerPrefs.GetInt("StarPower") + 1);
            totalStarPowerText.text = PlayerPrefs.GetInt("StarPower").ToString();

        }
    }

    public void BuyPowerBall()
    {
        SoundManager.Inst.PlayButtonAudio();

        if (PlayerPrefs.GetInt("Coin") >= 1000)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - 1000);
            totalCoinTxt.text = PlayerPrefs.GetInt("Coin").ToString();

            PlayerPrefs.SetInt("PowerBall", PlayerPrefs.GetInt("PowerBall") + 1);
            totalPowerBallText.text = PlayerPrefs.GetInt("PowerBall").ToString();
        }
    }

    public void BuyBumb()
    {
        SoundManager.Inst.PlayButtonAudio();

        if (PlayerPrefs.GetInt("Coin") >= 1000)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - 1000);
            totalCoinTxt.text = PlayerPrefs.GetInt("Coin").ToString();

            PlayerPrefs.SetInt("Bumb", PlayerPrefs.GetInt("Bumb") + 1);
            totalBumbText.text = PlayerPrefs.GetInt("Bumb").ToString();
        }
    }

    public void BuyTrio()
    {
        SoundManager.Inst.PlayButtonAudio();

        if (PlayerPrefs.GetInt("Coin") >= 1000)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - 1000);
            totalCoinTxt.text = PlayerPrefs.GetInt("Coin").ToString();

            PlayerPrefs.SetInt("Trio", PlayerPrefs.GetInt("Trio") + 1);
            totalTrioText.text = PlayerPrefs.GetInt("Trio").ToString();
        }
    }

    public void BuyWallBreker()
    {
        SoundManager.Inst.PlayButtonAudio();

        if (PlayerPrefs.GetInt("Coin") >= 1000)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - 1000);
            totalCoinTxt.text = PlayerPrefs.GetInt("Coin").ToString();

            PlayerPrefs.SetInt("WallBreker", PlayerPrefs.GetInt("WallBreker") + 1);
            totalWallBrekerText.text = PlayerPrefs.GetInt("WallBreker").ToString();
        }
    }

    /// <summary>
    /// Same fade scheme as BuyPowersBtn, with the themes button and buySkinsText at full alpha.
    /// </summary>
    public void BuyThemesBtn()
    {
     
        SoundManager.Inst.PlayButtonAudio();

        buyPowersBtn.GetComponent<Image>().color = new Color32(255, 255, 255, 130);
        buyThemesBtn.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        buyCoinsBtn.GetComponent<Image>().color = new Color32(255, 255, 255, 130);

        buyPowersText.GetComponent<Text>().color = new Color32(255, 255, 255, 130);
        buySkinsText.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
        buyCoinsText.GetComponent<Text>().color = new Color32(255, 255, 255, 130);

        powersPanel.SetActive(false);
        themesPanel.SetActive(true);
        coinsPanel.SetActive(false);
    }


    /// <summary>
    /// The skin handlers only forward to InAppPurchaseManager; lock images and buttons here change
    /// only when ExistThemeCheck next reads the Skin10Buy to Skin17Buy keys on OnEnable.
    /// </summary>
    public void BuySkin10()
    {
        SoundManager.Inst.PlayButtonAudio();
        InAppPurchaseManager.Inst.Buy10NumberSkin();
    }
    public void BuySkin11()
    {
        SoundManager.Inst.PlayButtonAudio();
        InAppPurchaseManager.Inst.Buy11NumberSkin();
    }

    public void BuySkin12()
    {
        SoundManager.Inst.PlayButtonAudio();
        InAppPurchaseManager.Inst.Buy12NumberSkin();
    }

    public void BuySkin13()
    {
        SoundManager.Inst.PlayButtonAudio();
        InAppPurchaseManager.Inst.Buy13NumberSkin();
    }

    public void BuySkin14()
    {
        SoundManager.Inst.PlayButtonAudio();
        InAppPurchaseManager.Inst.Buy14NumberSkin();
    }

    public void BuySkin15()
    {
        SoundManager.Inst.PlayButtonAudio();
        InAppPurchaseManager.Inst.Buy15NumberSkin();
    }

    public void BuySkin16()
    {
        SoundManager.Inst.PlayButtonAudio();
        InAppPurchaseManager.Inst.Buy16NumberSkin();
    }

    public void BuySkin17()
    {
        SoundManager.Inst.PlayButtonAudio();
        InAppPurchaseManager.Inst.Buy17NumberSkin();
    }
    
    /// <summary>
    /// Saves val as the current skin, resets the snake's speed, tunes its follow parameters for
    /// that skin, swaps every body part's sprite and then closes panel_Store. val is stored even
    /// when it matches no case below.
    /// </summary>
    public void SetSkin(int val)
    {
        SoundManager.Inst.PlayButtonAudio();

        // The switch and sprite loop read the value back from PlayerPrefs, so they use exactly
        // what was just stored.
        PlayerPrefs.SetInt("Skin", val);

        // Speed is reset to 3 for every skin before the switch, so any speed change made elsewhere
        // is undone on each skin choice.
        SM.speed = 3f;


        // Each case sets mindistance and slerpSpeed, and most also set LerpTimeX and LerpTimeY;
        // for example skin 10 gives mindistance 0.26, slerpSpeed 2.5, LerpTimeX 0.2 and LerpTimeY
        // 0.1.
        switch (PlayerPrefs.GetInt("Skin"))
        {
            case 0:
                SM.mindistance = 0.1f;
                SM.slerpSpeed = 2.5f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.15f;
                break;
            case 1:
                SM.mindistance = 0.1f;
                SM.slerpSpeed = 2.5f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.15f;
                break;
            case 2:
                SM.mindistance = 0.1f;
                SM.slerpSpeed = 2.5f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.15f;
                break;
            // Skin 3 sets no LerpTimeX or LerpTimeY, so the snake keeps whatever values the
            // previously applied skin left there.
            case 3:
                SM.mindistance = 0.1f;
                SM.slerpSpeed = 2.5f;
                break;
            case 4:
                SM.mindistance = 0.1f;
                SM.slerpSpeed = 2.5f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.15f;
                break;

            case 5:
                SM.mindistance = 0.1f;
                SM.slerpSpeed = 2.5f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.15f;
                break;
            case 6:
                SM.mindistance = 0.18f;
                SM.slerpSpeed = 2f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.1f;
                break;
            case 7:
                SM.mindistance = 0.15f;
                SM.slerpSpeed = 2f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.12f;
                break;
            case 8:
                SM.mindistance = 0.13f;
                SM.slerpSpeed = 2f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.12f;
                break;
            case 9:
                SM.mindistance = 0.1f;
                SM.slerpSpeed = 2f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.15f;
                break;
            case 10:
                SM.mindistance = 0.26f;
                SM.slerpSpeed = 2.5f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.1f;
                break;
            case 11:
                SM.mindistance = 0.1f;
                SM.slerpSpeed = 2f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.14f;
                break;
            // Skin 12 also leaves LerpTimeX and LerpTimeY at their previous values.
            case 12:
                SM.mindistance = 0.08f;
                SM.slerpSpeed = 2.3f;
                break;
            case 13:
                SM.mindistance = 0.08f;
                SM.slerpSpeed = 1.8f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.15f;
                break;
            case 14:
                SM.mindistance = 0.13f;
                SM.slerpSpeed = 1.6f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.12f;
                break;
            case 15:
                SM.mindistance = 0.15f;
                SM.slerpSpeed = 2.5f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.12f;
                break;
            case 16:
                SM.mindistance = 0.23f;
                SM.slerpSpeed = 2.5f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.1f;
                break;
            case 17:
                SM.mindistance = 0.15f;
                SM.slerpSpeed = 1.0f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.1f;
                break;
            // An unknown index only logs: speed is already 3 and the movement fields keep their
            // old values.
            default:
                print("Incorrect Skin Select.");
                break;

        }

        // BodyParts[0] gets the face sprite and every later part gets the body sprite. Both are
        // picked from SkinManager by the saved skin index, so those arrays need an entry at that
        // index.
        for (int i = 0; i < SM.BodyParts.Count; i++)
        {
            if (i == 0)
                SM.BodyParts[i].GetComponent<SpriteRenderer>().sprite = SkinManager.Inst.snakeFace[PlayerPrefs.GetInt("Skin")];
            else
                SM.BodyParts[i].GetComponent<SpriteRenderer>().sprite = SkinManager.Inst.snakeBody[PlayerPrefs.GetInt("Skin")];
        }

        GameController.Instance.panel_Store.SetActive(false);
    }

    /// <summary>
    /// Only unlocks: for each Skin10Buy to Skin17Buy key equal to 1, it hides that slot's lock
    /// image and buy button and shows its set button. A key of 0 or a missing key leaves the slot
    /// as it is, so nothing here relocks a slot.
    /// </summary>
    public void ExistThemeCheck()
    {
        // If Skin13Buy is 1, index 3 is unlocked: lock image 3 turns off, buy button 3 hides and
        // set button 3 shows.
        if (PlayerPrefs.GetInt("Skin10Buy") == 1)
        {
            skinBuyLockImage[0].enabled = false;
            SkinBuyBtton[0].SetActive(false);
            SkinSetButton[0].SetActive(true);
        }
        if (PlayerPrefs.GetInt("Skin11Buy") == 1)
        {
            skinBuyLockImage[1].enabled = false;
            SkinBuyBtton[1].SetActive(false);
            SkinSetButton[1].SetActive(true);
        }
        if (PlayerPrefs.GetInt("Skin12Buy") == 1)
        {
            skinBuyLockImage[2].enabled = false;
            SkinBuyBtton[2].SetActive(false);
            SkinSetButton[2].SetActive(true);
        }
        if (PlayerPrefs.GetInt("Skin13Buy") == 1)
        {
            skinBuyLockImage[3].enabled = false;
            SkinBuyBtton[3].SetActive(false);
            SkinSetButton[3].SetActive(true);
        }
        if (PlayerPrefs.GetInt("Skin14Buy") == 1)
        {
            skinBuyLockImage[4].enabled = false;
            SkinBuyBtton[4].SetActive(false);
            SkinSetButton[4].SetActive(true);
        }
        if (PlayerPrefs.GetInt("Skin15Buy") == 1)
        {
            skinBuyLockImage[5].enabled = false;
            SkinBuyBtton[5].SetActive(false);
            SkinSetButton[5].SetActive(true);
        }
        if (PlayerPrefs.GetInt("Skin16Buy") == 1)
        {
            skinBuyLockImage[6].enabled = false;
            SkinBuyBtton[6].SetActive(false);
            SkinSetButton[6].SetActive(true);
        }
        if (PlayerPrefs.GetInt("Skin17Buy") == 1)
        {
            skinBuyLockImage[7].enabled = false;
            SkinBuyBtton[7].SetActive(false);
            SkinSetButton[7].SetActive(true);
        }

        // NoAds Check
        if (PlayerPrefs.GetInt("NoAds")==1)
        {
            // A stored NoAds value of 1 hides the premium purchase button; otherwise the button is
            // left as it is.
            premiumBtn.SetActive(false);
        }
    }
    /// <summary>
    /// These are the same six reads as at the end of Start. Running them from OnEnable shows counts
    /// changed elsewhere, such as the WallBreker and Magnet bonuses SpinWheelScript adds.
    /// </summary>
    private void PowerTextUpdate()
    {
        totalMagnetText.text = PlayerPrefs.GetInt("Magnet").ToString();
        totalStarPowerText.text = PlayerPrefs.GetInt("StarPower").ToString();
        totalPowerBallText.text = PlayerPrefs.GetInt("PowerBall").ToString();
        totalBumbText.text = PlayerPrefs.GetInt("Bumb").ToString();
        totalTrioText.text = PlayerPrefs.GetInt("Trio").ToString();
        totalWallBrekerText.text = PlayerPrefs.GetInt("WallBreker").ToString();
    }

    /// <summary>
    /// Coins tab: its button and text go to full alpha, the other two to 130, and only coinsPanel
    /// stays active.
    /// </summary>
    public void BuyCoinsBtn()
    {
        SoundManager.Inst.PlayButtonAudio();

        buyPowersBtn.GetComponent<Image>().color = new Color32(255, 255, 255, 130);
        buyThemesBtn.GetComponent<Image>().color = new Color32(255, 255, 255, 130);
        buyCoinsBtn.GetComponent<Image>().color = new Color32(255, 255, 255, 255);

        buyPowersText.GetComponent<Text>().color = new Color32(255, 255, 255, 130);
        buySkinsText.GetComponent<Text>().color = new Color32(255, 255, 255, 130);
        buyCoinsText.GetComponent<Text>().color = new Color32(255, 255, 255, 255);

        powersPanel.SetActive(false);
        themesPanel.SetActive(false);
        coinsPanel.SetActive(true);
    }

    /// <summary>
    /// Coin packs only forward to InAppPurchaseManager, and totalCoinTxt is not refreshed here, so
    /// a changed balance shows after the next OnEnable or power purchase.
    /// </summary>
    public void Buy1000CoinsPack()
    {
        SoundManager.Inst.PlayButtonAudio();
        InAppPurchaseManager.Inst.Buy1000CoinsPack();
    }

    public void Buy2000CoinPack()
    {
        SoundManager.Inst.PlayButtonAudio();
        InAppPurchaseManager.Inst.Buy2000CoinPack();
    }

    public void Buy5000CoinPack()
    {
        SoundManager.Inst.PlayButtonAudio();
        InAppPurchaseManager.Inst.Buy5000CoinPack();
    }

    public void Buy15000CoinPack()
    {
        SoundManager.Inst.PlayButtonAudio();
        InAppPurchaseManager.Inst.Buy15000CoinPack();
    }
    public void Buy25000CoinPack()
    {
        SoundManager.Inst.PlayButtonAudio();
        InAppPurchaseManager.Inst.Buy25000CoinPack();
    }
    /// <summary>
    /// The premium purchase is forwarded the same way; premiumBtn hides only when ExistThemeCheck
    /// finds NoAds equal to 1.
    /// </summary>
    public void PrimiumBtn()
    {
        SoundManager.Inst.PlayButtonAudio();
        InAppPurchaseManager.Inst.BuyPremiumAccount();
    }

}
