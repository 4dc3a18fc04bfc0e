using System;
using System.IO;

/// <summary>
/// Starts the game at Splash and reads commands from standard input until it ends or the game quits.
/// Settings, as arguments or environment variables: --data DIR (GAME_DATA), --screen WxH (GAME_SCREEN),
/// --server URL (GAME_SERVER), the more-games server, by default the stand-in in stubs/moregames.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        string root = Root();
        string data = Setting(args, "--data", "GAME_DATA") ?? Path.Combine(root, "player", "data");
        string[] screen = (Setting(args, "--screen", "GAME_SCREEN") ?? "720x1280").Split('x');
        string server = Setting(args, "--server", "GAME_SERVER") ?? new Uri(Path.Combine(root, "stubs", "moregames") + "/").AbsoluteUri;

        var player = new GamePlayer(Path.GetFullPath(data), int.Parse(screen[0]), int.Parse(screen[1]), server,
            Path.Combine(root, "src", "Resources"), Console.Out);
        player.Start();
        string line;
        while (!player.Quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            player.Execute(line);
        }
        return 0;
    }

    static string Setting(string[] args, string flag, string variable)
    {
        int i = Array.IndexOf(args, flag);
        return i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable(variable);
    }

    /// <summary>The project's folder: the one above the player that holds src/Resources.</summary>
    static string Root()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            if (Directory.Exists(Path.Combine(dir.FullName, "src", "Resources"))) return dir.FullName;
        return Directory.GetCurrentDirectory();
    }
}
