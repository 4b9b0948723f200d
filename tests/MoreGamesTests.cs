/*
 * Runs the more-games server as a separate dotnet process and checks the game's more-games panel
 * against it. MoreGamesServer is an xUnit class fixture, so one server process and one temporary
 * folder serve every test in MoreGamesTests. Each test writes games.json and logos into that
 * folder before opening the panel, and Dispose stops the process and then deletes the folder. The
 * test constructor points the scene at the fixture's URL, and StartAt lets a test restart the
 * scene at another address without changing the address that later starts use.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The more-games server program (its build output) on a free loopback port, serving a
/// folder that each test fills.</summary>
public sealed class MoreGamesServer : IDisposable
{
    /// <summary>
    /// Found by walking up from the test binaries' folder (Root), so the tests run from any output
    /// folder beneath the one that holds stubs/MoreGamesServer.
    /// </summary>
    static readonly string Project = Path.Combine(Root(), "stubs", "MoreGamesServer");
    public static readonly string Sample = Path.Combine(Project, "sample");
    /// <summary>
    /// One fresh temporary folder per fixture; it receives games.json and the logos the tests
    /// write, and Dispose deletes it with everything in it.
    /// </summary>
    public readonly string Folder = Directory.CreateTempSubdirectory("more-games-").FullName;
    public readonly string Url;
    readonly Process process;

    public MoreGamesServer()
    {
        Dotnet("build", Project, "-v", "q").WaitForExit();
        // The arguments are the catalogue file inside Folder, Folder itself and "0"; standard
        // output is redirected so the constructor can read the address the server reports.
        process = Dotnet(Path.Combine(Project, "bin", "Debug", "net10.0", "MoreGamesServer.dll"), Path.Combine(Folder, "games.json"), Folder, "0");
        // Lines are read until one starts with "Listening on ", and the URL is the rest of that
        // line; ReadLine gives null at the end of the output, which also ends the loop.
        string line = "";
        while (line != null && !line.StartsWith("Listening on ")) line = process.StandardOutput.ReadLine();
        Url = line.Substring("Listening on ".Length);
    }

    static Process Dotnet(params string[] args)
    {
        var start = new ProcessStartInfo("dotnet", args) { RedirectStandardOutput = true };
        return Process.Start(start);
    }

    static string Root()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "MoreGamesServer"))) dir = dir.Parent;
        return dir.FullName;
    }

    public void Dispose()
    {
        process.Kill();
        process.WaitForExit();
        Directory.Delete(Folder, true);
    }
}

public class MoreGamesTests : GameTest, IClassFixture<MoreGamesServer>
{
    readonly MoreGamesServer server;

    public MoreGamesTests(MoreGamesServer server)
    {
        this.server = server;
        StartAt(server.Url);
    }

    /// <summary>Starts the scene with the given server address, as the host does from MORE_GAMES_URL.</summary>
    void StartAt(string url)
    {
        // The previous address is restored after Start, so a later Start without StartAt uses that
        // address again rather than the one passed here.
        string was = Scene.MoreGamesUrl;
        Scene.MoreGamesUrl = url;
        Start();
        Scene.MoreGamesUrl = was;
    }

    void CopySample()
    {
        // Flattens the sample: every file in sample/assets plus sample/games.json lands directly
        // in Folder, overwriting whatever an earlier test left there.
        foreach (string f in Directory.GetFiles(Path.Combine(MoreGamesServer.Sample, "assets")).Append(Path.Combine(MoreGamesServer.Sample, "games.json")))
            File.Copy(f, Path.Combine(server.Folder, Path.GetFileName(f)), true);
    }

    [Fact]
    public void MoreGamesShowsATilePerGameWhoseTapOpensItsAppAndCloses()
    {
        CopySample();
        // Right after the tap the list has not loaded, so no "show more" entry is shown; half a
        // second later the tiles appear in the order games.json lists them.
        Assert.DoesNotContain("show more", Play("tap ManuPanelScript.OnMoreGameButton", "show"));
        string screen = Play("wait 0.5", "show");
        Assert.Contains("panel_MoreGames", screen);
        Assert.Equal(new[] { "Block Runner", "Color Stack", "Ball Drop" }.Select(n => $"game tile: {n}, logo 16x16"),
            screen.Split('\n').Where(l => l.Contains("game tile: ")).Select(l => l.Trim()));
        Assert.Contains("  show more", screen);
        ClearPrinted();
        Play("tap GameInfoPrefabScript.OnAppClick @2");
        Assert.Equal("open url: https://play.google.com/store/apps/details?id=com.example.colorstack", Printed.Trim());
        Assert.DoesNotContain("panel_MoreGames", Play("tap MoreGames.OnMoreGamePanelCloseButton", "show"));
    }

    [Fact]
    public void ATileShowsItsNameAsListedAndTheLogoAsServedOrNoneWhenMissing()
    {
        File.WriteAllBytes(Path.Combine(server.Folder, "wide.png"), new Texture2D(3, 2).EncodeToPNG());
        // The name uses JSON escapes for é and quotation marks, which the tile must show decoded;
        // gone.png is never written, so the second tile has no logo.
        File.WriteAllText(Path.Combine(server.Folder, "games.json"),
            "[{\"logo\":\"wide.png\",\"name\":\"Caf\\u00e9 \\\"Quest\\\"\",\"app\":\"market://cafe\"},{\"logo\":\"gone.png\",\"name\":\"Lost\",\"app\":\"market://lost\"}]");
        string screen = Play("tap ManuPanelScript.OnMoreGameButton", "wait 0.5", "show");
        Assert.Contains("game tile: Café \"Quest\", logo 3x2", screen);
        Assert.Contains("game tile: Lost, logo not loaded", screen);
    }

    [Fact]
    public void WithTheServerStoppedOrNoNetworkThePanelStaysEmpty()
    {
        // Binding port 0 lets the system pick a free port, and stopping the listener at once
        // leaves a URL where nothing answers.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();
        CopySample();
        // The first pass uses the closed port with the network reachable, and the second uses the
        // real server with reachability off; both must leave the panel open but empty.
        foreach (bool offline in new[] { false, true })
        {
            StartAt(offline ? server.Url : url);
            if (offline) Application.internetReachability = NetworkReachability.NotReachable; // as the host's GAME_OFFLINE=1
            ClearPrinted();
            string screen = Play("tap ManuPanelScript.OnMoreGameButton", "wait 1", "show");
            Assert.Contains("panel_MoreGames", screen);
            Assert.DoesNotContain("game tile", screen);
            Assert.DoesNotContain("show more", screen);
            Assert.Contains(offline ? "api/android failed: no network" : "api/android failed:", Printed);
        }
    }
}
