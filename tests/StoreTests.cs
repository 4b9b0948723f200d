/*
 * Exercises the store, skin picker and game-status panels through host taps, reading their state
 * from the panels' components and from PlayerPrefs. Purchases go through BillingService, which
 * answers unpaid unless a test turns AnswerPaidInTest on; such tests turn it off again in finally.
 * Skins 10 to 17 are the buyable ones, and the store's arrays are indexed by skin number minus 10.
 */
using System.Linq;
using Billing;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
    StoreScript Store => GC.panel_Store.GetComponent<StoreScript>();
    ChooseSkin Skins => GC.panel_Skin.GetComponent<ChooseSkin>();
    GameStatus Status => GC.Panel_GameStatus.GetComponent<GameStatus>();
    static readonly int[] SkinNumbers = Enumerable.Range(10, 8).ToArray();
    /// <summary>
    /// Each entry pairs a store method name with the coins its pack adds.
    /// </summary>
    static readonly (string, int)[] Packs = { ("Buy1000CoinsPack", 1000), ("Buy2000CoinPack", 2000), ("Buy5000CoinPack", 5000), ("Buy15000CoinPack", 15000), ("Buy25000CoinPack", 25000) };

    void BuyEverything()
    {
        // All eight skins, the five packs and premium are bought in a single Play call, in that
        // order.
        Play(SkinNumbers.Select(n => "tap StoreScript.BuySkin" + n).Concat(Packs.Select(p => "tap StoreScript." + p.Item1)).Append("tap StoreScript.PrimiumBtn").ToArray());
    }

    /// <summary>Closes the store, then opens it, the skin picker and the game status, as a player looks at them.</summary>
    void LookAgain()
    {
        Play("tap StoreScript.OnBack", "tap GameController.OnStore", "tap GameController.ChangeSkin", "tap GameController.OnSettings", "wait 1", "tap Setting.OnGameStatus");
    }

    /// <summary>
    /// True only when all five views agree: the store lock image is hidden, the buy button is
    /// hidden and the set button is shown, the picker's skin{n}LockFrame is disabled and the status
    /// text reads "Yes". The picker and status fields are read by reflection, by name.
    /// </summary>
    bool Unlocked(int n) =>
        !Store.skinBuyLockImage[n - 10].enabled && !Store.SkinBuyBtton[n - 10].activeSelf && Store.SkinSetButton[n - 10].activeSelf
        && !((UnityEngine.UI.Image)typeof(ChooseSkin).GetField($"skin{n}LockFrame").GetValue(Skins)).enabled
        && ((UnityEngine.UI.Text)typeof(GameStatus).GetField($"skin{n}BuyYesNoText").GetValue(Status)).text == "Yes";

    [Fact]
    public void TheThreeTabsSwitch()
    {
        Play("tap GameController.OnStore");
        Assert.Contains("panel_Store, powersPanel", Play("show"));
        foreach (var (tab, panel) in new[] { ("BuyThemesBtn", "themesPanel"), ("BuyCoinsBtn", "coinsPanel"), ("BuyPowersBtn", "powersPanel") })
        {
            string panels = Play("tap StoreScript." + tab, "show").Split('\n').First(l => l.StartsWith("panels:"));
            // Exactly one of the three panel names appears after each tap.
            Assert.Equal(1, new[] { "powersPanel", "themesPanel", "coinsPanel" }.Count(panels.Contains));
            Assert.Contains(panel, panels);
        }
    }

    [Fact]
    public void EachPowerCosts1000CoinsAndIsRefusedBelow()
    {
        Play("tap GameController.OnStore");
        foreach (string power in new[] { "Magnet", "StarPower", "PowerBall", "Bumb", "Trio", "WallBreker" })
        {
            int had = PlayerPrefs.GetInt(power);
            // With 1999 coins, one power at 1000 leaves 999, too few for the second tap, so the
            // count rises by one only.
            PlayerPrefs.SetInt("Coin", 1999);
            Play("tap StoreScript.Buy" + power, "tap StoreScript.Buy" + power);
            Assert.Equal((999, had + 1), (PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt(power)));
            Assert.Contains($"total{power}Text: {had + 1}", Play("show"));
        }
        Assert.Contains("totalCoinTxt: 999", Play("show"));
    }

    [Fact]
    public void SetSkinAppliesTheSkinAndClosesTheStore()
    {
        Play("tap GameController.OnStore", "tap StoreScript.BuyThemesBtn", "tap StoreScript.SetSkin 3");
        Assert.Equal(3, PlayerPrefs.GetInt("Skin"));
        Assert.Equal(SkinManager.Inst.snakeFace[3], GC.SM.BodyParts[0].GetComponent<SpriteRenderer>().sprite);
        Assert.All(GC.SM.BodyParts.Skip(1), p => Assert.Equal(SkinManager.Inst.snakeBody[3], p.GetComponent<SpriteRenderer>().sprite));
        Assert.False(GC.panel_Store.activeSelf);
    }

    [Fact]
    public void UnpaidPurchasesAndRestoreChangeNothing()
    {
        Play("tap GameController.OnStore");
        BuyEverything();
        LookAgain();
        // While purchases are unpaid, restoring and then selecting skin 10 must also change
        // nothing.
        Play("tap Setting.OnRestoreInApp", "tap ChooseSkin.SelectSkin 10");
        Assert.Contains("[Billing] purchase skin17: UNPAID", Printed);
        Assert.Contains("[Billing] purchase coins25000: UNPAID", Printed);
        Assert.Contains("[Billing] purchase premium: UNPAID", Printed);
        Assert.Contains("[Billing] restore: nothing owned", Printed);
        Assert.All(SkinNumbers, n => Assert.False(Unlocked(n)));
        Assert.All(SkinNumbers, n => Assert.True(Store.skinBuyLockImage[n - 10].enabled && Store.SkinBuyBtton[n - 10].activeSelf && !Store.SkinSetButton[n - 10].activeSelf));
        Assert.Equal((5000, 0, 0), (PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("Skin"), PlayerPrefs.GetInt("NoAds")));
        Assert.True(Store.premiumBtn.activeSelf);
    }

    [Fact]
    public void PaidPurchasesUnlockSkinsAddPackCoinsAndHidePremium()
    {
        // Paid answers stay on only inside try; finally turns them off even when an assertion
        // fails.
        BillingService.AnswerPaidInTest(true);
        try
        {
            Play("tap GameController.OnStore");
            foreach (var (pack, coins) in Packs)
            {
                int had = PlayerPrefs.GetInt("Coin");
                Play("tap StoreScript." + pack);
                Assert.Equal(had + coins, PlayerPrefs.GetInt("Coin"));
            }
            BuyEverything();
            LookAgain();
            Assert.All(SkinNumbers, n => Assert.True(Unlocked(n), "skin " + n));
            Assert.False(Store.premiumBtn.activeSelf);
            Play("tap ChooseSkin.SelectSkin 10");
            // Selecting skin 10 also sets mindistance to 0.26.
            Assert.Equal((10, 0.26f), (PlayerPrefs.GetInt("Skin"), GC.SM.mindistance));
            Assert.Equal(SkinManager.Inst.snakeFace[10], GC.SM.BodyParts[0].GetComponent<SpriteRenderer>().sprite);
        }
        finally { BillingService.AnswerPaidInTest(false); }
    }

    [Fact]
    public void RestoreGrantsTheOwnedSkinsAndPremiumButNotCoins()
    {
        BillingService.AnswerPaidInTest(true);
        try
        {
            Play("tap GameController.OnStore", "tap StoreScript.BuySkin12", "tap StoreScript.PrimiumBtn", "tap StoreScript.Buy1000CoinsPack");
            // Deletes the ownership keys for the skin and premium, so only restore can set them
            // again.
            foreach (string key in new[] { "Skin12Buy", "NoAds" }) PlayerPrefs.DeleteKey(key);
            Play("tap GameController.OnSettings", "wait 1", "tap Setting.OnRestoreInApp");
            // The coins are 5000 plus the single 1000 pack, which restore does not add again; skin
            // 13 was never bought, so Skin13Buy stays 0.
            Assert.Equal((1, 1, 6000, 0), (PlayerPrefs.GetInt("Skin12Buy"), PlayerPrefs.GetInt("NoAds"), PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("Skin13Buy")));
        }
        finally { BillingService.AnswerPaidInTest(false); }
    }
}
