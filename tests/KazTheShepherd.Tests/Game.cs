using System.Linq;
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

    // Each test class's constructor: the test starts with a new player's PlayerPrefs, none kept (read from no file, written to none).
    public static void NewPlayer()
    {
        PlayerPrefs.UseFile("");
        PlayerPrefs.UseFile(null);
    }

    // A new run, with its whole first level generated; setup runs on the built scene before its first frame.
    public static void Begin(int seed = 1, System.Action setup = null)
    {
        SceneBuilder.Start(seed);
        Orange.GetComponent<Senity>().glitchPower = 0; // the dialogue's letters keep still unless a test wants them to glitch
        setup?.Invoke();
        EngineLoop.Run(60);
        // At most 60 + 1200 + 30 = 1290 frames; this loop stops early once generation ends.
        for (int frame = 0; frame < 1200 && Dungeon.genereting; frame++) EngineLoop.Run(1);
        EngineLoop.Run(30);
    }

    // The first level's room kind whose special's name starts so; it will stand in the level at least once.
    public static void Ensure(string special)
    {
        DungeonPref level = Dungeon.dungeonPrefsHolder.transform.GetChild(0).GetComponent<DungeonPref>();
        // This changes the room kinds the level is generated from, so it counts only when called
        // before generation, as in Begin's setup.
        level.roomsPrefs.First(room => room.special && room.special.name.StartsWith(special)).minCount = 1;
    }

    // Walks from an empty room through one of its doors into the neighbouring room.
    public static Room EnterNextRoom()
    {
        SquareMovement move = Player.GetComponent<SquareMovement>();
        Room room = move.square.room;
        // If the room has several doors, the last one in scan order is taken.
        int x = 0, y = 0, doorX = 0, doorY = 0;
        for (int i = 0; i < room.wight; i++)
        {
            for (int j = 0; j < room.hight; j++)
            {
                if (room.squares[i, j] == move.square) { x = i; y = j; }
                if (room.squares[i, j].type == Square.Type.door) { doorX = i; doorY = j; }
            }
        }
        // A door on the left or right wall needs the row lined up; one on the top or bottom needs
        // the column.
        bool side = doorX == 0 || doorX == room.wight - 1;
        // One press a square: a door two rows past the player takes two presses, and then the step
        // reaches 0.
        for (int step = side ? doorY - y : doorX - x; step != 0; step -= System.Math.Sign(step))
        {
            Hold(side ? (step > 0 ? KeyCode.S : KeyCode.W) : (step > 0 ? KeyCode.D : KeyCode.A), 1);
        }
        KeyCode through = side ? (doorX == 0 ? KeyCode.A : KeyCode.D) : (doorY == 0 ? KeyCode.W : KeyCode.S);
        // At most 12 presses through the door, stopping as soon as the player's room changes.
        for (int step = 0; step < 12 && move.square.room == room; step++) Hold(through, 1);
        return move.square.room;
    }

    // A monster of the roster, put on a square by Square.SpawnMonster; after its Starts, its program runs or stops.
    public static GameObject Spawn(string name, Square square, bool program = false)
    {
        GameObject monster = square.SpawnMonster(Dungeon.spawnerGen.monsters.First(m => m.name == name));
        // One frame, so the monster's Starts run before its executioners are switched.
        EngineLoop.Run(1);
        foreach (EnemyExeciutioner exec in monster.GetComponent<EnemyPortal>().control.execs) exec.enabled = program;
        return monster;
    }

    public static void Hold(KeyCode key, int frames)
    {
        Input.SetKey(key, true);
        EngineLoop.Run(frames);
        Input.SetKey(key, false);
        // Thirty frames after release let the move finish before the next step.
        EngineLoop.Run(30);
    }

    // Whether monsters wait in the room: its spawn markers.
    public static bool Markers(Room room) => room.squares.Cast<Square>().Any(s => s && s.type == Square.Type.spawn);

    // Steps from the door of one room into the other, as the player would.
    public static void Cross(Room from, Room to)
    {
        Square door = from.squares.Cast<Square>().First(s => s && s.type == Square.Type.door && s.neighbourRoom == to);
        Player.GetComponent<SquareMovement>().Pleace(door);
        Hold(Toward(door, to), 15);
    }

    // The key that walks from a door square into the room beyond it.
    public static KeyCode Toward(Square door, Room to)
    {
        if (door.xP.room == to) return KeyCode.D;
        if (door.xM.room == to) return KeyCode.A;
        // Neither right nor left: up when the room is above, otherwise down.
        return door.yP.room == to ? KeyCode.W : KeyCode.S;
    }

    public static void NoException()
    {
        Assert.DoesNotContain(EngineLoop.Log, line => line.Contains("Exception"));
    }
}
