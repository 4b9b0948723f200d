using UnityEngine;
using Billing;

/// <summary>
/// Buys skins 10 to 17, coin packs and the premium account through the billing service. Only a
/// paid answer grants: "Skin{N}Buy" = 1, the pack's coins added to "Coin", "NoAds" = 1. The store
/// and skin panels show a grant the next time they are enabled.
/// </summary>
public class InAppPurchaseManager : MonoBehaviour
{
    public static InAppPurchaseManager Inst;

    void Awake()
    {
        Inst = this;
    }

    #region Skins
    public void Buy10NumberSkin() { Buy("skin10"); }
    public void Buy11NumberSkin() { Buy("skin11"); }
    public void Buy12NumberSkin() { Buy("skin12"); }
    public void Buy13NumberSkin() { Buy("skin13"); }
    public void Buy14NumberSkin() { Buy("skin14"); }
    public void Buy15NumberSkin() { Buy("skin15"); }
    public void Buy16NumberSkin() { Buy("skin16"); }
    public void Buy17NumberSkin() { Buy("skin17"); }
    #endregion

    #region Coin Packs
    public void Buy1000CoinsPack() { Buy("coins1000"); }
    public void Buy2000CoinPack() { Buy("coins2000"); }
    public void Buy5000CoinPack() { Buy("coins5000"); }
    public void Buy15000CoinPack() { Buy("coins15000"); }
    public void Buy25000CoinPack() { Buy("coins25000"); }
    #endregion

    #region Premium Account
    public void BuyPremiumAccount() { Buy("premium"); }
    #endregion

    #region Restore
    /// <summary>
    /// Grants again the skins and the premium account that the service says are owned. Coin packs
    /// are used up when bought, so they are not restored.
    /// </summary>
    public void OnRestoreInAppClick()
    {
        BillingService.restore(owned =>
        {
            foreach (string productId in owned)
            {
                if (!productId.StartsWith("coins"))
                    Grant(productId);
            }
        });
    }
    #endregion

    void Buy(string productId)
    {
        BillingService.purchase(productId, (id, state) =>
        {
            if (state == PurchaseState.PAID)
                Grant(id);
        });
    }

    void Grant(string productId)
    {
        if (productId.StartsWith("skin"))
            PlayerPrefs.SetInt("Skin" + productId.Substring(4) + "Buy", 1);
        else if (productId.StartsWith("coins"))
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + int.Parse(productId.Substring(5)));
        else if (productId == "premium")
            PlayerPrefs.SetInt("NoAds", 1);
        Debug.Log("Granted " + productId);
    }
}
