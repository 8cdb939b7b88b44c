/*
 * Exercises the skill system end to end by beginning a run, feeding keys, axes and mouse input
 * through Input, and stepping frames with EngineLoop.Run. BeatRoom queues the same action a
 * cleared room queues, and Read keeps running frames until the shared text box has typed its last
 * line, so the asserts that follow see a finished dialogue. Skills and Box are expression-bodied,
 * so every use looks the component up again; this matters in the menu test, where the old Orange
 * object is destroyed and a new one takes its place.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs: choose a skill after a cleared room, level it and feel it, read the skill book, use the menu.
public class SkillTests
{
    /// <summary>
    /// Runs before every fact, because xUnit builds a fresh instance of the class for each test.
    /// </summary>
    public SkillTests() => Game.NewPlayer();

    static PlayerSkills Skills => Game.Orange.GetComponent<PlayerSkills>();
    static Texts Box => GameObject.Find("Text").GetComponent<Texts>();

    // What Room.RemoveMonster does when the last monster of a room dies.
    static void BeatRoom()
    {
        // Queues giveNewSkillInit directly rather than killing monsters; Read then lets frames
        // pass so the queue is processed and the offer is typed.
        Game.Orange.GetComponent<Action>().actionsQueaue.Add(Action.Name.giveNewSkillInit);
        Read();
    }

    // Runs frames until the box has typed its last line, turning its pages with K.
    static Texts Read()
    {
        Texts texts = Box;
        Text shown = texts.GetComponent<Text>();
        // Capped at 30 rounds of 30 frames, so a box that never finishes ends the loop instead of
        // hanging the test. It stops once the box is waiting and the shown text contains
        // texts[^1], the last line.
        for (int i = 0; i < 30 && !(texts.state == Texts.State.wait && shown.text.Contains(texts.texts[^1])); i++)
        {
            EngineLoop.Run(30);
            // K is pressed only while the box waits on a page that lacks the last line, so the
            // final page is never turned past.
            if (texts.state == Texts.State.wait && !shown.text.Contains(texts.texts[^1])) Game.Hold(KeyCode.K, 1);
        }
        return texts;
    }

    [Fact]
    public void ClearedRoomOffersThreeBookSkillsAndAcceptingOneLevelsIt()
    {
        Game.Begin();
        PlayerSkills skills = Skills;
        BeatRoom();
        // Copied with ToList before accepting, because the offer is read again after the choice.
        List<SkillBookPage> offer = skills.newSkills.ToList();
        Assert.Equal(3, offer.Select(page => page.name).Distinct().Count());
        Assert.DoesNotContain(offer, page => page.name == PlayerSkills.Skill.none || page.name == PlayerSkills.Skill.dummy);
        // The box holds the prompt, then one "name: quick description" line per offered page, in
        // the same order as the offer.
        Assert.Equal(new[] { "Choose new skill:" }.Concat(offer.Select(page => page.stringName + ": " + page.quickDescription)), Box.texts);
        SkillBookPage chosen = offer[1];
        int level = skills.GetSkillLevel(chosen.name);
        // One K moves the choice down from the first option to offer[1], which Return then
        // accepts.
        Game.Hold(KeyCode.K, 1);
        Game.Hold(KeyCode.Return, 1);
        Assert.Equal(level + 1, skills.GetSkillLevel(chosen.name));
        SkillCard card = Game.Orange.GetComponent<SkillsBox>().GetSkillCard(chosen.name);
        Assert.True(card.unlocked);
        // The level icon's sprite is named after the new level, e.g. "level 1" when the skill was
        // at 0.
        Assert.Equal("level " + (level + 1), card.lvlIcon.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(Texts.State.invisible, Box.state);
        Assert.False(skills.newSkillBox.activeSelf);
        Game.NoException();
    }

    // Passive skills act through their level where the game reads it.
    static int ShotsWhileHoldingUp(int frames)
    {
        // A set, so a bullet that is seen across many frames is counted once.
        HashSet<GameObject> bullets = new HashSet<GameObject>();
        // The key stays down for every frame of the loop and is released only after it.
        Input.SetKey(KeyCode.UpArrow, true);
        for (int i = 0; i < frames; i++)
        {
            EngineLoop.Run(1);
            bullets.UnionWith(EngineLoop.Objects.Where(obj => obj.activeInHierarchy && obj.GetComponent<SquareBullet>()));
        }
        Input.SetKey(KeyCode.UpArrow, false);
        EngineLoop.Run(60);
        return bullets.Count;
    }

    [Fact]
    public void ShootingSpeedShortensTheTimeBetweenShots()
    {
        Game.Begin();
        // Over 90 frames the base rate fires 2 shots; after five levels of shootingSpeed the same
        // 90 frames fire 3.
        Assert.Equal(2, ShotsWhileHoldingUp(90));
        for (int i = 0; i < 5; i++) Skills.LevelSkill(PlayerSkills.Skill.shootingSpeed);
        Assert.Equal(3, ShotsWhileHoldingUp(90));
        Game.NoException();
    }

    [Fact]
    public void HealthRaisesTheHeartsAndFillsThem()
    {
        Game.Begin();
        Death death = Game.Player.GetComponent<Death>();
        // One hit takes the player from 3 hearts to 2. A single health level then raises the
        // maximum to 4 and refills it, shown as "4/4".
        death.DemagePlayer();
        Assert.Equal(2, death.livePoints);
        Skills.LevelSkill(PlayerSkills.Skill.health);
        Assert.Equal(4, death.livePoints);
        Assert.StartsWith("4/4", death.healthPoitsText.text);
        Game.NoException();
    }

    [Fact]
    public void StrengthSkillsSoftenNeedLosses()
    {
        Game.Begin();
        PlayerNeeds needs = Game.Player.GetComponent<PlayerNeeds>();
        // Each entry pairs a skill with the need it softens and a getter. The lambdas read the
        // field when they are called, not when the array is built.
        var strengths = new (PlayerSkills.Skill skill, CollectableInfo.Name need, System.Func<int> value)[]
        {
            (PlayerSkills.Skill.stomachStrengh, CollectableInfo.Name.fullnes, () => needs.fullnes),
            (PlayerSkills.Skill.bodyStrengh, CollectableInfo.Name.stamina, () => needs.stamina),
            (PlayerSkills.Skill.mindStrengh, CollectableInfo.Name.senity, () => needs.senity),
        };
        foreach (var (skill, need, value) in strengths)
        {
            int before = value();
            needs.Add(need, -10);
            // At level 0 a loss of 10 costs only 5. After two levels the next loss of 10 costs 3,
            // so the value lands at before - 5 - 3 = before - 8.
            Assert.Equal(before - 5, value());
            Skills.LevelSkill(skill);
            Skills.LevelSkill(skill);
            needs.Add(need, -10);
            Assert.Equal(before - 8, value());
        }
        Game.NoException();
    }

    [Fact]
    public void OfferKeepsToMaxLevelsAndPrerequisitesThenOffersTheDummy()
    {
        Game.Begin();
        PlayerSkills skills = Skills;
        Action action = Game.Orange.GetComponent<Action>();
        bool prerequisiteMet = false;
        // Each round makes an offer, checks it and accepts the first page, until the dummy is
        // offered first, which means nothing real is left; 100 rounds bounds the loop.
        for (int round = 0; round < 100; round++)
        {
            action.Init(Action.Name.giveNewSkillInit);
            EngineLoop.Run(2);
            if (skills.newSkills[0].name == PlayerSkills.Skill.dummy) break;
            foreach (SkillBookPage page in skills.newSkills)
            {
                // A page must never be offered once its skill is already at maxLevel.
                Assert.True(skills.GetSkillLevel(page.name) < page.maxLevel, page.name + " offered at its max level");
                for (int i = 0; i < page.skillsNeeded.Count; i++)
                {
                    Assert.True(skills.GetSkillLevel(page.skillsNeeded[i]) >= page.skillsNeededLevels[i], page.name + " offered before its prerequisite");
                    // Set only when an offered page had prerequisites, so the final assert proves
                    // that this check ran at least once.
                    prerequisiteMet = true;
                }
            }
            // Always picks the first option, so the skills are levelled in offer order.
            action.choosenPose = 0;
            action.Init(Action.Name.giveNewSkill);
            EngineLoop.Run(2);
        }
        Assert.True(prerequisiteMet);
        Assert.Equal(new[] { PlayerSkills.Skill.dummy }, skills.newSkills.Select(page => page.name));
        // Once the offers run out, health has reached level 10 while mindStrengh was never raised.
        Assert.Equal(10, skills.GetSkillLevel(PlayerSkills.Skill.health));
        Assert.Equal(0, skills.GetSkillLevel(PlayerSkills.Skill.mindStrengh));
        // Accepting the dummy only closes the box.
        action.Init(Action.Name.giveNewSkill);
        EngineLoop.Run(2);
        Assert.Equal(Texts.State.invisible, Box.state);
        Game.NoException();
    }

    [Fact]
    public void TabOpensTheBookWhereTheMouseNamesAndDescribesACard()
    {
        Game.Begin();
        SkillsBox book = Game.Orange.GetComponent<SkillsBox>();
        Game.Hold(KeyCode.Tab, 1);
        // Submit is raised for one frame and then dropped.
        Input.SetAxis("Submit", 1); // the pad's accept before any card is selected
        EngineLoop.Run(1);
        Input.SetAxis("Submit", 0);
        SkillCard health = book.GetSkillCard(PlayerSkills.Skill.health);
        Assert.True(health.GetComponent<SpriteRenderer>().enabled);
        // The health card's sprite is on and its first child's sprite is off. At least one locked
        // card has that child's sprite on.
        Assert.False(health.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);
        Assert.Contains(book.skillCards, card => !card.unlocked && card.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);
        // The pointer is moved to the card's screen position, and after 30 frames the box names
        // the card.
        Input.SetMousePosition(Camera.main.WorldToScreenPoint(health.transform.position));
        EngineLoop.Run(30);
        Assert.Equal(new[] { "Health" }, Box.texts);
        // A one-frame click swaps the name for the page's full textDes.
        Input.SetMouseButton(0, true);
        EngineLoop.Run(1);
        Input.SetMouseButton(0, false);
        EngineLoop.Run(30);
        Assert.Equal(Skills.GetSkillPage(PlayerSkills.Skill.health).textDes, Box.texts);
        Game.NoException();
    }

    [Fact]
    public void ADialoguesEmptyLineIsTypedAndTheBoxWaitsAtItsEnd()
    {
        Game.Begin();
        // The empty middle line must be typed like any other, or Read would never see "Then
        // silence." and the box would not reach wait.
        new SingelEvent(new List<string> { "You hear steps.", "", "Then silence." }).Init();
        Assert.Equal(Texts.State.wait, Read().state);
        Game.NoException();
    }

    [Fact]
    public void EscapeMenuListsItsOptionsShowsControlsAndLeavingRebuildsTheScene()
    {
        Game.Begin();
        GameObject orange = Game.Orange;
        Action action = orange.GetComponent<Action>();
        // The player is given one food before the menu opens; the asserted options include "Eat.".
        orange.GetComponent<CollectableInfo>().Add(CollectableInfo.Name.food, 1);
        Game.Hold(KeyCode.Escape, 1);
        Assert.Equal(new[] { "What do you want to do?", "Skills.", "Eat.", "Controls.", "Go to Menu.", "Nothing." }, Read().texts);
        // From "Skills." two K presses reach "Controls.", and Return shows the controls panel.
        Game.Hold(KeyCode.K, 1);
        Game.Hold(KeyCode.K, 1);
        Game.Hold(KeyCode.Return, 1);
        Assert.True(action.control.activeSelf);
        // One more K and Return pick "Go to Menu.", which is recorded as the last event.
        Game.Hold(KeyCode.K, 1);
        Game.Hold(KeyCode.Return, 1);
        Assert.Equal(SingelEvent.Name.menu, orange.GetComponent<EventsHolder>().GetLastEvent());
        Read();
        Game.Hold(KeyCode.Return, 1);
        // The old Orange object compares false once destroyed, and a new one is found in its
        // place.
        Assert.False(orange);
        Assert.True(Game.Orange);
        EngineLoop.Run(240);
        // After 240 frames the rebuilt level has the usual room count, and the player is back at 3
        // hearts.
        Assert.Equal(Game.Dungeon.dungeonPrefs[0].roomsCount + 1, Game.Dungeon.rooms.Count);
        Assert.Equal(3, Game.Player.GetComponent<Death>().livePoints);
        Game.NoException();
    }
}
