// The game's scene, built from the real classes as the engine would load it: the managers, the
// canvas with its panels, the prefabs, the Inspector values and blank placeholder art. The host
// and the tests both start from Scene.Build().
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's objects, components and their wiring so that the scripts find what they
/// expect. Build starts with Engine.Reset and BeginLoading and creates the prefabs, managers and
/// canvas panels. It sets chosen Inspector values directly, then runs Wire over every script to
/// fill each public field that is still empty through Make. After that it re-parents, hides and
/// extends some of the objects Wire created, so the panels nest the way the scripts and
/// Commands.Show expect. Make chooses by field type: arrays sized by ArraySizes or SkinCount, blank
/// sprites and textures, the scene's existing script for MonoBehaviour types, and new child objects
/// for other components. EndLoading closes the build.
/// </summary>
public static class Scene
{
    /// <summary>Address of the more-games server (MoreGames.url); the host sets it from MORE_GAMES_URL.</summary>
    public static string MoreGamesUrl = "http://127.0.0.1:4005/";

    /// <summary>
    /// Array lengths for fields that Make fills, keyed by field name; any array field not listed
    /// here gets SkinCount elements.
    /// </summary>
    static readonly Dictionary<string, int> ArraySizes = new Dictionary<string, int>
    {
        ["soundOnOffSprite"] = 2, ["soundOnOffLineSprite"] = 2, ["versusAndSoloSprite"] = 2,
        ["SkinBuyBtton"] = 8, ["SkinSetButton"] = 8, ["skinBuyLockImage"] = 8,
        ["totalChallenges"] = 30, ["ChallengesStar"] = 30, ["Star"] = 3,
    };
    /// <summary>
    /// Eighteen skins: the face and body sprite arrays and any unlisted array field get this many
    /// entries.
    /// </summary>
    const int SkinCount = 18;

    /// <summary>
    /// Every Animation that Make creates gets these clips by name, plus one clip named after its
    /// field, so GetClip lookups such as "OffAnimation" find a clip.
    /// </summary>
    static readonly string[] ClipNames =
    {
        "OnAnimation", "OffAnimation", "InformAnimation", "ChallengePopupOpen_Animation", "ChallengePopupClose_Animation",
    };

