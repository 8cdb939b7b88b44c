using UnityEngine;
using Xunit;

// Every test drives the one engine stand-in: no two run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the scene that play/ builds, through the stand-in's frame loop and input.
public static class Game
{
    public static GameObject Orange => GameObject.Find("orange");
    public static GameObject Player => GameObject.Find("player");
    public static DungeonGen Dungeon => GameObject.Find("Dungeon Generator").GetComponent<DungeonGen>();

    // A new run, with its first level generated.
    public static void Begin(int seed = 1)
    {
        SceneBuilder.Start(seed);
        EngineLoop.Run(240);
    }

    public static void Hold(KeyCode key, int frames)
    {
        Input.SetKey(key, true);
        EngineLoop.Run(frames);
        Input.SetKey(key, false);
        EngineLoop.Run(30);
    }

    public static void NoException()
    {
        Assert.DoesNotContain(EngineLoop.Log, line => line.Contains("Exception"));
    }
}
