// Starts the game as the host does: a fresh data folder, the launch scene, and the host's command runner.
using System.IO;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Boot
{
    public static Commands Start()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        // The same draws each run, so fights and rolls are repeatable.
        UnityEngine.Random.InitState(1);
        Scenes.Start(dir);
        Commands commands = new Commands();
        commands.Frames(1);
        return commands;
    }
}
