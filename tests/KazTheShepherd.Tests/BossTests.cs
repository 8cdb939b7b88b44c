using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs: fight the boss and go deeper; die and see the best score kept; the score gate and the golden sheep.
public class BossTests
{
    static SquareMovement Player => Game.Player.GetComponent<SquareMovement>();
    static Action Actions => Game.Orange.GetComponent<Action>();
    /// <summary>
    /// The bar is the holder's first child; that child, not the holder, is what turns inactive once
    /// the boss dies.
    /// </summary>
    static MultipleHealthBar Bar => GameObject.Find("boss bar holder").transform.GetChild(0).GetComponent<MultipleHealthBar>();
    static string Hud(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;

    public BossTests() => Game.NewPlayer();

    // The level's boss room: its altar is still unused.
    static Room BossRoom() => Game.Dungeon.rooms.Select(r => r.GetComponent<Room>()).First(r => r.actionerRef && r.actionerRef.GetComponent<ActionerPleacer>() && r.actionerRef.name.StartsWith("altar"));

    // From a beaten neighbour the player walks into the boss room, then onto the altar's left action square.
    static Room Trap()
    {
        Room room = BossRoom();
        Square door = room.neighbours.SelectMany(n => n.squares.Cast<Square>()).First(s => s && s.type == Square.Type.door && s.neighbourRoom == room);
        // The neighbour is set beaten, and the depth colouring is redone from it, before the
        // player stands on its door.
        door.room.state = Room.State.beaten;
        Game.Dungeon.GetComponent<DungeonDepthColorignExec>().UpdateDeapthColoring(door.room);
        Player.Pleace(door);
        // Fifteen frames of the key toward the boss room carry the player through the door.
        Game.Hold(Game.Toward(door, room), 15);
        Assert.Equal(room, Player.square.room);
        // The player is put two squares left of the altar's square, so one frame of D then steps
        // him onto the square just left of it.
        Player.Pleace(room.actionerRef.GetComponent<ActionerPleacer>().square.xM.xM);
        Game.Hold(KeyCode.D, 1);
        return room;
    }

    // The monster stands still two squares right of the player; one shot a second (the player's rate) while it lives.
    static void Shoot(GameObject monster, System.Action afterEachShot = null)
    {
        // With its programs off, the monster stays on its square, so every shot goes along the
        // same row.
        foreach (EnemyExeciutioner exec in monster.GetComponent<EnemyPortal>().control.execs) exec.enabled = false;
        Player.Pleace(monster.GetComponent<SquareMovement>().square.xM.xM);
        // At most 30 shots; the loop ends as soon as the monster is destroyed.
        for (int shot = 0; shot < 30 && monster; shot++)
        {
            // One frame held, 30 frames after release inside Hold, and 30 more: 61 frames between
            // shots.
            Game.Hold(KeyCode.RightArrow, 1);
            EngineLoop.Run(30);
            afterEachShot?.Invoke();
        }
    }

    /// <summary>
    /// Each bar's sprite is named "left/top", as "18/18"; the numbers before the slash are summed,
    /// so bars of "18/18" and "7/18" give 25.
    /// </summary>
    static int BarFill => Bar.bars.Sum(b => int.Parse(b.GetComponent<SpriteRenderer>().sprite.name.Split('/')[0]));

    static void KillPlayer()
    {
        Death death = Game.Player.GetComponent<Death>();
        while (death.livePoints > 0) death.DemagePlayer();
        // One frame more, so the death at zero is handled.
        EngineLoop.Run(1);
    }

    [Fact]
    public void SteppingOnTheAltarTrapsThePlayerWithTheBossAndItsBar()
    {
        Game.Begin();
        Room room = BossRoom();
        // Copied first: entering destroys the neighbours, and the copy keeps the references to
        // check.
        Room[] neighbours = room.neighbours.ToArray();
        Trap();
        // Every neighbour is destroyed, while the level's list holds no destroyed room.
        Assert.All(neighbours, n => Assert.False(n));
        Assert.All(Game.Dungeon.rooms, r => Assert.True(r));
        // The boss room's doors are gone, so the fight cannot be left.
        Assert.DoesNotContain(room.squares.Cast<Square>(), s => s && s.type == Square.Type.door);
        Assert.True(room.bossFightActive);
        Assert.Equal(1, Game.Dungeon.currnetLvl);
        Assert.Equal("boss music", Game.Orange.GetComponent<AudioSource>().clip.name);
        Monster boss = Assert.Single(room.monsters);
        Assert.StartsWith("black ram", boss.name);
        Assert.True(Bar.gameObject.activeInHierarchy);
        Assert.Equal(Bar, boss.GetComponent<Death>().bar);
        Assert.All(Bar.bars, b => Assert.Equal("18/18", b.GetComponent<SpriteRenderer>().sprite.name));
        Game.NoException();
    }

    [Fact]
    public void TheBossesDeathClearsTheLevelOnceAndTheNextGrowsFromTheBossRoom()
    {
        Game.Begin();
        Room room = Trap();
        GameObject boss = room.monsters[0].gameObject;
        Game.Orange.GetComponent<Buffs>().AddBuff(Buffs.Name.ambitious);
        PlayerNeeds needs = Game.Player.GetComponent<PlayerNeeds>();
        needs.Add(CollectableInfo.Name.senity, -90);
        int sanity = needs.senity, fill = BarFill;
        Shoot(boss, () =>
        {
            // After the killing shot there is no bar left to compare.
            if (!boss) return;
            // Each shot that does not kill lowers the fill below the last one read.
            Assert.True(BarFill < fill);
            fill = BarFill;
        });
        Assert.False(boss);
        Assert.False(Bar.gameObject.activeInHierarchy);
        // Only the boss room is left of the beaten level.
        Assert.Equal(new[] { room.gameObject }, Game.Dungeon.rooms);
        Assert.Equal("Lvl 2", GameObject.Find("level").GetComponent<Text>().text);
        Assert.Equal("Score 2", Hud("score"));
        Assert.Equal(sanity + 30, needs.senity); // the ambitious buff's lift for one finished level
        // The journal and the queue are counted together, since some of the offers may still wait
        // their turn.
        Assert.Equal(3, Actions.jurnal.Concat(Actions.actionsQueaue).Count(a => a == Action.Name.giveNewSkillInit));
        EngineLoop.Run(300);
        // The second level (index 1) grows from the boss room: its rooms count plus that room.
        Assert.Equal(1 + Game.Dungeon.dungeonPrefs[1].roomsCount, Game.Dungeon.rooms.Count);
        Assert.Equal(room.gameObject, Game.Dungeon.rooms[0]);
        Assert.NotEmpty(room.neighbours);
        // The new level has a boss room of its own.
        Assert.NotEqual(room, BossRoom());
        Game.NoException();
    }

    // "Try again" is clicked as the program clicks: the mouse to the button, then a click of the left button.
    [Fact]
    public void ThePlayersDeathSavesTheBestScoreShowsTheDeathScreenAndTryAgainStartsANewRun()
    {
        Game.Begin();
        Assert.Equal("Best 0", Hud("best score"));
        KillPlayer();
        Assert.False(Game.Player);
        // The best score is written at the death itself, before the death screen shows.
        Assert.Equal(1, PlayerPrefs.GetInt("bestScore"));
        // The screen is still hidden after 110 frames and shown by 130.
        EngineLoop.Run(110);
        Assert.False(Actions.deathScreen.activeSelf);
        EngineLoop.Run(20);
        Assert.True(Actions.deathScreen.activeSelf);
        Assert.True(Actions.deathButtons.activeSelf);
        Assert.Null(GameObject.Find("score"));
        Assert.Equal("game over music", Game.Orange.GetComponent<AudioSource>().clip.name);
        Vector3 button = GameObject.Find("try again").transform.position;
        // Invariant, so the coordinates are written with a dot whatever the culture.
        Program.Play(FormattableString.Invariant($"mouse {button.x} {button.y}"));
        Program.Play("click 0");
        EngineLoop.Run(240);
        Assert.True(Game.Player);
        Assert.Equal("Best 1", Hud("best score"));
        Assert.Equal("Score 1", Hud("score"));
    }

    // The pad moves the gate a step a press, on two lines of the program as well; a death keeps the better best
    // score, and gold comes once that reaches the gate.
    [Fact]
    public void GoldComesOnceTheBestScoreReachesTheGateThePadMoves()
    {
        PlayerPrefs.SetInt("bestScore", 3);
        Game.Begin();
        // Four presses from none put the gate at 4, above the kept best of 3.
        for (int i = 0; i < 4; i++) Program.Play("CLJoy Skill2 1");
        Assert.Equal(4, PlayerPrefs.GetInt("scoreGate"));
        KillPlayer();
        Assert.Equal(3, PlayerPrefs.GetInt("bestScore"));
        // A best of 3 under a gate of 4 gives no gold.
        Assert.Equal(0, PlayerPrefs.GetInt("gold"));
        Game.Begin();
        // One press the other way brings the gate down to 3, which the best score reaches.
        Program.Play("CLJoy Skill1 1");
        KillPlayer();
        Assert.Equal(1, PlayerPrefs.GetInt("gold"));
    }

    // In each corner of the start room a level 2 hydra dies beside just two free squares: it parts into two
    // hydras of level 1, one on each.
    [Fact]
    public void AKilledHydraPartsIntoTwoOfALevelLessEachOnASquareOfItsOwn()
    {
        Game.Begin();
        Room room = Player.square.room;
        Player.Pleace(room.squares[2, 2]);
        GameObject prefab = Game.Dungeon.bossesManager.transform.GetChild(0).GetComponent<Boss>().prefs[0];
        // Each corner square lies one in from the walls.
        foreach (Square corner in new[] { room.squares[1, 1], room.squares[room.wight - 2, 1], room.squares[1, room.hight - 2], room.squares[room.wight - 2, room.hight - 2] })
        {
            GameObject hydra = corner.SpawnMonster(prefab);
            EngineLoop.Run(1);
            // Raised to 2 before it is destroyed, so its death parts it.
            hydra.GetComponent<MultiheadedSheep>().sheepLvl = 2;
            UnityEngine.Object.Destroy(hydra);
            EngineLoop.Run(1);
            MultiheadedSheep[] parts = corner.neighbours.Where(s => s.objOnIt && s.objOnIt.GetComponent<MultiheadedSheep>()).Select(s => s.objOnIt.GetComponent<MultiheadedSheep>()).ToArray();
            Assert.Equal(2, parts.Length);
            Assert.All(parts, part => Assert.Equal(1, part.sheepLvl));
            foreach (MultiheadedSheep part in parts)
            {
                // Parts are brought to level 0 before they go, so removing them leaves no new
                // hydras beside the next corner.
                part.sheepLvl = 0;
                UnityEngine.Object.Destroy(part.gameObject);
            }
            EngineLoop.Run(1);
        }
        Game.NoException();
    }

    // Killed as a bullet kills it (SquareMovement.ApplyDamage); fleeing first (Disactivate) would give nothing.
    static BuffPage KillGoldenSheep(Room room)
    {
        Buffs buffs = Game.Orange.GetComponent<Buffs>();
        GameObject sheep = room.goldenSheep;
        Assert.Contains(sheep.GetComponent<Monster>(), room.monsters);
        int count = buffs.buffs.Count;
        sheep.GetComponent<CreatureType>().Demage(Game.Player.transform.position, 0, null, null, false);
        EngineLoop.Run(1);
        Assert.False(sheep);
        Assert.Equal(count + 1, buffs.buffs.Count);
        // The buff just added is the last in the list.
        return buffs.GetBuffPage(buffs.buffs.Last());
    }

    // Each golden sheep of the run (up to three) gives one of the Buffs Holder's set, for good.
    [Fact]
    public void WithGoldGoldenSheepComeAndEachOnesDeathGivesAPermanentBuff()
    {
        // One gold lets golden sheep appear.
        PlayerPrefs.SetInt("gold", 1);
        // Set in setup, before the first frame, so the whole first level is generated with it.
        Game.Begin(1, () => Game.Dungeon.goldenSheepChance = 100);
        var set = GameObject.Find("Buffs Holder").GetComponent<SetOfBuffs>().buffs;
        for (int sheep = 0; sheep < 2; sheep++)
        {
            // The first sheep is in the room next to the start; the second is in a room not yet
            // entered.
            Room room = sheep == 0 ? Game.EnterNextRoom() : Game.Dungeon.rooms.Select(r => r.GetComponent<Room>()).First(r => r.state == Room.State.undiscovered);
            if (sheep == 1) room.SpawnMonsters(); // what entering it does
            EngineLoop.Run(1);
            BuffPage page = KillGoldenSheep(room);
            Assert.Equal("Golden Sheep", page.inducer);
            Assert.Equal(BuffPage.BuffState.permanent, page.state);
            Assert.Contains(page.name, set);
            set.Remove(page.name); // the next one draws a buff the player has not got yet
        }
        Game.NoException();
    }
}
