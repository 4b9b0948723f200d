// The host's typed commands: what a player does (tap a button, touch and drag, press a key, wait)
// and what a player sees (show).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs one line of text as a player action or as a screen dump. Run splits the line on spaces and
/// picks a handler from the first word. After tap, touch, move, release, key and type it advances
/// the engine by one frame. Wait runs the engine for the given amount instead, and show returns the
/// text built by Show without stepping. Tap finds a component by type name and calls its method by
/// reflection. Type and Show use Seen to keep only what a player could see. Bad input throws, and
/// the caller reports it.
/// </summary>
public static class Commands
{
    /// <summary>Runs one command line; returns what it prints (show's screen, or nothing).</summary>
    public static string Run(string line)
    {
        // RemoveEmptyEntries keeps runs of spaces from making empty words, so "tap  X.Y" still
        // reads "X.Y" as w[1].
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "tap": Tap(w[1], w.Skip(2).ToArray()); break;
            // Only the x coordinate comes from the command; y is pinned to mid-screen, so touch
            // followed by move drags sideways, e.g. "touch 100" then "move 300".
            case "touch": Input.Touch(Number(w[1]), Screen.height / 2f); break;
            case "move": Input.Move(Number(w[1]), Screen.height / 2f); break;
            case "release": Input.Release(); break;
            case "key": Input.PressKey(w[1]); break;
            // Rejoining with single spaces collapses runs of spaces: "type a   b" puts "a b" in
            // the field.
            case "type": Type(string.Join(" ", w.Skip(1))); break;
            // Returns before the Engine.Step below, so a wait adds no extra frame.
            case "wait": Engine.Run(Number(w[1])); return "";
            case "show": return Show();
            default: throw new ArgumentException("unknown command '" + w[0] + "'");
        }
        // A tap, a touch or a key lasts a frame.
        Engine.Step();
        return "";
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same whatever the machine's locale is.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Calls the public handler on the active object with that component, as its button
    /// would; "@n" picks the n-th such object.</summary>
    static void Tap(string target, string[] args)
    {
        // "GamePanel.Pause" gives the type name in parts[0] and the method name in parts[1]; a
        // target without a dot throws when parts[1] is read.
        string[] parts = target.Split('.');
        // FirstOrDefault(1) makes the first match the default; "@3" picks the third, and the count
        // starts at 1.
        int pick = args.Where(a => a.StartsWith("@")).Select(a => int.Parse(a.Substring(1))).FirstOrDefault(1);
        // The c.gameObject == g filter keeps only components on g itself, so each component is
        // counted once even though GetComponentsInChildren also reaches descendants; order follows
        // Engine.AllObjects.
        var owners = Engine.AllObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponentsInChildren<Component>().Where(c => c.gameObject == g && c.GetType().Name == parts[0])).ToList();
        // With pick 2 and a single match, Count 1 < 2 gives "no active X #2".
        if (owners.Count < pick) throw new ArgumentException("no active " + parts[0] + (pick > 1 ? " #" + pick : ""));
        var owner = owners[pick - 1];
        // Takes the first public instance method with that name, inherited ones included;
        // overloads are not told apart.
        var method = owner.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == parts[1])
            ?? throw new ArgumentException(parts[0] + " has no handler " + parts[1]);
        // A handler with parameters gets one int, taken from the first argument that is not an "@"
        // pick: "tap Challenge.Open 5 @2" calls the second Challenge's Open(5).
        object[] values = method.GetParameters().Length == 0 ? null
            : new object[] { int.Parse(args.First(a => !a.StartsWith("@"))) };
        // Exceptions thrown inside the handler arrive wrapped; logging the inner one reports the
        // game's own error and keeps the session going, while lookup errors above still reach the
        // caller.
        try { method.Invoke(owner, values); }
        catch (TargetInvocationException e) { Engine.LogError(e.InnerException); }
    }

    /// <summary>Types the text into the input field on screen, as a player's typing would.</summary>
    static void Type(string text)
    {
        // The first visible object in Engine.AllObjects order that carries an InputField wins.
        var field = Engine.AllObjects().Where(Seen).Select(g => g.GetComponent<InputField>()).FirstOrDefault(f => f != null)
            ?? throw new ArgumentException("no input field on screen");
        field.text = text;
    }

    /// <summary>The screen as text: state, score, the snake, what lies ahead, panels and texts.</summary>
    public static string Show()
    {
        var s = new StringBuilder();
        var gc = GameController.Instance;
        // The best score shown follows the play type: the solo record in Solo, otherwise the
        // versus record.
        s.AppendLine($"state: {GameController.gameState} ({GameController.gamePlayType}{(gc.isChallenge ? ", challenge " + gc.currentChallenge : "")})" +
                     $"  score: {GameController.SCORE}  best: {(GameController.gamePlayType == GameController.GamePlayType.Solo ? GameController.BESTSCORESOLO : GameController.BESTSCOREVERSUS)}" +
                     $"  coins: {PlayerPrefs.GetInt("Coin")}  paused: {gc.isPause}");
        var sm = gc.SM;
        // The head test uses UnityEngine.Object's bool conversion, so a destroyed head counts as
        // "no balls".
        s.AppendLine(sm.BodyParts.Count > 0 && sm.BodyParts[0]
            ? $"snake: {sm.BodyParts.Count} balls, head at {sm.BodyParts[0].position}, label {sm.PartsAmountTextMesh?.text.Replace("\n", " ")}"
            : "snake: no balls");
        // With no head the window centres on y 0.
        float headY = sm.BodyParts.Count > 0 && sm.BodyParts[0] ? sm.BodyParts[0].position.y : 0f;
        // Only objects from 2 below to 14 above the head are listed: head y 10 keeps 8 < y < 24,
        // sorted bottom to top, then left to right.
        var ahead = Engine.AllObjects().Where(g => g.activeInHierarchy && g.transform.position.y > headY - 2 && g.transform.position.y < headY + 14)
            .Where(g => new[] { "Box", "SimpleBox", "Bar", "Food", "Magnet", "PowerBall", "Bumb", "WallBreker", "AISnake" }.Contains(g.tag))
            .OrderBy(g => g.transform.position.y).ThenBy(g => g.transform.position.x)
            .Select(g => $"{g.tag}{Label(g)} {g.transform.position}").ToList();
        var rivals = Engine.AllObjects().Select(g => g.GetComponent<SnakeMovementAI>()).Where(a => a != null && a.BodyParts.Count > 0)
            .Select(a => $"{a.PartsAmountTextMesh?.text.Replace("\n", " ")} at {a.BodyParts[0].position}").ToList();
        if (rivals.Count > 0) s.AppendLine("rivals: " + string.Join("; ", rivals));
        // AISnake entries are dropped here because the rivals line already reports them.
        if (ahead.Count > 0) s.AppendLine("ahead: " + string.Join("; ", ahead.Where(a => !a.StartsWith("AISnake"))));
        var canvas = Engine.AllObjects().First(g => g.name == "Canvas").transform;
        // Panels are the active children of Canvas that are not faded to alpha 0, plus deeper
        // active objects whose names mark them as panels or popups.
        var panels = Engine.AllObjects().Where(g => g.activeInHierarchy && g.transform.parent == canvas
                                                    && !(g.GetComponent<CanvasGroup>() is CanvasGroup cg && cg.alpha == 0))
            .Concat(Engine.AllObjects().Where(g => g.activeInHierarchy && g.transform.parent != canvas && g.transform.root == canvas &&
                (g.name.StartsWith("panel", StringComparison.OrdinalIgnoreCase) || g.name.EndsWith("Popup") || g.name.EndsWith("Panel"))))
            .Select(g => g.name);
        s.AppendLine("panels: " + string.Join(", ", panels));
        var menu = UnityEngine.Object.FindObjectOfType<ManuPanelScript>();
        var badges = new[] { ("shop", menu.shopBtn), ("trophy", menu.trophyInfromIcon), ("skin", menu.skinInformIcon) }.Where(b => Seen(b.Item2));
        if (badges.Any()) s.AppendLine("badges: " + string.Join(", ", badges.Select(b => b.Item1)));
        foreach (var g in Engine.AllObjects().Where(Seen))
        {
            // An enabled Text wins over an InputField; field contents show in brackets, so an
            // empty field prints "[]".
            string text = g.GetComponent<Text>() is Text t && t.enabled ? t.text : g.GetComponent<InputField>() is InputField f ? "[" + f.text + "]" : "";
            if (text != "") s.AppendLine($"  {g.transform.parent?.name}/{g.name}: {text.Replace("\n", " / ")}");
            if (g.GetComponent<GameInfoPrefabScript>() is GameInfoPrefabScript tile)
                s.AppendLine($"  game tile: {tile.name}, logo {(tile.gameIconImg.sprite ? tile.gameIconImg.sprite.texture.width + "x" + tile.gameIconImg.sprite.texture.height : "not loaded")}");
            if (g.GetComponent<MoreGames>() is MoreGames more && Seen(more.btnShowMore.gameObject)) s.AppendLine("  show more");
        }
        return s.ToString();
    }

    /// <summary>What a player can see: active, and not in a hidden canvas group.</summary>
    static bool Seen(GameObject g)
    {
        // Walks from g up to the root; an alpha-0 CanvasGroup on g or any ancestor hides it even
        // when it is active.
        for (var t = g.transform; t != null; t = t.parent)
            if (t.GetComponent<CanvasGroup>() is CanvasGroup cg && cg.alpha == 0) return false;
        return g.activeInHierarchy;
    }

    static string Label(GameObject g)
    {
        // The first TextMesh in g or its children, such as a block's "Life" child, makes "Box[5]".
        var t = g.GetComponentInChildren<TextMesh>();
        return t != null && t.text != "" ? "[" + t.text + "]" : "";
    }
}
