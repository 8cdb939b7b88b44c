using System.Linq;
using UnityEngine;
using Xunit;

// Every test drives the one engine stand-in: no two run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Job: a run begins, its level is generated, and the player walks the dungeon.
public class WalkTests
{
    static SquareMovement Begin(int seed)
    {
        SceneBuilder.Start(seed);
        EngineLoop.Run(240);
        return GameObject.Find("player").GetComponent<SquareMovement>();
    }

    static void Hold(KeyCode key, int frames)
    {
        Input.SetKey(key, true);
        EngineLoop.Run(frames);
        Input.SetKey(key, false);
        EngineLoop.Run(30);
    }

    [Fact]
    public void RunGeneratesTheLevelJoinedByDoors()
    {
        SquareMovement player = Begin(1);
        DungeonGen dungeon = GameObject.Find("Dungeon Generator").GetComponent<DungeonGen>();
        Assert.Equal(dungeon.dungeonPrefs[0].roomsCount + 1, dungeon.rooms.Count);
        Room start = player.square.room;
        Assert.Equal(Room.State.beaten, start.state);
        Assert.Equal(6, start.wight);
        Assert.NotEmpty(start.neighbours);
        foreach (GameObject room in dungeon.rooms)
        {
            Assert.Contains(room.GetComponent<Room>().squares.Cast<Square>(), s => s && s.type == Square.Type.door);
        }
        Assert.DoesNotContain(EngineLoop.Log, line => line.Contains("Exception"));
    }

    [Fact]
    public void KeysMoveOneSquareAStepWallsStopAndDoorsLeadOn()
    {
        SquareMovement player = Begin(1);
        Square start = player.square;
        Hold(KeyCode.W, 1);
        Assert.Equal(start.yP, player.square);
        Room first = player.square.room;
        Hold(KeyCode.D, 120);
        Room next = player.square.room;
        Assert.NotEqual(first, next);
        Assert.NotEqual(Room.State.undiscovered, next.state);
        Assert.Equal(Room.State.discovered, first.state);
        Hold(KeyCode.W, 300);
        Assert.Equal(Square.Type.wall, player.square.yP.type);
        Assert.DoesNotContain(EngineLoop.Log, line => line.Contains("Exception"));
    }
}
