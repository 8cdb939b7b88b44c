using System.Linq;
using UnityEngine;
using Xunit;
using Hint = Tutorial.EventName;

// Jobs: low sanity drives the monsters mad; hints teach the player once; the pad of power turns hints off and on.
public class SanityTests
{
    /// <summary>
    /// Each test starts from a fresh player, so sanity, hints and buffs carry over from no other
    /// test.
    /// </summary>
    public SanityTests() => Game.NewPlayer();

    static SquareMovement Player => Game.Player.GetComponent<SquareMovement>();
    static PlayerNeeds Needs => Game.Player.GetComponent<PlayerNeeds>();

    // A monster's kind and whether it has gone mad (tinted green).
    static (CreatureType.Type type, bool mad) Madness(Monster monster) =>
        (monster.GetComponent<CreatureType>().type, monster.GetComponent<EnemyPortal>().render.GetComponent<DepthColoring>().extraColor == Color.green);

    // A run whose start room has a room of this kind beside it.
    static Room Beside(System.Func<Room, bool> kind)
    {
        // Tries seeds from 1 upward until the start room has a neighbour of this kind; the loop
        // has no other exit.
        for (int seed = 1; ; seed++)
        {
            Game.Begin(seed);
            Room room = Player.square.room.neighbours.FirstOrDefault(kind);
            if (room) return room;
        }
    }

    static Tutorial Tutorial => Game.Orange.GetComponent<MainGameLoop>().tutorial;

    /// <summary>
    /// The holders are searched with inactive children included, and Single throws unless exactly
    /// one holder has this name.
    /// </summary>
    static bool Shows(Hint name) => Tutorial.GetComponentsInChildren<EventHolder>(true).Single(h => h.name == name).renders[0].enabled;

    // A quiet room beside the start: no monsters to hurt the player, no hint of its own.
    static Room Quiet() => Beside(r => !Game.Markers(r) && !r.activateEventOnStart);

    static void Cross(Room from, Room to)
    {
        Game.Cross(from, to);
        Assert.Equal(to, Player.square.room);
    }

    // Enters the monster room with this sanity (the room change adds its own few points first), then flees.
    static (CreatureType.Type type, bool mad)[] Visit(Room start, Room room, int sanity)
    {
        Needs.senity = sanity;
        // Repeated visits to a monster room would wear the hearts down, so each visit starts
        // healed.
        Game.Player.GetComponent<Death>().Heal(3);
        Cross(start, room);
        var monsters = room.monsters.Select(Madness).ToArray();
        Cross(room, start);
        return monsters;
    }

    // Above 50 nobody goes mad; below 30 a madness can be kept (DungeonGen's world lists) and then strikes every
    // monster of its kind whenever sanity is 50 or below, whatever the recipe of the monster it came from.
    [Fact]
    public void LowSanityDrivesARoomsMonstersMadAndDeepMadnessStaysForLaterRooms()
    {
        Room room = Beside(Game.Markers);
        Room start = Player.square.room;
        DungeonGen dungeon = Game.Dungeon;
        // 60 plus the room change's few points stays above 50, so no monster may be mad.
        Assert.DoesNotContain(Visit(start, room, 60), m => m.mad);
        // Up to 30 visits at sanity 20 until one madness is kept; if none is kept, reading entry 0
        // below throws.
        for (int i = 0; i < 30 && dungeon.WorldInsenityMonsters.Count == 0; i++)
        {
            var monsters = Visit(start, room, 20);
            if (dungeon.WorldInsenityMonsters.Count > 0)
            {
                Assert.All(monsters.Where(m => m.type == dungeon.WorldInsenityMonsters[0]), m => Assert.True(m.mad));
            }
        }
        CreatureType.Type kept = dungeon.WorldInsenityMonsters[0];
        // Only visits that met a monster of the kept kind count, so it stops after three such
        // visits or 30 visits in all.
        for (int checks = 0, i = 0; checks < 3 && i < 30; i++)
        {
            // 40 plus the room change's points stays at or below 50 but is above the 30 needed to
            // keep a new madness.
            var monsters = Visit(start, room, 40).Where(m => m.type == kept).ToArray();
            Assert.All(monsters, m => Assert.True(m.mad));
            if (monsters.Length > 0) checks++;
        }
        Game.NoException();
    }

    [Fact]
    public void AHintShowsOnceAndADialogueTakesItDown()
    {
        Room next = Quiet();
        Room start = Player.square.room;
        Cross(start, next);
        Assert.True(Shows(Hint.RoomChange));
        // Escape opens the menu dialogue, which takes the hint down.
        Game.Hold(KeyCode.Escape, 1);
        Assert.False(Shows(Hint.RoomChange));
        Cross(next, start);
        // Coming back into the same room must not bring the hint a second time.
        Cross(start, next);
        Assert.False(Shows(Hint.RoomChange));
        Game.NoException();
    }

    // The first buff brings its hint a second later; the three hints of a trait the mind evokes show together,
    // taking down the hint before them.
    [Fact]
    public void TheFirstBuffAndAnEvokedTraitShowTheirHints()
    {
        Game.Begin();
        Needs.fullnes = 40;
        // Adding 0 still runs the need change that grants the first buff at fullness 40.
        Needs.Add(CollectableInfo.Name.fullnes, 0);
        // 70 frames cover the second's delay before the buff hint shows.
        EngineLoop.Run(70);
        Assert.True(Shows(Hint.FistBuff_Buffs));
        Game.Orange.GetComponent<Buffs>().AddRandomSenityBuff(BuffPage.BuffType.negative);
        EngineLoop.Run(1);
        Assert.True(Shows(Hint.onSpecialBuff) && Shows(Hint.onSpecialBuff2) && Shows(Hint.onSpecialBuff3));
        Assert.False(Shows(Hint.FistBuff_Buffs));
        Game.NoException();
    }

    // On a first run (no "tut" saved yet) the first combo turns the hints off.
    [Fact]
    public void ThePadComboTurnsHintsOffThenOnAfresh()
    {
        Room next = Quiet();
        Room start = Player.square.room;
        ControlsSettings controls = Game.Player.GetComponent<ControlsSettings>();
        PadOfPowerControl pad = Game.Orange.GetComponent<PadOfPowerControl>();
        Cross(start, next);
        Assert.True(Shows(Hint.RoomChange));
        Program.Play("CLJoy " + controls.shotDownC + " 1");
        // On the first combo "tut" is saved as 0: hints off.
        Assert.Equal(0, PlayerPrefs.GetInt("tut"));
        Assert.False(Shows(Hint.RoomChange));
        Assert.True(pad.padOfControlSymbol.activeSelf && pad.tutSymbol.activeSelf && pad.tutDisenableSymbol.activeSelf);
        Program.Play("CLJoy " + controls.shotDownC + " 1");
        Assert.Equal(1, PlayerPrefs.GetInt("tut"));
        Assert.True(pad.padOfControlSymbol.activeSelf && pad.tutSymbol.activeSelf);
        Assert.False(pad.tutDisenableSymbol.activeSelf);
        // Playing no input lets go of the pad, which hides its symbols.
        Program.Play("");
        Assert.False(pad.padOfControlSymbol.activeSelf || pad.tutSymbol.activeSelf);
        Cross(next, start);
        // Once hints are back on, the hint already seen shows again.
        Assert.True(Shows(Hint.RoomChange));
        Game.NoException();
    }
}
