// The start: builds the game's scene, runs it at a fixed 60 frames a second, and reads typed
// commands from standard input (see README). Settings: GAME_DATA_DIR (PlayerPrefs folder),
// MORE_GAMES_URL (the more-games server), GAME_OFFLINE=1 (no network for the game).
using System;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        Scene.MoreGamesUrl = Environment.GetEnvironmentVariable("MORE_GAMES_URL") ?? Scene.MoreGamesUrl;
        Scene.Build();
        if (Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1")
            Application.internetReachability = NetworkReachability.NotReachable;
        Engine.Step();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            try { Console.Write(Commands.Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
        return 0;
    }
}
