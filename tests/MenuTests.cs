/*
 * Plays the menu, settings, shop, skin, leaderboard and badge features through the host's commands
 * and checks prefs, sprites, panels and printed lines. Several tests call Start() again mid-test
 * to rebuild the scene on the same data folder, so they show which prefs survive a restart:
 * first-start defaults, sound, music and the typed name. GM and Head are looked up on every
 * access, so after a restart they reach the newly built objects.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : GameTest
{
    static GameManager GM => Object.FindObjectOfType<GameManager>();
    /// <summary>
    /// Height of BodyParts[0], the snake's head.
    /// </summary>
    static float Head => GC.SM.BodyParts[0].position.y;
    static bool Music => SoundManager.Inst.backGroundAudio.isPlaying;
    /// <summary>
    /// These names are the power prefs' keys and also the suffixes of ShopManager's Buy{p}ToCoin
    /// methods used in the shop test.
    /// </summary>
    static readonly string[] Powers = { "Magnet", "StarPower", "PowerBall", "Bumb", "WallBreker", "Trio" };

    /// <summary>A toggle's pref, knob height and sprite: on is 0, y 20; off is 1, y 5.</summary>
    static void Toggle(string key, int off, Animation knob, Image image) =>
        Assert.Equal((off, off == 1 ? 5f : 20f, GM.soundOnOffSprite[off]), (PlayerPrefs.GetInt(key), ((RectTransform)knob.transform).anchoredPosition.y, image.sprite));

    [Fact]
    public void FirstStartSeedsTheDefaultsOnceAndLogsAppOpen()
    {
        Assert.Contains("[Firebase Analytics] event: app_open", Printed);
        // The first start seeds 5000 coins and a guest name.
        Assert.Equal((5000, "Guest 1267"), (PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetString("UserName")));
        Assert.All(Powers, p => Assert.Equal(5, PlayerPrefs.GetInt(p)));
        Assert.All(new[] { "Sound", "Music", "Vibration" }, k => Assert.Equal(0, PlayerPrefs.GetInt(k)));
        Assert.True(Music);
        PlayerPrefs.SetInt("Coin", 42);
        ClearPrinted();
        // A restart keeps the changed coins instead of reseeding them, and logs app_open again.
        Start();
        Assert.Contains("event: app_open", Printed);
        Assert.Contains("coins: 42", Play("show"));
    }

    [Fact]
    public void SoundOffSilencesButtonsUntilTurnedOnAgainAcrossStarts()
    {
        // The 0.6 s wait lets the knob's animation run before Toggle reads its height.
        Play("tap GameManager.OnSound", "wait 0.6");
        Toggle("Sound", 1, GM.soundOffAnimation, GM.soundImage);
        Assert.Same(GM.soundOnOffLineSprite[1], GM.soundImageLine.sprite);
        Start();
        // After a restart the off state is carried by the sound-on animation's knob.
        Toggle("Sound", 1, GM.soundOnAnimation, GM.soundImage);
        ClearPrinted();
        // Opening the skins while sound is off prints no button sound; the back button, tapped
        // after sound is on again, does print one.
        Play("tap GameController.ChangeSkin", "tap GameManager.OnSound", "wait 0.6");
        Assert.DoesNotContain("buttonAudio", Printed);
        Toggle("Sound", 0, GM.soundOnAnimation, GM.soundImage);
        Play("tap GameController.SkinChange_BackBtn");
        Assert.Contains("sound: buttonAudio", Printed);
    }

    [Fact]
    public void MusicStopsAndStartsAndStaysOffOnTheNextStart()
    {
        Play("tap GameManager.OnMusic");
        Assert.Contains("backGroundAudio (stopped)", Printed);
        Assert.False(Music);
        Start();
        Assert.False(Music);
        Toggle("Music", 1, GM.MusicOffAnimation, GM.musicImage);
        Play("tap GameManager.OnMusic", "wait 0.6");
        Assert.True(Music);
        Toggle("Music", 0, GM.MusicOnAnimation, GM.musicImage);
    }

    [Fact]
    public void VibrationOffKeepsPowersFromVibrating()
    {
        // Vibration is switched off before the run, so using the magnet must print no vibrate
        // line, while 2x speed after re-enabling must print one.
        Play("tap GameManager.OnVibration", "wait 0.6", "tap GameController.SetGame", "wait 1", "tap GameController.OnMagnet");
        Toggle("Vibration", 1, GM.vibrationOffAnimation, GM.vibrationImage);
        Assert.DoesNotContain("vibrate", Printed);
        Play("tap GameManager.OnVibration", "wait 0.6", "tap GameController.On2xSpeed");
        Toggle("Vibration", 0, GM.vibrationOnAnimation, GM.vibrationImage);
        Assert.Contains("vibrate", Printed);
    }

    [Fact]
    public void VersusShowsTheNameFieldAndSavesTheTypedNameOnPlaySoloDoesNot()
    {
        Play("tap GameController.SelectGameType");
        Assert.Equal((GameController.GamePlayType.Versus, GC.versusAndSoloSprite[1]), (GameController.gamePlayType, GC.versusAndSoloImg.sprite));
        Assert.Contains("MENU/userNameInputField: [Guest 1267]", Play("show"));
        // The type command fills the visible name field, and SetGame saves it; the label shows the
        // name with the snake's ball count.
        Play("type Ana", "tap GameController.SetGame", "wait 1");
        Assert.Equal("Ana", PlayerPrefs.GetString("UserName"));
        Assert.Contains("label Ana " + GC.SM.BodyParts.Count, Play("show"));

        Start();
        Play("tap GameController.SelectGameType");
        Assert.Contains("MENU/userNameInputField: [Ana]", Play("show"));
        // Bob is typed, but switching back to Solo before SetGame means it is never saved.
        Play("type Bob", "tap GameController.SelectGameType");
        Assert.Equal((GameController.GamePlayType.Solo, GC.versusAndSoloSprite[0]), (GameController.gamePlayType, GC.versusAndSoloImg.sprite));
        Assert.DoesNotContain("userNameInputField", Play("show"));
        // With the field hidden there is nothing to type into, and the command throws.
        Assert.Throws<ArgumentException>(() => Play("type Cy"));
        Play("tap GameController.SetGame", "wait 1");
        Assert.Equal("Ana", PlayerPrefs.GetString("UserName"));
    }

    [Fact]
    public void PauseStopsTheSnakeResumeGoesOnHomeClearsTheRun()
    {
        Play("tap GameController.SetGame", "wait 1", "tap GameController.OnPause");
        float y = Head;
        // A full second passes while paused and the head must not move.
        Assert.Contains("panels: GAME, panel_Pause", Play("wait 1", "show"));
        Assert.Equal(y, Head);
        Play("tap GameController.OnResume", "wait 0.5");
        Assert.True(!GC.panel_Pause.activeSelf && Head > y + 1);
        string screen = Play("tap GameController.OnPause", "tap GameController.OnHome", "wait 0.5", "show");
        Assert.Equal(GameController.GameState.MENU, GameController.gameState);
        // The newline after MENU means MENU is the only panel listed.
        Assert.Contains("panels: MENU" + Environment.NewLine, screen);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Box"));
    }

    [Fact]
    public void EscapeOpensTheQuitDialogNoResumesYesQuits()
    {
        Play("tap GameController.SetGame", "wait 1", "key escape");
        float y = Head;
        // The escape dialog also freezes the snake, just as pause does.
        Assert.Contains("panel_Quit", Play("wait 0.5", "show"));
        Assert.Equal(y, Head);
        Play("tap GameController.ApplicationQuit_NoBtn", "wait 0.5");
        Assert.True(!GC.panel_Quit.activeSelf && Head > y + 1);
        Play("key escape", "tap GameController.ApplicationQuit_YesBtn");
        Assert.True(Engine.QuitRequested);
        Assert.Contains("application quit", Printed);
    }

    [Fact]
    public void ShopSellsEachPowerForTenCoinsAndRefusesBelowTen()
    {
        Play("tap GameController.OnStore");
        // Six buys at 10 coins each: 5000 - 60 = 4940, and each power goes from 5 to 6.
        foreach (string p in Powers) Play($"tap ShopManager.Buy{p}ToCoin");
        Assert.All(Powers, p => Assert.Equal(6, PlayerPrefs.GetInt(p)));
        Assert.Contains("totalCoinTxt: 4940", Play("show"));
        PlayerPrefs.SetInt("Coin", 10);
        // With 10 coins the first magnet buy succeeds, leaving 0; the second magnet and the bomb
        // buy are refused, so those counts stay 7 and 6.
        Play("tap ShopManager.BuyMagnetToCoin", "tap ShopManager.BuyMagnetToCoin", "tap ShopManager.BuyBumbToCoin");
        Assert.Equal((0, 7, 6), (PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("Magnet"), PlayerPrefs.GetInt("Bumb")));
        Play("tap GameController.OnStore_BackBtn");
        // The in-game magnet count is refreshed on leaving the shop.
        Assert.Equal("7", GC.MagnetText.text);
    }

    [Fact]
    public void SkinsZeroToNineApplyTenToSeventeenOnlyWhenBought()
    {
        var skin = GC.panel_Skin.GetComponent<ChooseSkin>();
        Sprite Part(int i) => GC.SM.BodyParts[i].GetComponent<SpriteRenderer>().sprite;
        Play("wait 0.5", "tap GameController.ChangeSkin", "tap ChooseSkin.SelectSkin 7");
        // A skin sets the snake's spacing and lerp time as well as its sprites; skin 7 gives 0.15
        // and 0.12.
        Assert.Equal((7, 0.15f, 0.12f), (PlayerPrefs.GetInt("Skin"), GC.SM.mindistance, GC.SM.LerpTimeY));
        Assert.Equal((SkinManager.Inst.snakeFace[7], SkinManager.Inst.snakeBody[7]), (Part(0), Part(3)));
        // Only the chosen skin's frame is lit among the 18.
        Assert.Equal(new[] { 7 }, Enumerable.Range(0, 18).Where(i => skin.selectedSnakeFrame[i].enabled));
        // Skin 12 is not bought yet: the pref keeps 7 and the lock frame shows.
        Play("tap ChooseSkin.SelectSkin 12");
        Assert.Equal(7, PlayerPrefs.GetInt("Skin"));
        Assert.True(skin.skin12LockFrame.enabled);

        PlayerPrefs.SetInt("Skin12Buy", 1);
        // Once Skin12Buy is set, reopening the list and choosing 12 applies it with spacing 0.08,
        // while skin 13 stays locked.
        Play("tap GameController.SkinChange_BackBtn", "tap GameController.ChangeSkin", "tap ChooseSkin.SelectSkin 12");
        Assert.True(!skin.skin12LockFrame.enabled && skin.skin13LockFrame.enabled);
        Assert.Equal((12, 0.08f), (PlayerPrefs.GetInt("Skin"), GC.SM.mindistance));
        Assert.Same(SkinManager.Inst.snakeFace[12], Part(0));
    }

    [Fact]
    public void SettingsOpenAfterTheButtonAnimationWithPanelsTextsAndLinks()
    {
        PlayerPrefs.SetInt("Coin", 4321);
        PlayerPrefs.SetInt("Skin15Buy", 1);
        // At 0.4 s the settings panel is still closed; it opens after the button animation, by 0.5
        // s.
        Play("tap GameController.OnSettings", "wait 0.4");
        Assert.False(GC.panel_Settings.activeSelf);
        string status = Play("wait 0.1", "tap Setting.OnGameStatus", "show");
        Assert.Contains("Panel_GameStatus/totalCoinTxt: 4321", status);
        // The status page shows Yes for the bought skin 15 and no line for skin 14.
        Assert.Contains("skin15BuyYesNoText: Yes", status);
        Assert.DoesNotContain("skin14BuyYesNoText", status);
        Assert.Contains("Panel_Tutorial/totalCoinText: 4321", Play("tap Setting.OnGameStatus_BackBtn", "tap Setting.OnTutorial", "show"));
        Assert.Contains("Panel_aboutUs/totalCoinTxt: 4321", Play("tap Setting.OnTutorial_BackBtn", "tap Setting.OnAboutUs", "show"));
        // Each link button prints the address it opens, which the following asserts match.
        Play("tap AboutUs.SylanexGames", "tap Setting.OnAboutUs_BackBtn", "tap Setting.OnPrivacyPolicy", "tap Setting.OnRateAndReview");
        Assert.False(GC.Panel_aboutUs.activeSelf);
        Assert.Contains("open url: https://play.google.com/store/apps/developer?id=YOUR_DEVELOPER_ID", Printed);
        Assert.Contains("open url: http://privacy.example/privacy/", Printed);
        Assert.Contains("open url: https://play.google.com/store/apps/details?id=YOUR_APP_ID&hl=en", Printed);
    }

    [Fact]
    public void ShareWritesTheScreenshotAndPrintsTheShare()
    {
        Play("tap GameController.OnSettings", "wait 0.6", "tap Setting.OnShare");
        // The screenshot lands in the cache folder under the test's data folder, and it decodes at
        // the screen's size.
        string file = Path.Combine(DataDir, "cache", "shared img.png");
        var png = new Texture2D(2, 2);
        Assert.True(png.LoadImage(File.ReadAllBytes(file)));
        Assert.Equal((Screen.width, Screen.height), (png.width, png.height));
        Assert.Contains($"[Share] files: {file} | subject: Subject goes here | text: Hello world!", Printed);
    }

    [Fact]
    public void LeaderboardSignsInAtStartShowsAndSignsOut()
    {
        // Line endings are normalised because the expected text joins log lines with \n.
        Assert.Contains("[Play Games] signed in as Local Player\nlog: Login Sucess", Printed.Replace("\r", ""));
        Play("tap GPGSManager.OnLogOut");
        Assert.False(Social.localUser.authenticated);
        Play("tap ManuPanelScript.OnShowLeaderBoard");
        Assert.True(Social.localUser.authenticated);
        // Showing the leaderboard while signed out signs in again first; the button sound is
        // printed between the two.
        Assert.Contains("[Play Games] signed out\n" + "sound: buttonAudio\nlog: [Play Games] signed in as Local Player\nlog: [Play Games] Leaderboards:", Printed.Replace("\r", ""));
    }

    [Fact]
    public void NoticeBadgesHideForThirtyMinutesAfterAVisit()
    {
        // Waits a second so the badges refresh, then returns the badges line, or null when none
        // are shown.
        string Badges() => Play("wait 1", "show").Split(Environment.NewLine).FirstOrDefault(l => l.StartsWith("badges: "));
        Assert.Equal("badges: shop, trophy, skin", Badges());
        Play("tap GameController.OnStore", "tap GameController.OnStore_BackBtn", "tap GameController.OnChallenges",
             "tap GameController.OnChallenges_BackBtn", "tap GameController.ChangeSkin", "tap GameController.SkinChange_BackBtn");
        Assert.Null(Badges());
        Assert.False(ManuPanelScript.Inst.isShopInformAvailable);
        // Visit times are stored as DateTime.ToBinary strings; 29 minutes ago still hides a badge,
        // 31 minutes ago brings it back.
        PlayerPrefs.SetString("SHOP_TIME", DateTime.Now.AddMinutes(-29).ToBinary().ToString());
        PlayerPrefs.SetString("SKIN_TIME", DateTime.Now.AddMinutes(-31).ToBinary().ToString());
        Assert.Equal("badges: skin", Badges());
        PlayerPrefs.SetString("SHOP_TIME", DateTime.Now.AddMinutes(-31).ToBinary().ToString());
        Assert.Equal("badges: shop, skin", Badges());
        Assert.True(ManuPanelScript.Inst.isShopInformAvailable);
    }

    [Fact]
    public void SmallBehavioursRunWhereTheyArePlaced()
    {
        Play("tap GameController.SetGame", "wait 2");
        var player = Object.FindObjectOfType<PlayerController>().transform;
        Assert.Equal(3f, player.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(player.position.y, Camera.main.transform.position.y, 1f);
        // Adding 20 times Time.time must bring the shadow's angle back to about 0 mod 360, so it
        // turns 20 degrees a second, clockwise from 0.
        float turn = (Object.FindObjectOfType<ShadowRotate>().transform.eulerAngles.z + 20 * Time.time) % 360;
        Assert.True(turn < 0.5f || turn > 359.5f);

        // Food that a box comes near turns translucent; a power-up placed on a box removes itself.
        var box = GameObject.FindGameObjectsWithTag("Box")[0].transform.position;
        GameObject Put(GameObject prefab, float dx) => Object.Instantiate(prefab, box + new Vector3(dx, 0), Quaternion.identity);
        GameObject food = Object.FindObjectOfType<FoodManager>().foodPrefab, power = Object.FindObjectOfType<PowerManager>().allPowerPrefab[0];
        // Food placed 40 and 45 units from the box and power-ups placed on it and 50 away; the
        // near food is then moved to 1 unit.
        GameObject near = Put(food, 40), far = Put(food, 45), blocked = Put(power, 0), free = Put(power, 50);
        Play("wait 0.1");
        near.transform.position = box + new Vector3(1f, 0);
        Play("wait 0.1");
        Assert.Equal((100 / 255f, 1f), (near.GetComponent<SpriteRenderer>().color.a, far.GetComponent<SpriteRenderer>().color.a));
        // The destroyed power-up compares false through Unity's object test, while the one placed
        // away from the box survives.
        Assert.True(!blocked && free);

        // A power used from its button flies to the head and is gone there.
        Play("tap GameController.OnMagnet", "wait 0.5");
        var spark = Object.FindObjectOfType<PowerAchieve>();
        // 0.5 s after the tap, the spark is still more than a unit above the head, on its way down
        // to it.
        Assert.True(spark.transform.position.y > Head + 1);
        Play("wait 2.5");
        Assert.True(!spark);
        // Leaves the run for the menu before Dispose checks that the engine logged no errors.
        Play("tap GameController.OnPause", "tap GameController.OnHome", "wait 1");
    }
}