    /// <summary>
    /// The order matters: fields set explicitly before the Wire pass are non-null, so Wire leaves
    /// them alone, and the re-parenting after Wire needs the objects that Wire created.
    /// </summary>
    public static void Build()
    {
        Engine.Reset();
        Engine.BeginLoading();

        // Prefabs: objects outside the scene, cloned by the scripts.
        GameObject snakePart = Engine.Prefab(() => Part("SnakePart", "Snake", typeof(HitBoxBehavior), typeof(SnakeBody)));
        // SnakeBody, the parts' earlier follower, stays switched off: SnakeMovement.Move makes the
        // body follow, and an index taken at Start goes out of range once the snake shrinks.
        snakePart.GetComponent<SnakeBody>().enabled = false;
        // Rival body parts use the same Part builder with the AISnake tag, which Commands.Show
        // lists as an ahead entry and filters out of that line.
        GameObject rivalPart = Engine.Prefab(() => Part("RivalPart", "AISnake", typeof(HitBoxBehaviorAI)));
        GameObject rivalText = Engine.Prefab(() => new GameObject("RivalName", typeof(TextMesh)));
        GameObject rivalParticle = Engine.Prefab(() => new GameObject("RivalParticle", typeof(ParticleSystem)) { tag = "EnemyParticle" });
        // The rival prefab is wired to its part, name and particle prefabs here, before the Wire
        // pass, so Make does not replace them.
        GameObject rival = Engine.Prefab(() => new GameObject("RivalSnake", typeof(SnakeMovementAI)) { tag = "Enemy" });
        var ai = rival.GetComponent<SnakeMovementAI>();
        ai.FacePrefab = rivalPart;
        ai.PartsAmountTextMesh = rivalText.GetComponent<TextMesh>();
        ai.SnakeParticle = rivalParticle.GetComponent<ParticleSystem>();
        ai.speed = 3f;
        ai.rotationSpeed = 50f;
        // The body follow of skins 3 and 12, which keep these Inspector values.
        ai.LerpTimeX = 0.2f;
        ai.LerpTimeY = 0.15f;
        ai.timeBetweenNewPos = 2f;
        // The rival gets one face and one body sprite per skin, named rivalFace0 to rivalFace17.
        ai.AIsnakeFace = Sprites("rivalFace", SkinCount);
        ai.AIsnakeBody = Sprites("rivalBody", SkinCount);
        GameObject box = Engine.Prefab(() => Block("Box", "Box"));
        GameObject simpleBox = Engine.Prefab(() => Block("SimpleBox", "SimpleBox"));
        GameObject bar = Engine.Prefab(() => new GameObject("Bar", typeof(SpriteRenderer), typeof(BoxCollider2D)) { tag = "Bar" });
        // A thin 0.1 by 2 collider: bars are narrow upright walls between blocks.
        bar.GetComponent<BoxCollider2D>().size = new Vector2(0.1f, 2f);
        GameObject food = Engine.Prefab(() => Pickup("Food", "Food", typeof(FoodBehavior), typeof(CheckDis)));
        // The Amount TextMesh is what Commands.Label prints in brackets after a Food entry.
        new GameObject("Amount", typeof(TextMesh)).transform.SetParent(food.transform);
        // Each power prefab gets the tag that Commands.Show looks for in its ahead list: Magnet,
        // PowerBall, Bumb, WallBreker.
        GameObject[] powers = new[] { ("MagnetPower", "Magnet"), ("SpeedPower", "PowerBall"), ("BombPower", "Bumb"), ("WallBreakerPower", "WallBreker") }
            .Select(p => Engine.Prefab(() => Pickup(p.Item1, p.Item2, typeof(PowerBehavior)))).ToArray();
        // A power used from its button flies to the head, whose hit box removes it on touch (a trigger).
        Func<string, GameObject> achieve = n => Engine.Prefab(() =>
        {
            var g = new GameObject(n, typeof(SpriteRenderer), typeof(TrailRenderer), typeof(CircleCollider2D), typeof(PowerAchieve));
            g.GetComponent<CircleCollider2D>().isTrigger = true;
            return g;
        });
        // A more-games tile; its icon image and name text are added further down, once the panel
        // exists.
        GameObject tile = Engine.Prefab(() => new GameObject("GameTile", typeof(RectTransform), typeof(Image), typeof(Button), typeof(GameInfoPrefabScript)));

        // Camera, the snake and the spawners.
        // First-run defaults (GameManager) are seeded before the other scripts start, and the
        // game controller updates before the snake.
        new GameObject("SoundManager", typeof(SoundManager));
        var gm = new GameObject("GameManager", typeof(GameManager)).GetComponent<GameManager>();
        // Each toggle has one knob, whose animation has the on and off clips.
        gm.soundOnAnimation = gm.soundOffAnimation = (Animation)Make(typeof(Animation), "soundKnob", gm.transform);
        gm.MusicOnAnimation = gm.MusicOffAnimation = (Animation)Make(typeof(Animation), "musicKnob", gm.transform);
        gm.vibrationOnAnimation = gm.vibrationOffAnimation = (Animation)Make(typeof(Animation), "vibrationKnob", gm.transform);
        // AutoDestroy finds the controller by this tag, and SnakeMovement by SnakeManager below.
        var gc = new GameObject("GameController", typeof(GameController)) { tag = "GameController" }.GetComponent<GameController>();
        var player = new GameObject("Player", typeof(Rigidbody2D), typeof(PlayerController));
        var cam = new GameObject("Main Camera", typeof(Camera), typeof(CameraController)) { tag = "MainCamera" };
        // The camera sits 10 units in front of the play plane, looking at it, and CameraController
        // follows the Player object.
        cam.transform.position = new Vector3(0, 2.5f, -10);
        cam.GetComponent<CameraController>().target = player.transform;
        var sm = new GameObject("SnakeManager", typeof(SnakeMovement)) { tag = "SnakeManager" }.GetComponent<SnakeMovement>();
        sm.initialAmount = 4;
        sm.FacePrefab = snakePart;
        sm.rotationSpeed = 50f;
        sm.LerpTimeX = 0.2f;
        sm.LerpTimeY = 0.15f;
        // The head label is its own object; Commands.Show prints its text, with line breaks turned
        // into spaces.
        sm.PartsAmountTextMesh = new GameObject("PartsAmount", typeof(TextMesh)).GetComponent<TextMesh>();
        sm.SnakeEnemyBodyHitParticle = new GameObject("EatParticle", typeof(ParticleSystem), typeof(ParticleSystemRenderer)).GetComponent<ParticleSystem>();
        gc.magnetPrefab = achieve("MagnetAchieve");
        gc.twoxSpeedPrefab = achieve("SpeedAchieve");
        gc.BumbPrefab = achieve("BombAchieve");
        gc.wallBrekerPrefab = achieve("WallBreakerAchieve");
        var bm = new GameObject("BlocksManager", typeof(BlocksManager)).GetComponent<BlocksManager>();
        bm.boxPrefab = box; bm.simpleBoxPrefab = simpleBox; bm.barPrefab = bar; bm.rivalSnakePrefab = rival;
        var fm = new GameObject("FoodManager", typeof(FoodManager)) { tag = "FoodManager" }.GetComponent<FoodManager>();
        fm.foodPrefab = food;
        var pm = new GameObject("PowerManager", typeof(PowerManager)).GetComponent<PowerManager>();
        pm.allPowerPrefab = powers;
        // These two values are set here so that the Wire pass leaves the power spawner's rate and
        // timing alone.
        pm.appearanceFrequency = 80;
        pm.timeBetweenFoodSpawn = 1f;
        var skins = new GameObject("SkinManager", typeof(SkinManager)).GetComponent<SkinManager>();
        skins.snakeFace = Sprites("snakeFace", SkinCount);
        skins.snakeBody = Sprites("snakeBody", SkinCount);
        var gpgs = new GameObject("GPGSManager", typeof(GPGSManager)).GetComponent<GPGSManager>();
        // The leaderboard fields are strings, which Wire skips, so they need explicit values.
        gpgs.soloHighScore = "leaderboard_solo";
        gpgs.versusHighScore = "leaderboard_versus";
        new GameObject("AnalyticsManager", typeof(AnalyticsManager));
        new GameObject("AdManager", typeof(AdManager));
        new GameObject("InAppPurchaseManager", typeof(InAppPurchaseManager));
        // SocialShare's icon is a plain 64 by 64 blank texture named gameIcon.
        new GameObject("SocialShare", typeof(SocialShare)).GetComponent<SocialShare>().gameIcon = new Texture2D(64, 64) { name = "gameIcon" };
        new GameObject("ChallengesManager", typeof(ChallengesManager));
        new GameObject("Shadow", typeof(SpriteRenderer), typeof(ShadowRotate));

        // The canvas: three canvas groups and the panels that the scripts open.
        var canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
        // MENU, GAME and GAMEOVER start active, and every other panel starts inactive until a
        // script opens it.
        var menu = Panel("MENU", canvas, true, typeof(CanvasGroup), typeof(ManuPanelScript));
        gc.MENU_CG = menu.GetComponent<CanvasGroup>();
        gc.GAME_CG = Panel("GAME", canvas, true, typeof(CanvasGroup), typeof(GamePanel)).GetComponent<CanvasGroup>();
        // The game panel's power counts are the controller's labels.
        gc.MagnetText = Child<Text>("MagnetText", gc.GAME_CG.transform);
        gc.PowerBallText = Child<Text>("PowerBallText", gc.GAME_CG.transform);
        gc.BumbText = Child<Text>("BumbText", gc.GAME_CG.transform);
        gc.WallBrekerText = Child<Text>("WallBrekerText", gc.GAME_CG.transform);
        var gamePanel = gc.GAME_CG.GetComponent<GamePanel>();
        (gamePanel.MagnetText, gamePanel.PowerBallText, gamePanel.BumbText, gamePanel.WallBrekerText) = (gc.MagnetText, gc.PowerBallText, gc.BumbText, gc.WallBrekerText);
        gc.GAMEOVER_CG = Panel("GAMEOVER", canvas, true, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        // Both store fields point to one panel, which carries StoreScript and ShopManager.
        gc.panel_Store = gc.store_Panel = Panel("panel_Store", canvas, false, typeof(StoreScript), typeof(ShopManager));
        gc.panel_Skin = Panel("panel_Skin", canvas, false, typeof(ChooseSkin));
        var settings = Panel("panel_Settings", canvas, false, typeof(Setting)).GetComponent<Setting>();
        gc.panel_Settings = settings.gameObject;
        // Settings and the controller share each sub-panel through the chained assignment.
        gc.Panel_GameStatus = settings.Panel_GameStatus = Panel("Panel_GameStatus", canvas, false, typeof(GameStatus));
        gc.Panel_Tutorial = settings.Panel_Tutorial = Panel("Panel_Tutorial", canvas, false, typeof(Tutorial));
        gc.Panel_aboutUs = settings.Panel_aboutUs = Panel("Panel_aboutUs", canvas, false, typeof(AboutUs));
        gc.panel_Challenges = Panel("panel_Challenges", canvas, false, typeof(Challenge));
        gc.panel_ChallengeGamePanel = Panel("panel_ChallengeGamePanel", canvas, false, typeof(ChallengeGamePlay));
        gc.panel_FortuneWheel = Panel("panel_FortuneWheel", canvas, false, typeof(SpinWheelScript), typeof(FortuneWheelManager));
        var wheel = gc.panel_FortuneWheel.GetComponent<FortuneWheelManager>();
        // Eight sectors paired by index: sector 0 gives 100 of "Reward", and sector 1 gives 1
        // "Magnet".
        wheel.sectorPrizes = new[] { 100, 1, 250, 1, 500, 1, 1000, 1 };
        wheel.sectorItems = new[] { "Reward", "Magnet", "Reward", "WallBreker", "Reward", "Magnet", "Reward", "WallBreker" };
        var more = Panel("panel_MoreGames", canvas, false, typeof(MoreGames)).GetComponent<MoreGames>();
        // The menu's button and MoreGames open the same panel object.
        menu.GetComponent<ManuPanelScript>().moreGamePanel = more.panelMoreGames = more.gameObject;
        more.prefab = tile;
        more.url = MoreGamesUrl;
        (more.btnShowMore = Child<Button>("btnShowMore", more.transform)).gameObject.SetActive(false);
        tile.GetComponent<GameInfoPrefabScript>().gameIconImg = Child<Image>("gameIconImg", tile.transform);
        tile.GetComponent<GameInfoPrefabScript>().gameNameTxt = Child<Text>("gameNameTxt", tile.transform);
        var tutorial = gc.Panel_Tutorial.GetComponent<Tutorial>();
        tutorial.totalCoinText = Child<Text>("totalCoinText", tutorial.transform).transform;

        // The shop's labels are the store panel's own: one coin label, one count per power.
        var store = gc.panel_Store.GetComponent<StoreScript>();
        // Each pair is (ShopManager field, StoreScript field); one Text is made per pair and
        // shared, so both scripts update the same label.
        foreach (var (shopLabel, storeLabel) in new[] { ("totalCoinText", "totalCoinTxt"), ("totalMagnetTxt", "totalMagnetText"),
                     ("totalStarPowerTxt", "totalStarPowerText"), ("totalPowerBallTxt", "totalPowerBallText"), ("totalBumbTxt", "totalBumbText"),
                     ("totalWallBreker", "totalWallBrekerText"), ("totalTrioTxt", "totalTrioText") })
        {
            var label = Child<Text>(storeLabel, store.transform);
            // Fields are looked up by name, so the strings above must match the scripts' public
            // fields exactly.
            typeof(StoreScript).GetField(storeLabel).SetValue(store, label);
            typeof(ShopManager).GetField(shopLabel).SetValue(store.GetComponent<ShopManager>(), label);
        }

        // Every other Inspector field: a child object of the field's type, the scene's script of
        // that type, or blank art.
        foreach (var g in Engine.AllObjects().ToList())
            foreach (var c in g.GetComponentsInChildren<MonoBehaviour>().Where(c => c.gameObject == g))
                Wire(c);
        // The toggle knobs: off rests at y 5, on at y 20.
        foreach (var knob in new[] { gm.soundOnAnimation, gm.MusicOnAnimation, gm.vibrationOnAnimation })
        {
            // The knob's end position per clip: the off clip rests at y 5 and the on clip at y 20.
            knob.GetClip("OffAnimation").endAnchoredPosition = new Vector2(0, 5);
            knob.GetClip("OnAnimation").endAnchoredPosition = new Vector2(0, 20);
        }
        UnityEngine.Object.FindObjectOfType<SoundManager>().backGroundAudio.loop = true;
        // These objects were created by Wire as bare GameObjects; the controller's scripts need an
        // Animation on each.
        foreach (var g in new[] { gc.giftAvailable, gc.magnetObj, gc.twoxSpeedObj, gc.bumbObj, gc.wallBrekerObj }) g.AddComponent<Animation>();
        // Wire made this field a bare GameObject; the InputField lets the type command find it,
        // once it is visible.
        gc.userNameInputField.AddComponent<InputField>();
        gc.userNameInputField.SetActive(false);
        // The name field is on the menu; the pause and quit dialogs lie on the canvas.
        gc.userNameInputField.transform.SetParent(menu.transform, false);
        foreach (var p in new[] { gc.panel_Pause, gc.panel_Quit }) p.transform.SetParent(canvas, false);
        // The game-over panel (with the one-more-life offer), the countdown and the message popup
        // lie on the canvas, their texts and buttons inside them.
        foreach (var p in new[] { gc.panel_GameOver, gc.panel_OneMoreLifeCounter, gc.messagePopup }) p.transform.SetParent(canvas, false);
        // The array holds Texts and Transforms alike; a Transform's transform is itself, so one
        // loop moves both kinds.
        foreach (var t in new Component[] { gc.gameover_Score, gc.gameover_HighScore, gc.oneMoreLifeTimerText, gc.oneMoreLifeVideoBtn.transform, gc.oneMoreLifeText.transform, gc.oneMoreLifeBackButton.transform })
            t.transform.SetParent(gc.panel_GameOver.transform, false);
        gc.countDownText.transform.SetParent(gc.panel_OneMoreLifeCounter.transform, false);
        // The store's set buttons of skins 10-17 start hidden; ExistThemeCheck shows those bought.
        foreach (var b in gc.panel_Store.GetComponent<StoreScript>().SkinSetButton) b.SetActive(false);

        // The challenge popup, start, completed and over panels lie on the canvas, their texts inside
        // them; the goal's progress is on the challenge game panel; a challenge's stars show once won.
        var challenges = UnityEngine.Object.FindObjectOfType<ChallengesManager>();
        foreach (var p in new[] { challenges.challengePopup, gc.panel_StartChallenge, gc.panel_ChallengeCompleted, gc.panel_ChallengeOver }) p.transform.SetParent(canvas, false);
        foreach (var t in new[] { challenges.titalChallenge, challenges.ChallengeInstructions }) t.transform.SetParent(challenges.challengePopup.transform, false);
        challenges.startChallengeTxt.transform.SetParent(gc.panel_StartChallenge.transform, false);
        gc.challengeTxt.transform.SetParent(gc.panel_ChallengeGamePanel.transform, false);
        // 30 challenges with 3 star Images each: all 90 start disabled.
        foreach (var star in gc.panel_Challenges.GetComponent<Challenge>().ChallengesStar.SelectMany(s => s.Star)) star.enabled = false;

        Engine.EndLoading();
    }

    #region Builders
    static GameObject Part(string name, string tag, params Type[] scripts)
    {
        // Every part gets a sprite, a circle collider and a rigid body, plus the extra scripts
        // given.
        var g = new GameObject(name, new[] { typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Rigidbody2D) }.Concat(scripts).ToArray()) { tag = tag };
        g.GetComponent<CircleCollider2D>().radius = 0.25f;
        var body = g.GetComponent<Rigidbody2D>();
        body.mass = 0.1f;
        // Light mass and high drag make a part stop quickly once nothing pushes it.
        body.drag = 10f;
        return g;
    }

