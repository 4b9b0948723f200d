using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded videos (one more life, doubled wheel prize) and an interstitial every few game overs.
/// The premium account ("NoAds" == 1) gets no interstitials.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager Instance;

    // Counted up by GameController at each end of a run or challenge; OneMoreLifeBtn resets it.
    public static int gameoverCounter;

    [Header("Interstitial")]
    public int gameoversPerInterstitial = 3;

    private const string rewardedVideoPlacement = "rewardedVideo";
    private const string interstitialPlacement = "interstitial";

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (gameoverCounter >= gameoversPerInterstitial)
        {
            gameoverCounter = 0;
            if (PlayerPrefs.GetInt("NoAds") != 1)
            {
                Advertisement.Show(interstitialPlacement, null);
            }
        }
    }

    #region Rewarded Video
    public void OneMoreLifeVideoAds()
    {
        Advertisement.Show(rewardedVideoPlacement, () => GameController.Instance.OneMorePlay());
    }

    public void ShowUnityRewardedVideoAds()
    {
        Advertisement.Show(rewardedVideoPlacement, () => SpinWheelScript.Inst.RewardedVideoAdsFinished());
    }
    #endregion
}
