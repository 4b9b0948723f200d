using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the host's scene on a fresh data folder and plays it with the host's
/// commands; what the game prints is kept in Printed.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "snake-test-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Console.SetOut(output);
        Start();
    }

    /// <summary>Builds the scene and runs its first frame, as the host's start does.</summary>
    protected void Start()
    {
        Scene.Build();
        UnityEngine.Random.InitState(7);
        Engine.Step();
    }

    protected string Printed => output.ToString();
    protected void ClearPrinted() => output.GetStringBuilder().Clear();

    protected string Play(params string[] lines) => string.Concat(lines.Select(Commands.Run));

    protected static GameController GC => GameController.Instance;

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.Empty(Engine.Errors);
        if (Directory.Exists(DataDir)) Directory.Delete(DataDir, true);
    }
}