    static GameObject Block(string name, string tag)
    {
        // Blocks get no Rigidbody2D, so AutoDestroy's body lookup returns null and its dontMove
        // freeze does nothing.
        var g = new GameObject(name, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(AutoDestroy)) { tag = tag };
        g.GetComponent<BoxCollider2D>().size = new Vector2(1.1f, 1.1f);
        // AutoDestroy.UpdateText writes the block's life into the first TextMesh among its
        // children, which is this one.
        new GameObject("Life", typeof(TextMesh)).transform.SetParent(g.transform);
        return g;
    }

    static GameObject Pickup(string name, string tag, params Type[] scripts)
    {
        var g = new GameObject(name, new[] { typeof(SpriteRenderer), typeof(CircleCollider2D) }.Concat(scripts).ToArray()) { tag = tag };
        g.GetComponent<CircleCollider2D>().radius = 0.3f;
        g.GetComponent<SpriteRenderer>().sprite = Blank(name);
        return g;
    }

    static GameObject Panel(string name, Transform parent, bool active, params Type[] types)
    {
        // Every panel has a RectTransform before the given scripts are added.
        var g = new GameObject(name, new[] { typeof(RectTransform) }.Concat(types).ToArray());
        g.transform.SetParent(parent, false);
        // Panels are deactivated after they are parented to the canvas.
        g.SetActive(active);
        return g;
    }

