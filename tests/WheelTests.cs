/*
 * Checks the fortune wheel: the spin, the prize granted for the sector where it stops, the 2x
 * video reward and the four-hour wait between spins. Prizes are read back from PlayerPrefs, where
 * a Reward prize counts as coins. The wait is driven by moving the stored TICK_TIME back in time.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WheelTests : GameTest
{
    FortuneWheelManager Wheel => GC.panel_FortuneWheel.GetComponent<FortuneWheelManager>();
    /// <summary>
    /// Maps an item name to its PlayerPrefs key; only Reward differs, being stored as Coin.
    /// </summary>
    static int Count(string item) => PlayerPrefs.GetInt(item == "Reward" ? "Coin" : item);

    /// <summary>
    /// Stores now minus ago as a DateTime.ToBinary value in string form, which is the form the spin
    /// test parses back.
    /// </summary>
    static void SetTickTime(TimeSpan ago) => PlayerPrefs.SetString("TICK_TIME", DateTime.Now.Subtract(ago).ToBinary().ToString());

    [Fact]
    public void ASpinTurnsTheWheelAndGrantsThePrizeOfTheSectorItStopsOn()
    {
        Play("wait 1.1");
        Assert.True(GC.giftAvailable.activeSelf);
        Play("tap GameController.TryYourLuck_Btn", "tap FortuneWheelManager.SpinWheel", "wait 2");
        Assert.True(GC.panel_FortuneWheel.activeSelf);
        // The angle is read two seconds into the spin, while the 2x button is still disabled.
        float midAngle = Wheel.wheel.rotation.eulerAngles.z;
        var before = new[] { "Reward", "Magnet", "WallBreker" }.ToDictionary(i => i, Count);
        Assert.False(Wheel.win2xRewardBtn.interactable);
        Play("wait 2.5");
        var spin = SpinWheelScript.Inst;
        Assert.NotEqual(midAngle, Wheel.wheel.rotation.eulerAngles.z);
        Assert.Equal(before[spin.winItemName] + spin.winPrice, Count(spin.winItemName));
        Assert.All(before.Keys.Where(i => i != spin.winItemName), i => Assert.Equal(before[i], Count(i)));
        // The pointer stands over a sector holding the prize granted.
        int sector = (int)Math.Round(Wheel.wheel.rotation.eulerAngles.z / 45f) % 8;
        Assert.Equal((spin.winItemName, spin.winPrice), (Wheel.sectorItems[sector], Wheel.sectorPrizes[sector]));
        Assert.Contains("totalCoinTxt: " + PlayerPrefs.GetInt("Coin"), Play("show"));
        Assert.True(Wheel.win2xRewardBtn.interactable);
        long stored = long.Parse(PlayerPrefs.GetString("TICK_TIME"));
        // TICK_TIME is written when the spin ends, so it lies within the last five seconds.
        Assert.InRange((DateTime.Now - DateTime.FromBinary(stored)).TotalSeconds, 0, 5);
    }

    [Fact]
    public void TwoXAddsTheDoubledCoinsOnceThroughTheVideo()
    {
        // A one-sector wheel makes the prize certain: 250 coins.
        Wheel.sectorItems = new[] { "Reward" };
        Wheel.sectorPrizes = new[] { 250 };
        Play("wait 1.1", "tap GameController.TryYourLuck_Btn", "tap FortuneWheelManager.SpinWheel", "wait 5");
        Assert.Equal(5250, PlayerPrefs.GetInt("Coin"));
        // Tapping 2x twice must add only once: 5250 + 500 = 5750, the doubled prize, after the
        // rewarded video has finished.
        Play("tap SpinWheelScript.TwoXWinPrice", "wait 0.5", "tap SpinWheelScript.TwoXWinPrice", "wait 0.5");
        Assert.Contains("[Ads] rewardedVideo finished", Printed);
        Assert.Equal(5750, PlayerPrefs.GetInt("Coin"));
        Assert.Contains("totalCoinTxt: 5750", Play("show"));
        Assert.False(Wheel.win2xRewardBtn.interactable);
    }

    [Fact]
    public void AfterASpinTheTimerCountsDownAndTheWheelReopensAfterFourHours()
    {
        Play("wait 1.1", "tap GameController.TryYourLuck_Btn", "tap FortuneWheelManager.SpinWheel", "wait 5", "tap GameController.TryYourLuck_CloseBtn", "wait 1");
        Assert.False(GC.giftAvailable.activeSelf);
        // The timer shows four hours minus the few seconds since the spin, as hh:mm:ss.
        Assert.Matches("^03:59:5[0-9]$", GC.nextBonusTimerText.text);
        Play("tap GameController.TryYourLuck_Btn");
        Assert.False(GC.panel_FortuneWheel.activeSelf);

        SetTickTime(new TimeSpan(1, 30, 0));
        Play("wait 1");
        Assert.Matches("^02:29:5[0-9]$", GC.nextBonusTimerText.text);

        // Moving the spin time just over four hours back makes the gift available again and clears
        // the timer text.
        SetTickTime(new TimeSpan(4, 0, 1));
        Play("wait 1");
        Assert.True(GC.giftAvailable.activeSelf);
        Assert.Equal("", GC.nextBonusTimerText.text);
        Play("tap GameController.TryYourLuck_Btn");
        Assert.True(GC.panel_FortuneWheel.activeSelf);
    }

    [Fact]
    public void AWheelClosedMidSpinGrantsNothingAndSpinsAgainWhenReopened()
    {
        Play("wait 1.1", "tap GameController.TryYourLuck_Btn", "tap FortuneWheelManager.SpinWheel", "wait 1", "tap GameController.TryYourLuck_CloseBtn", "wait 5");
        // Closing the wheel mid-spin stores no TICK_TIME and grants nothing, so another spin is
        // allowed at once.
        Assert.Equal("", PlayerPrefs.GetString("TICK_TIME"));
        Assert.Equal((5000, 5, 5), (PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("Magnet"), PlayerPrefs.GetInt("WallBreker")));
        Play("tap GameController.TryYourLuck_Btn", "tap FortuneWheelManager.SpinWheel", "wait 5");
        Assert.NotEqual("", PlayerPrefs.GetString("TICK_TIME"));
        Assert.True(Wheel.win2xRewardBtn.interactable);
    }
}
