/*
 * Tests monster rooms and combat. Most tests find a run whose start room borders an open room with
 * spawn markers, cross into it so that it spawns, then often clear it and stage their own roster
 * monsters beside the centred player, with programs off unless turned on. A shot is one press of
 * an arrow key along a row or column. Every test ends by checking the engine log for exceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs: rooms spawn their monsters, monsters act, the player shoots, creatures are hurt and die,
// a cleared room opens.
public class MonsterTests
{
    public MonsterTests() => Game.NewPlayer();

    /// <summary>
    /// Zero only before the first search; afterwards it holds the seed last found, so the next
    /// search rebuilds that run first instead of starting again from 1.
    /// </summary>
    static int seed;

    static SquareMovement Player => Game.Player.GetComponent<SquareMovement>();

    static int Hearts => Game.Player.GetComponent<Death>().livePoints;

    /// <summary>
    /// True when no square inside the outer ring is a wall; for a room 7 wide, columns 1 to 5 are
    /// checked.
    /// </summary>
    static bool Open(Room room)
    {
        for (int i = 1; i < room.wight - 1; i++)
            for (int j = 1; j < room.hight - 1; j++)
                if (room.squares[i, j].type == Square.Type.wall) return false;
        return true;
    }

    // A run whose start room has an open monster room beside it (and more rooms beyond).
    static Room FindMonsterRoom()
    {
        // Tries seeds in turn, with no limit, and returns at the first run that fits.
        for (seed = seed == 0 ? 1 : seed; ; seed++)
        {
            Game.Begin(seed);
            // Spawn markers mean the room has not spawned yet; more than one neighbour means a
            // room lies beyond it, which the door test needs as an undiscovered neighbour.
            Room room = Player.square.room.neighbours.FirstOrDefault(r => Game.Markers(r) && Open(r) && r.neighbours.Count > 1);
            if (room) return room;
        }
    }

    static Room EnterMonsterRoom()
    {
        Room room = FindMonsterRoom();
        Game.Cross(Player.square.room, room);
        return room;
    }

    // The room's own monsters go; the player stands in the middle.
    static Square Clear(Room room)
    {
        // The list is copied because a dying monster leaves room.monsters; the frame lets the
        // destroys happen before the player moves to the centre, e.g. [4, 3] in a room 9 by 7.
        foreach (Monster monster in room.monsters.ToArray()) Object.Destroy(monster.gameObject);
        EngineLoop.Run(1);
        Player.Pleace(room.squares[room.wight / 2, room.hight / 2]);
        return Player.square;
    }

    [Fact]
    public void EnteringAMonsterRoomSpawnsItsMonstersAndLocksTheWayOn()
    {
        Room room = FindMonsterRoom();
        int markers = room.squares.Cast<Square>().Count(s => s && s.type == Square.Type.spawn);
        Game.Cross(Player.square.room, room);
        Assert.Equal(room, Player.square.room);
        Assert.Equal(Room.State.active, room.state);
        Assert.Equal(markers, room.monsters.Count);
        Assert.All(room.monsters, m => Assert.Equal(m.gameObject, m.GetComponent<SquareMovement>().square.objOnIt));
        Assert.False(Game.Markers(room));
        // The door towards an undiscovered neighbour stays shut while the room is active: 30
        // frames of walking into it leave the player inside and that room still undiscovered.
        Room next = room.neighbours.First(r => r.state == Room.State.undiscovered);
        Square door = room.squares.Cast<Square>().First(s => s && s.type == Square.Type.door && s.neighbourRoom == next);
        Player.Pleace(door);
        Game.Hold(Game.Toward(door, next), 30);
        Assert.Equal(room, Player.square.room);
        Assert.Equal(Room.State.undiscovered, next.state);
        Game.NoException();
    }

    [Fact]
    public void ABulletKillsAOneLifeMonsterAndTheLastDeathBeatsTheRoom()
    {
        Room room = EnterMonsterRoom();
        GameObject sheep = Game.Spawn("sheep", room.GetRandomSquare());
        foreach (Monster other in room.monsters.ToArray()) if (other.gameObject != sheep) Object.Destroy(other.gameObject);
        EngineLoop.Run(1);
        Assert.Equal(Room.State.active, room.state);
        // With the other monsters gone, the sheep's death is the room's last; it stands just right
        // of the player, so one right-arrow press kills it.
        Player.Pleace(sheep.GetComponent<SquareMovement>().square.xM);
        Game.Hold(KeyCode.RightArrow, 1);
        Assert.False(sheep);
        Assert.Empty(room.monsters);
        Assert.Equal(Room.State.beaten, room.state);
        Assert.All(room.doors, d => Assert.Equal(Square.Type.door, d.type));
        Assert.Contains(EngineLoop.Objects, o => o.name == "bone(Clone)");
        EngineLoop.Run(60);
        Assert.Contains("Choose new skill:", GameObject.Find("Text").GetComponent<UnityEngine.UI.Text>().text);
        Game.NoException();
    }

    [Fact]
    public void AMonsterWithLivesLosesOnePerHit()
    {
        Square at = Clear(EnterMonsterRoom());
        GameObject ram = Game.Spawn("ram", at.xP.xP);
        int lives = ram.GetComponent<Death>().livePoints;
        Game.Hold(KeyCode.RightArrow, 1);
        Assert.Equal(lives - 1, ram.GetComponent<Death>().livePoints);
        Assert.Equal(CreatureType.Type.bullet, ram.GetComponent<Monster>().lastDamageType);
        // Hold's 30 frames plus these 60 space the shots for the player's fire rate; still alive
        // after two hits, the ram began with at least three lives.
        EngineLoop.Run(60);
        Game.Hold(KeyCode.RightArrow, 1);
        Assert.Equal(lives - 2, ram.GetComponent<Death>().livePoints);
        Assert.True(ram);
        Game.NoException();
    }

    // Against a wall the knock-back cannot part them: the touch lasts, the immunity keeps it to one hit.
    [Fact]
    public void ContactCostsAHeartOncePerTouchWithAKnockBack()
    {
        Room room = EnterMonsterRoom();
        Clear(room);
        // The first row from 2 to hight - 3 whose right border square is a wall, not a door (rows
        // 2 to 4 when hight is 7); walking right from column wight - 3 puts the player against it.
        int row = Enumerable.Range(2, room.hight - 4).First(j => room.squares[room.wight - 1, j].type == Square.Type.wall);
        Player.Pleace(room.squares[room.wight - 3, row]);
        Game.Hold(KeyCode.D, 30);
        int hearts = Hearts;
        GameObject ram = Game.Spawn("ram", Player.square.yP);
        int lives = ram.GetComponent<Death>().livePoints;
        // Moving the ram onto the player's square makes the touch; after the lost heart, 20 more
        // frames of touching still cost only that one heart.
        ram.GetComponent<SquareMovement>().Move(Player.square);
        for (int frame = 0; frame < 60 && Hearts == hearts; frame++) EngineLoop.Run(1);
        Assert.Equal(SquareMovement.State.pushed, Player.state);
        EngineLoop.Run(20);
        Assert.Equal(hearts - 1, Hearts);
        Assert.Equal(lives - 1, ram.GetComponent<Death>().livePoints);
        Game.NoException();
    }

    [Fact]
    public void AChasingProgramBringsTheMonsterNearer()
    {
        Room room = EnterMonsterRoom();
        Square at = Clear(room);
        // The empty square farthest from the centre; the farmer must end more than 3 units nearer.
        Square far = room.squares.Cast<Square>().Where(s => s && s.type == Square.Type.empty).OrderByDescending(s => Vector2.Distance(s.transform.position, at.transform.position)).First();
        GameObject farmer = Game.Spawn("farmer", far, true);
        float before = Vector2.Distance(farmer.transform.position, Game.Player.transform.position);
        EngineLoop.Run(240);
        Assert.True(Vector2.Distance(farmer.transform.position, Game.Player.transform.position) < before - 3);
        Game.NoException();
    }

    [Fact]
    public void ALinedUpShooterFiresAtThePlayer()
    {
        Square at = Clear(EnterMonsterRoom());
        int hearts = Hearts;
        GameObject alpaca = Game.Spawn("alpaca", at.yM.yM.yM);
        // Only the alpaca's first program is on, and its shot from three squares below costs
        // exactly one heart.
        alpaca.GetComponent<EnemyPortal>().control.execs[0].enabled = true;
        for (int frame = 0; frame < 180 && Hearts == hearts; frame++) EngineLoop.Run(1);
        Assert.Equal(hearts - 1, Hearts);
        Game.NoException();
    }

    // The player's bullet passes beside the alpaca, above it and to its left (on its first step it is still
    // lifted, as it leaves his hand): the dodge program steps away from its line.
    [Fact]
    public void TheAlpacaDodgesAwayFromABulletPassingBesideIt()
    {
        Square at = Clear(EnterMonsterRoom());
        GameObject alpaca = Game.Spawn("alpaca", at.xP.xP);
        Square square = alpaca.GetComponent<SquareMovement>().square;
        EnemyExeciutioner dodge = alpaca.GetComponent<EnemyPortal>().control.execs[1];
        // From one up and one left of the alpaca a rightward shot passes over the square above it,
        // so the dodge goes down; from one left and two down an upward shot passes its left, so
        // the dodge goes right.
        foreach ((Square from, KeyCode key, Square beside, Square away) in new[] { (square.yP.xM, KeyCode.RightArrow, square.yP, square.yM), (square.xM.yM.yM, KeyCode.UpArrow, square.xM, square.xP) })
        {
            Player.Pleace(from);
            Input.SetKey(key, true);
            for (int frame = 0; frame < 10 && beside.type != Square.Type.bullet; frame++) EngineLoop.Run(1);
            Input.SetKey(key, false);
            // The dodge program's square, the bullet's square and an empty move list are set by
            // hand and the choice is called directly, so only the chosen square is tested.
            dodge.square = square;
            dodge.squareRef = beside;
            dodge.possibleMoves.Clear();
            dodge.GetComponent<EnemyActioner>().Action(EnemyActioner.ActionName.PM_choseDodgeSquare);
            Assert.Equal(new[] { away }, dodge.possibleMoves);
            EngineLoop.Run(60);
        }
        Game.NoException();
    }

    // The wolf's hunt: the sheep that has left its range is no longer its prey.
    [Fact]
    public void AWolfHuntsOnlyTheSheepInItsRange()
    {
        Room room = EnterMonsterRoom();
        Square at = Clear(room);
        // The sheep stands two squares right of the wolf, within range.
        GameObject wolf = Game.Spawn("wolf", at.yP);
        GameObject sheep = Game.Spawn("sheep", at.yP.xP.xP);
        EnemyExeciutioner hunt = wolf.GetComponent<EnemyPortal>().control.execs[0];
        hunt.GetComponent<EnemyActioner>().Action(EnemyActioner.ActionName.target_creatureInRange);
        Assert.Equal(sheep, hunt.target);
        Square far = room.squares.Cast<Square>().Where(s => s && s.type == Square.Type.empty).OrderByDescending(s => Vector2.Distance(s.transform.position, at.transform.position)).First();
        // Moved to the farthest empty square; one frame later the same action finds no target.
        sheep.GetComponent<SquareMovement>().Pleace(far);
        EngineLoop.Run(1);
        hunt.GetComponent<EnemyActioner>().Action(EnemyActioner.ActionName.target_creatureInRange);
        Assert.False(hunt.target);
        Game.NoException();
    }

    [Fact]
    public void FleeingResetsTheRoomAndComingBackSpawnsAgain()
    {
        Room room = EnterMonsterRoom();
        Room start = Game.Dungeon.rooms[0].GetComponent<Room>();
        Monster[] first = room.monsters.ToArray();
        Game.Cross(room, start);
        Assert.Equal(start, Player.square.room);
        // Fleeing makes the room undiscovered again, destroys its monsters and puts back one spawn
        // marker for each.
        Assert.Equal(Room.State.undiscovered, room.state);
        Assert.All(first, m => Assert.False(m));
        Assert.Equal(first.Length, room.squares.Cast<Square>().Count(s => s && s.type == Square.Type.spawn));
        Game.Cross(start, room);
        Assert.Equal(Room.State.active, room.state);
        Assert.Equal(first.Length, room.monsters.Count);
        Assert.DoesNotContain(room.monsters, m => first.Contains(m));
        Game.NoException();
    }

    [Fact]
    public void TheShepherdHerdsTheSheepAndHisThrownHatMakesAnotherShepherd()
    {
        Square at = Clear(EnterMonsterRoom());
        GameObject shepherd = Game.Spawn("farmer", at.yM.yM);
        GameObject sheep = Game.Spawn("sheep", at.yM.yM.yM);
        GameObject farmer = Game.Spawn("farmer", at.yP.yP);
        EnemyExecHolder program = shepherd.GetComponent<EnemyPortal>().control;
        // Setting the type and calling becomeShapheard directly puts the hat on.
        shepherd.GetComponent<CreatureType>().type = CreatureType.Type.shapheard;
        program.execs[0].GetComponent<EnemyActioner>().Action(EnemyActioner.ActionName.becomeShapheard);
        Assert.True(shepherd.GetComponent<MagicHat>().DoesItHaveHatOn());
        SquareMovement herd = shepherd.GetComponent<SquareMovement>();
        float x = sheep.transform.position.x;
        herd.Move(herd.square.xM);
        EngineLoop.Run(60);
        Assert.True(sheep.transform.position.x < x - 1);
        // Throwing the hat makes the other farmer a shepherd at once and leaves the thrower
        // hatless, but the hat is on the farmer only after 120 frames.
        program.execs[1].GetComponent<EnemyActioner>().Action(EnemyActioner.ActionName.throwHat);
        Assert.Equal(CreatureType.Type.shapheard, farmer.GetComponent<CreatureType>().type);
        Assert.False(program.execs[1].GetComponent<EnemyConditioner>().Condition(EnemyConditioner.ConditionName.DoesItHasHatOn));
        Assert.False(farmer.GetComponent<MagicHat>().DoesItHaveHatOn());
        EngineLoop.Run(120);
        Assert.True(farmer.GetComponent<MagicHat>().DoesItHaveHatOn());
        Game.NoException();
    }
}
