// Host: the console start. Plays Unity's part: loads the launch scene, runs frames, and reads commands from stdin, one a line.
using System;
using System.IO;

namespace Host;

public static class Program
{
    public static int Main(string[] args)
    {
        int i = Array.IndexOf(args, "--data");
        string dir = i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable("GAME_DATA");
        Scenes.Start(string.IsNullOrEmpty(dir) ? Path.Combine(Directory.GetCurrentDirectory(), "save") : dir);
        Commands commands = new Commands();
        Write(commands.Run("frames 1"));
        string line;
        while (!commands.Quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "")
            {
                continue;
            }
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            Write(commands.Run(line));
        }
        return 0;
    }

    static void Write(string output)
    {
        if (output != "")
        {
            Console.WriteLine(output);
        }
    }
}