    static T Child<T>(string name, Transform parent) where T : Component
    {
        // The child gets a RectTransform and T, parented with local values kept.
        var g = new GameObject(name, typeof(RectTransform), typeof(T));
        g.transform.SetParent(parent, false);
        return g.GetComponent<T>();
    }

    /// <summary>
    /// A 4 by 4 texture with its pivot in the centre, named after the field or prefab it serves.
    /// </summary>
    static Sprite Blank(string name) => Sprite.Create(new Texture2D(4, 4) { name = name }, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
    /// <summary>
    /// Names run from name0 to name(n-1): Sprites("snakeFace", 18) gives snakeFace0 to snakeFace17.
    /// </summary>
    static Sprite[] Sprites(string name, int n) => Enumerable.Range(0, n).Select(i => Blank(name + i)).ToArray();

    /// <summary>Fills a script's unset public fields as the scene's Inspector would have them.</summary>
    static void Wire(MonoBehaviour c)
    {
        // Public instance fields, inherited ones included.
        foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Fields declared by the engine's own assembly, such as those of its base types, are
            // left alone.
            if (f.DeclaringType.Assembly == typeof(Engine).Assembly) continue;
            object v = f.GetValue(c);
            // Skipped: arrays with elements, and any other non-null value, which includes value
            // types because they box to non-null; null and empty arrays go on to Make.
            if (v is Array arr && arr.Length > 0 || v != null && !(v is Array) || v is string) continue;
            object made = Make(f.FieldType, f.Name, c.transform);
            // When Make has nothing for the type, for example a null string field, the field stays
            // as it was.
            if (made != null) f.SetValue(c, made);
        }
    }

