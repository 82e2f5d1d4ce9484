using System;
using System.Globalization;
using System.IO;

/// <summary>
/// Starts the game and reads commands from standard input:
/// wait SECONDS, down, up, click PATH, show, quit (end of input quits too).
/// Options: --save DIR (save folder, default ./save), --debug (debug start).
/// RGSDK_HOST_URL points the stats at a host; unset, the stand-in stats host runs in this process.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string saveFolder = Path.Combine(Directory.GetCurrentDirectory(), "save");
        bool debug = false;
        for (int i = 0; i < args.Length; i++) {
            if (args[i] == "--save") {
                saveFolder = Path.GetFullPath(args[++i]);
            } else if (args[i] == "--debug") {
                debug = true;
            }
        }
        // Without a stats host set, the stand-in one runs here, so RGSDK's events are printed.
        if (Environment.GetEnvironmentVariable("RGSDK_HOST_URL") == null) {
            StatsServer.StatsHost.StartOnFreePort();
        }
        GameHost.Launch(saveFolder, debug);

        string line;
        while ((line = Console.ReadLine()) != null) {
            string[] parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) {
                continue;
            }
            switch (parts[0]) {
                case "wait":
                    GameHost.Wait(float.Parse(parts[1], CultureInfo.InvariantCulture));
                    break;
                case "down":
                    GameHost.Down();
                    break;
                case "up":
                    GameHost.Up();
                    break;
                case "click":
                    Console.WriteLine(GameHost.Click(parts[1]) ? $"clicked {parts[1]}" : $"no active button {parts[1]}");
                    break;
                case "show":
                    Console.Write(GameHost.Show());
                    break;
                case "quit":
                    return;
                default:
                    Console.WriteLine("commands: wait SECONDS, down, up, click PATH, show, quit");
                    break;
            }
        }
    }
}
