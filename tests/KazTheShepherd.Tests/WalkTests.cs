/*
 * Checks that a new run builds a level of connected rooms and that key presses move the player
 * square by square. Begin starts a run and returns the player's SquareMovement.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Job: a run begins, its level is generated, and the player walks the dungeon.
public class WalkTests
{
    public WalkTests() => Game.NewPlayer();

    static SquareMovement Begin()
    {
        Game.Begin();
        return Game.Player.GetComponent<SquareMovement>();
    }

    [Fact]
    public void RunGeneratesTheLevelJoinedByDoors()
    {
        SquareMovement player = Begin();
        DungeonGen dungeon = Game.Dungeon;
        // A level has one room more than the first pref's roomsCount.
        Assert.Equal(dungeon.dungeonPrefs[0].roomsCount + 1, dungeon.rooms.Count);
        Room start = player.square.room;
        Assert.Equal(Room.State.beaten, start.state);
        Assert.Equal(6, start.wight);
        Assert.NotEmpty(start.neighbours);
        foreach (GameObject room in dungeon.rooms)
        {
            // Every room has at least one door square.
            Assert.Contains(room.GetComponent<Room>().squares.Cast<Square>(), s => s && s.type == Square.Type.door);
        }
        Game.NoException();
    }

    [Fact]
    public void LevelBuildsWhatItsRoomsAllowAndMazeWallsKeepTheMap()
    {
        // The setup callback asks for 100 rooms. Afterwards the pref reads between 8 and 99, and
        // the room count follows that stored value.
        Game.Begin(1, () => Game.Dungeon.dungeonPrefsHolder.transform.GetChild(0).GetComponent<DungeonPref>().roomsCount = 100);
        DungeonGen dungeon = Game.Dungeon;
        Assert.InRange(dungeon.dungeonPrefs[0].roomsCount, 8, 99);
        Assert.Equal(dungeon.dungeonPrefs[0].roomsCount + 1, dungeon.rooms.Count);
        Game.NoException();
        // A maze wall that runs into another takes back only its own last piece.
        MapHolder map = Game.Orange.GetComponent<MapHolder>();
        // A fixed seed makes the maze layout repeat on every run.
        Random.InitState(3);
        GameObject.Find("maze generator").GetComponent<MazeGenerator>().Generate(12);
        EngineLoop.Run(1);
        foreach (MapHolder.Block block in map.blocks)
        {
            // Every wall block has a body, and its ground square is typed wall.
            if (block.type == MapHolder.BlockType.wall) Assert.True(block.body && block.ground.GetComponent<Square>().type == Square.Type.wall);
        }
        Game.NoException();
    }

    [Fact]
    public void KeysMoveOneSquareAStepWallsStopAndDoorsLeadOn()
    {
        SquareMovement player = Begin();
        Square start = player.square;
        // One frame of W moves exactly one square up, to yP.
        Game.Hold(KeyCode.W, 1);
        Assert.Equal(start.yP, player.square);
        Room first = player.square.room;
        Room next = Game.EnterNextRoom();
        Assert.NotEqual(first, next);
        Assert.NotEqual(Room.State.undiscovered, next.state);
        // Leaving a room marks it discovered.
        Assert.Equal(Room.State.discovered, first.state);
        // Holding W for 300 frames ends with the player stopped under a wall square.
        Game.Hold(KeyCode.W, 300);
        Assert.Equal(Square.Type.wall, player.square.yP.type);
        Game.NoException();
    }
}