    static object Make(Type t, string name, Transform parent)
    {
        if (t.IsArray)
        {
            // A listed name uses its size: "Star" gets 3, and an unlisted array gets 18.
            int n = ArraySizes.TryGetValue(name, out int size) ? size : SkinCount;
            var arr = Array.CreateInstance(t.GetElementType(), n);
            // Elements are made one by one and named after the field plus their index, so the
            // elements of "Star" are "Star0" to "Star2".
            for (int i = 0; i < n; i++) arr.SetValue(Make(t.GetElementType(), name + i, parent), i);
            return arr;
        }
        if (t == typeof(Sprite)) return Blank(name);
        if (t == typeof(Texture2D)) return new Texture2D(64, 64) { name = name };
        if (t == typeof(Multitype))
        {
            var m = new Multitype();
            // Each Multitype gets its own three Star images under the same parent.
            m.Star = (Image[])Make(typeof(Image[]), "Star", parent);
            return m;
        }
        // Script fields point to the first existing script of that type, not a new one; with none
        // found, null comes back and the field stays empty.
        if (typeof(MonoBehaviour).IsAssignableFrom(t)) return Engine.AllObjects().Select(g => g.GetComponent(t)).FirstOrDefault(x => x != null);
        if (t == typeof(GameObject))
        {
            var g = new GameObject(name, typeof(RectTransform));
            g.transform.SetParent(parent, false);
            // Popups, panels and messages start hidden.
            g.SetActive(!(name.StartsWith("panel", StringComparison.OrdinalIgnoreCase) || name.EndsWith("Popup") || name.EndsWith("Panel")));
            return g;
        }
        // Transform fields get a new RectTransform child.
        if (t == typeof(Transform) || t == typeof(RectTransform)) return Child<RectTransform>(name, parent);
        // Types that are neither components nor handled above get nothing.
        if (!typeof(Component).IsAssignableFrom(t)) return null;
        // Any other component type, such as Text, Image or Button, becomes a new child through the
        // generic Child<T>, called by reflection with the runtime type.
        var made = (Component)typeof(Scene).GetMethod(nameof(Child), BindingFlags.NonPublic | BindingFlags.Static)
            .MakeGenericMethod(t).Invoke(null, new object[] { name, parent });
        if (made is Animation a)
        {
            // Five shared clip names plus one named after the field, each half a second long; the
            // field-named clip is also the default.
            a.clips = ClipNames.Select(n => new AnimationClip { name = n, length = 0.5f }).ToList();
            a.clip = new AnimationClip { name = name, length = 0.5f };
            a.clips.Add(a.clip);
        }
        return made;
    }
    #endregion
}
