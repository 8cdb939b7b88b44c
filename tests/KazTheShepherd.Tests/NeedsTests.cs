/*
 * Tests the player's needs, buffs and day count. Begin starts a run and stores the needs and buffs
 * components in static fields, so every test calls it first. Rooms raises the room-change event
 * directly, letting tests count rooms without walking; Set writes a stat and then adds nothing to
 * it, which makes the needs react to the new value. The buff-icon tests open the menu and point
 * the mouse at the first icon.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs: needs change as the player goes, buffs come and go and do what they say, days pass.
public class NeedsTests
{
    public NeedsTests() => Game.NewPlayer();

    const CollectableInfo.Name Fullness = CollectableInfo.Name.fullnes, Sanity = CollectableInfo.Name.senity, Stamina = CollectableInfo.Name.stamina;
    /// <summary>
    /// Filled by Begin for each run's scene.
    /// </summary>
    static PlayerNeeds needs;
    static Buffs buffs;

    static void Begin()
    {
        Game.Begin();
        needs = Game.Player.GetComponent<PlayerNeeds>();
        buffs = Game.Orange.GetComponent<Buffs>();
    }

    // As PlayerMovement does on entering a room.
    static void Rooms(int count)
    {
        for (int i = 0; i < count; i++) needs.EventHandler(PlayerNeeds.Event.roomChange);
    }

    // Opens the menu after a room and points at the first buff icon.
    static void PointAtTheBuffIcon()
    {
        // Escape opens the menu; the waits give it and the hover time to take effect, with the
        // mouse put on the first icon's screen point.
        Rooms(1);
        Game.Hold(KeyCode.Escape, 1);
        EngineLoop.Run(120);
        Input.SetMousePosition(Camera.main.WorldToScreenPoint(buffs.bodys[0].transform.position));
        EngineLoop.Run(60);
    }

    static void Set(CollectableInfo.Name stat, int value)
    {
        // Any stat besides fullness and stamina is taken as sanity.
        if (stat == Fullness) needs.fullnes = value;
        else if (stat == Stamina) needs.stamina = value;
        else needs.senity = value;
        // Adding 0 leaves the value as set but runs the needs' reaction, such as adding or
        // removing threshold buffs.
        needs.Add(stat, 0);
    }

    [Fact]
    public void WalkingIntoARoomLowersTheNeedsOnTheHud()
    {
        Begin();
        // From 80 sanity, one room leaves fullness and stamina at 95 and sanity at 85, and the HUD
        // texts and the stamina bar's sprite follow.
        needs.senity = 80;
        Game.EnterNextRoom();
        Assert.Equal(95, needs.fullnes);
        Assert.Equal(95, needs.stamina);
        Assert.Equal(85, needs.senity);
        Assert.Equal("95", needs.fullnesText.text);
        Assert.Equal("85", needs.senityText.text);
        Assert.Equal("stamina bar17", needs.staminaBar.GetComponent<SpriteRenderer>().sprite.name);
        Rooms(1);
        // A second room, then 40 frames, brings up the floating minus, plus and fullness icons.
        EngineLoop.Run(40);
        Assert.Contains(EngineLoop.Objects, o => o.name == "minus(Clone)");
        Assert.Contains(EngineLoop.Objects, o => o.name == "plus(Clone)");
        Assert.Contains(EngineLoop.Objects, o => o.name == "fullnes icon(Clone)");
        Game.NoException();
    }

    [Fact]
    public void PointingAtABuffIconNamesItAndAClickDescribesIt()
    {
        Begin();
        buffs.AddBuff(Buffs.Name.indigestion);
        PointAtTheBuffIcon();
        UnityEngine.UI.Text box = GameObject.Find("Text").GetComponent<UnityEngine.UI.Text>();
        Assert.StartsWith("Indigestion", box.text);
        Input.SetMouseButton(0, true);
        EngineLoop.Run(1);
        Input.SetMouseButton(0, false);
        EngineLoop.Run(200);
        Assert.Contains("Rooms till cure - 4.", box.text);
        Assert.Contains("This buff is negative.", box.text);
        Game.NoException();
    }

    // A description's blank lines part its variants: it shows its first part and one variant, the last one too.
    [Theory]
    [InlineData("Food sits badly.|Eating costs sanity.")]
    [InlineData("Food sits badly.|Eating costs sanity.|It hurts.")]
    public void ABuffsDescriptionShowsItsFirstPartAndOneVariant(string parts)
    {
        Begin();
        buffs.AddBuff(Buffs.Name.indigestion);
        // Each | becomes a blank entry: "A|B" gives "A||B", split into A, an empty string and B,
        // so A is the first part and B the only variant.
        buffs.GetBuffPage(Buffs.Name.indigestion).des = parts.Replace("|", "||").Split('|').ToList();
        PointAtTheBuffIcon();
        Input.SetMouseButton(0, true);
        EngineLoop.Run(1);
        Input.SetMouseButton(0, false);
        EngineLoop.Run(300);
        // The first part must appear once, exactly one variant must appear, and that variant only
        // once.
        string text = string.Join("\n", GameObject.Find("Text").GetComponent<Texts>().texts);
        string[] variants = parts.Split('|').Skip(1).ToArray();
        Assert.Single(text.Split("Food sits badly.").Skip(1));
        Assert.Single(variants, variant => text.Contains(variant));
        Assert.Single(variants.SelectMany(variant => text.Split(variant).Skip(1)));
        Game.NoException();
    }

    // The red pulse of low health runs between nothing and its top, and a lower top brings it down.
    [Fact]
    public void TheRedPulseOfLowHealthFallsUnderALowerTop()
    {
        Begin();
        Death death = Game.Player.GetComponent<Death>();
        Hunger hunger = Game.Orange.GetComponent<Hunger>();
        // The health skill gives four hearts; three hits leave one and the pulse climbs to its
        // top, then two healed and one lost leave two and a top of 0.2.
        Game.Orange.GetComponent<PlayerSkills>().LevelSkill(PlayerSkills.Skill.health);
        Assert.Equal(4, death.livePoints);
        for (int i = 0; i < 3; i++) death.DemagePlayer();
        for (int frame = 0; frame < 600 && hunger.redShader < hunger.redShaderMax; frame++) EngineLoop.Run(1);
        EngineLoop.Run(10);
        death.Heal(2);
        death.DemagePlayer();
        Assert.Equal(0.2f, hunger.redShaderMax, 3);
        for (int frame = 0; frame < 1800 && hunger.redShader > hunger.redShaderMax; frame++) EngineLoop.Run(1);
        EngineLoop.Run(120);
        // The pulse must settle within 0.02 of the range from nothing to the new top of 0.2.
        Assert.InRange(hunger.redShader, -0.02f, 0.22f);
    }

    [Theory]
    [InlineData("", 5, 0)]
    [InlineData("hungry", 0, 0)]
    [InlineData("sleepy", -5, 0)]
    [InlineData("feerOfTheDark", -6, 0)] // with the fear page's own -1
    [InlineData("starving", 5, 1)]
    public void ARoomMovesSanityByHungerSleepAndTheDarkAndStarvingCostsAHeart(string buff, int sanity, int hearts)
    {
        Begin();
        needs.senity = 80;
        if (buff != "") buffs.AddBuff(Enum.Parse<Buffs.Name>(buff));
        needs.eventMods.ForEach(mod => mod.evoker = false); // no random sanity buff on top
        int lives = needs.GetComponent<Death>().livePoints;
        Rooms(1);
        // Each case starts at 80 sanity, so the row's number is the one room's change; only
        // starving also costs a heart.
        Assert.Equal(80 + sanity, needs.senity);
        Assert.Equal(lives - hearts, needs.GetComponent<Death>().livePoints);
    }

    [Theory]
    [InlineData(Fullness, 50, Buffs.Name.hungry, 71)]
    [InlineData(Fullness, 20, Buffs.Name.starving, 31)]
    [InlineData(Stamina, 30, Buffs.Name.sleepy, 51)]
    [InlineData(Sanity, 69, Buffs.Name.sad, 81)]
    [InlineData(Sanity, 39, Buffs.Name.depressed, 51)]
    [InlineData(Sanity, 9, Buffs.Name.insain, 21)]
    public void EachThresholdAddsItsBuffIconAndCrossingBackRemovesIt(CollectableInfo.Name stat, int at, Buffs.Name buff, int back)
    {
        Begin();
        // One above the threshold there is no buff; at it, the buff and its icon come; the buff
        // then stays up to one below the way back and goes at it. For fullness, hungry comes at 50
        // and stays until 71.
        Set(stat, at + 1);
        Assert.False(buffs.DoesItHasBuff(buff));
        Set(stat, at);
        Assert.True(buffs.DoesItHasBuff(buff));
        Assert.Contains(buffs.bodys, icon => icon.GetComponent<BuffIcon>().myBuffPage.name == buff);
        Set(stat, back - 1);
        Assert.True(buffs.DoesItHasBuff(buff));
        Set(stat, back);
        Assert.False(buffs.DoesItHasBuff(buff));
        Assert.DoesNotContain(buffs.bodys, icon => icon.GetComponent<BuffIcon>().myBuffPage.name == buff);
    }

    // The Christmas spirit's buff brings its spirit back in each room while it lasts, and no more once it is gone.
    [Fact]
    public void TheChristmasSpiritComesBackOnlyWhileItsBuffLasts()
    {
        Begin();
        // Finds the spirit's clone, or null once it is destroyed.
        Func<GameObject> spirit = () => EngineLoop.Objects.FirstOrDefault(o => o && o.name == "christmas spirit(Clone)");
        buffs.AddBuff(Buffs.Name.christmasSpirit);
        EngineLoop.Run(1);
        UnityEngine.Object.Destroy(spirit());
        EngineLoop.Run(1);
        // With the spirit destroyed, the next room brings it back while the buff lasts; after
        // DeBuff and another destroy, a room brings none.
        Rooms(1);
        EngineLoop.Run(1);
        Assert.NotNull(spirit());
        buffs.DeBuff(Buffs.Name.christmasSpirit);
        UnityEngine.Object.Destroy(spirit());
        EngineLoop.Run(1);
        Rooms(1);
        EngineLoop.Run(1);
        Assert.Null(spirit());
        Game.NoException();
    }

    // The buff after a cured one counts that room too.
    [Fact]
    public void BuffsCountDownTheirRoomsThenAreCuredOrStayAndEachCountsEveryRoom()
    {
        Begin();
        BuffPage cured = buffs.GetBuffPage(Buffs.Name.indigestion), stays = buffs.GetBuffPage(Buffs.Name.bulimia);
        buffs.AddBuff(cured.name);
        buffs.AddBuff(stays.name);
        // Indigestion counts down to 1 after all but its last room and is cured by that one;
        // bulimia's count has dropped by the same number of rooms, and once it runs out it turns
        // permanent and stays.
        Rooms(cured.roomNumTillDis - 1);
        Assert.Equal(1, cured.roomNumTillDisCur);
        Assert.True(buffs.DoesItHasBuff(cured.name));
        Rooms(1);
        Assert.False(buffs.DoesItHasBuff(cured.name));
        Assert.Equal(stays.roomNumTillDis - cured.roomNumTillDis, stays.roomNumTillDisCur);
        Rooms(stays.roomNumTillDisCur);
        Assert.Equal(BuffPage.BuffState.permanent, stays.state);
        Rooms(1);
        Assert.True(buffs.DoesItHasBuff(stays.name));
    }

    [Fact]
    public void APagesModifierAndEventModsChangeTheNeeds()
    {
        Begin();
        buffs.AddBuff(Buffs.Name.gluttonous);
        // After one room fullness is 92 with gluttonous, where the walking test gets 95; a room
        // without it then takes the usual 5, to 87.
        Rooms(1);
        Assert.Equal(92, needs.fullnes);
        buffs.DeBuff(Buffs.Name.gluttonous);
        Rooms(1);
        Assert.Equal(87, needs.fullnes);
        needs.senity = 80;
        buffs.AddBuff(Buffs.Name.magician);
        // The magician's event mod gives 10 sanity for a used skill; with nyctophobia a room still
        // gives the usual 5, from 90 to 95.
        needs.EventHandler(PlayerNeeds.Event.skillUsed);
        Assert.Equal(90, needs.senity);
        buffs.AddBuff(Buffs.Name.nyctophobia);
        Rooms(1);
        Assert.Equal(95, needs.senity);
        buffs.AddBuff(Buffs.Name.feerOfTheDark);
        Rooms(1);
        Assert.Equal(95 - 5 - 1 - 5, needs.senity); // nyctophobia's mod in the dark, the fear page's mod, the fear
    }

    [Fact]
    public void BlockedBuffsAreNotAdded()
    {
        Begin();
        buffs.AddBuff(Buffs.Name.brave);
        // While brave is held, AddBuff refuses fearful, and six rooms, enough to bring night,
        // bring no fear of the dark.
        Assert.False(buffs.AddBuff(Buffs.Name.fearful));
        Rooms(6);
        Assert.False(buffs.DoesItHasBuff(Buffs.Name.feerOfTheDark));
        buffs.DeBuff(Buffs.Name.brave);
        Assert.True(buffs.AddBuff(Buffs.Name.fearful));
    }

    [Fact]
    public void TheNightBringsFearOfTheDarkAndItsMusicTheDayTakesThemAwayAndTheDaysCount()
    {
        Begin();
        AudioSource music = Game.Orange.GetComponent<AudioSource>();
        DayTimeCounter day = Game.Orange.GetComponent<DayTimeCounter>();
        // The 6th room brings fear of the dark and, after 300 frames, night music; 12 rooms leave
        // the day at 1 and the 13th makes it 2; by the 15th the fear is gone and day music plays.
        Rooms(5);
        Assert.False(buffs.DoesItHasBuff(Buffs.Name.feerOfTheDark));
        Rooms(1);
        Assert.True(buffs.DoesItHasBuff(Buffs.Name.feerOfTheDark));
        EngineLoop.Run(300);
        Assert.Equal("night music", music.clip.name);
        Rooms(6);
        Assert.Equal("Day 1", day.dayText.text);
        Rooms(1);
        Assert.Equal("Day 2", day.dayText.text);
        Rooms(2);
        Assert.False(buffs.DoesItHasBuff(Buffs.Name.feerOfTheDark));
        EngineLoop.Run(300);
        Assert.Equal("day music", music.clip.name);
    }
}
