using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The try-your-luck wheel on panel_FortuneWheel: one spin per opening turns the wheel to a
/// random prize sector, grants the prize, offers the 2x button (SpinWheelScript) and stores
/// TICK_TIME, from which GameController.GetPerfectClock counts four hours to the next bonus.
/// </summary>
public class FortuneWheelManager : MonoBehaviour
{
    public static FortuneWheelManager Inst;

    [Header("Wheel")]
    public Transform wheel;
    public float spinTime = 4f;
    public int fullTurns = 5;

    [Header("Prize Sectors")]
    //One entry per sector: the item ("Reward" for coins, "Magnet", "WallBreker") and its amount.
    //Sector i is under the pointer when the wheel has turned i * (360 / sectors) degrees.
    public string[] sectorItems;
    public int[] sectorPrizes;

    [Header("Buttons")]
    public Button win2xRewardBtn;

    float wheelAngle;
    bool canSpin;
    bool isSpinning;

    void Awake()
    {
        Inst = this;
    }

    void OnEnable()
    {
        // Each opening of the panel offers one spin; the 2x button waits for its prize. A spin cut
        // short by closing the panel (its coroutine stopped) granted nothing and no longer runs.
        canSpin = true;
        isSpinning = false;
        win2xRewardBtn.interactable = false;
    }

    public void SpinWheel()
    {
        if (!canSpin || isSpinning)
        {
            return;
        }
        SoundManager.Inst.PlayButtonAudio();
        canSpin = false;
        StartCoroutine(SpinCoroutine(UnityEngine.Random.Range(0, sectorItems.Length)));
    }

    //Turns the wheel a few full turns onto the sector, slowing down to a stop
    IEnumerator SpinCoroutine(int sector)
    {
        isSpinning = true;
        float startAngle = wheelAngle % 360f;
        float endAngle = fullTurns * 360f + sector * (360f / sectorItems.Length);
        float time = 0;
        while (time < spinTime)
        {
            time += Time.deltaTime;
            float t = 1f - Mathf.Clamp01(time / spinTime);
            wheelAngle = Mathf.Lerp(startAngle, endAngle, 1f - t * t * t);
            wheel.rotation = Quaternion.Euler(0f, 0f, wheelAngle);
            yield return null;
        }
        isSpinning = false;
        WinPrice(sector);
    }

    void WinPrice(int sector)
    {
        string item = sectorItems[sector];
        int amount = sectorPrizes[sector];

        if (item == "Reward")
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + amount);
            SoundManager.Inst.PlayCoinAudio();
        }
        else
        {
            //"Magnet" or "WallBreker"
            PlayerPrefs.SetInt(item, PlayerPrefs.GetInt(item) + amount);
        }
        SpinWheelScript.Inst.totalCoinTxt.text = PlayerPrefs.GetInt("Coin").ToString();

        //SpinWheelScript doubles this prize after a rewarded video
        SpinWheelScript.Inst.winPrice = amount;
        SpinWheelScript.Inst.winItemName = item;
        win2xRewardBtn.interactable = true;

        //The next bonus is four hours from now
        PlayerPrefs.SetString("TICK_TIME", DateTime.Now.ToBinary().ToString());
    }
}
