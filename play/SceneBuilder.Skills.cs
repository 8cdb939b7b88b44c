// The start: the dialogue events, the skill book, its cards and the skill box.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Skill = PlayerSkills.Skill;
using Gain = SkillBookPage.GainCondition;

public static partial class SceneBuilder
{
    /// <summary>
    /// Sets up PlayerSkills and SkillsBox on orange: the card prefab and its positions, the
    /// starting skills, the book's sprites for each condition and cost, and the limits for drawn
    /// costs, cooldowns and counts.
    /// </summary>
    static void BuildSkills()
    {
        PlayerSkills skills = orange.AddComponent<PlayerSkills>();
        skills.cardsPref = CardPrefab();
        skills.cardsBasePose = new Vector3(-9, 5, 1);
        skills.cardsPreparedBasePose = new Vector3(-6, -8, 1);
        skills.newSkillBox = Make("new skills frame", camera, 0, 4, 1);
        // The new skills frame starts hidden.
        skills.newSkillBox.SetActive(false);
        skills.skillToAdd = Skill.none;
        orange.AddComponent<BaseSkillsAdder>().skills.AddRange(new[] { Skill.health, Skill.health, Skill.health });
        SkillsBox box = orange.AddComponent<SkillsBox>();
        box.skillsBox = Make("skills box", camera, 0, 0, 2);
        box.allSpritesOfBox.Add(Render(box.skillsBox, "book"));
        box.barText = Mesh(Make("skills bar text", camera, 0, -9, 1), "");
        box.iconPref = Prefab("skill icon");
        Render(box.iconPref);
        box.lvlIconPref = Prefab("level icon");
        Render(box.lvlIconPref);
        // Ten level sprites, "level 1" to "level 10", sit at indices 0 to 9; 10 is also the
        // highest maxLevel any page in BuildSkillPages sets.
        for (int i = 1; i <= 10; i++) box.lvlSprites.Add(new Sprite("level " + i));
        // The HUD copies of prepared skills (scaled 1.4, the chosen one 1.15 more) stand right of the book's prepared row.
        for (int i = 0; i < 5; i++) box.skillsHudStartPose.Add(Make("skill slot " + (i + 1), camera, 7 + i * 2.5f, -9, 1));
        box.skillsFrame = Make("skills frame", camera, 0, -9.5f, 1);
        Render(box.skillsFrame);
        box.skillsFrame.AddComponent<PleaceHolder>();
        // One condition sprite per SkillsBox.Condition value, in enum order and named after it, so
        // allConditions and conditionSprites share indices.
        foreach (SkillsBox.Condition condition in System.Enum.GetValues(typeof(SkillsBox.Condition)))
        {
            box.allConditions.Add(condition);
            box.conditionSprites.Add(new Sprite(condition.ToString()));
        }
        // Costs are listed by hand (sanity, fullness, stamina, hearts), and each gets a sprite
        // named after its enum value at the same index.
        foreach (CollectableInfo.Name cost in new[] { CollectableInfo.Name.senity, CollectableInfo.Name.fullnes, CollectableInfo.Name.stamina, CollectableInfo.Name.hearth })
        {
            box.allCosts.Add(cost);
            box.costSprites.Add(new Sprite(cost.ToString()));
        }
        // These box limits match the ranges Page gives active skills (cost up to 20, cooldown 5 to
        // 15, per room up to 3, rooms and uses 2 to 6); they are set in two places, so change both
        // together.
        box.maxCostAmount = 20;
        box.cooldwonMinMax = new Vector2(5, 15);
        box.cooldownSprite = new Sprite("cooldown");
        box.perRoomdownSprite = new Sprite("per room");
        box.toggableSprite = new Sprite("toggable");
        box.passiveSprite = new Sprite("passive");
        box.maxPerRoomAmount = 3;
        box.minMaxRoomsAmount = new Vector2(2, 6);
        box.minMaxUsesAmount = new Vector2(2, 6);
        // The text frame's renderer starts off.
        box.textFrame = Render(Make("skill text frame", camera, 0, -7, 2));
        box.textFrame.enabled = false;
        box.arrow = Render(Make("skill arrow", camera, 0, -9, 1));
    }

    // The dialogue events the dungeon calls; they register themselves in their Start, before PlayerSkills'.
    static void BuildEvents()
    {
        GameObject events = Make("events", orange);
        // showThreeSkills carries the prompt line, while skillDes, descryption and blankEvent
        // start with one empty line each.
        Event(events, SingelEvent.Name.showThreeSkills, "Choose new skill:");
        Event(events, SingelEvent.Name.skillDes, "");
        Event(events, SingelEvent.Name.descryption, "");
        Event(events, SingelEvent.Name.blankEvent, "");
        Event(events, SingelEvent.Name.playerActions, "What do you want to do?");
        // Three lines: the question and then the two answers; the options are added in the
        // answers' order, so Yes maps to LeaveToMenu and No to none.
        Event(events, SingelEvent.Name.menu, "Leave this run for the menu?", "Yes.", "No.")
            .options.AddRange(new[] { Action.Name.LeaveToMenu, Action.Name.none });
    }

    /// <summary>
    /// Shared with BuildBuffs: makes a child named after the enum value, copies the name and
    /// appends the given lines in order; an empty string still makes one line.
    /// </summary>
    static SingelEvent Event(GameObject holder, SingelEvent.Name name, params string[] lines)
    {
        SingelEvent eve = Make(name.ToString(), holder).AddComponent<SingelEvent>();
        eve.name = name;
        eve.text.AddRange(lines);
        return eve;
    }

    // A page for every skill that acts in the dungeon (nothing there reads triple shot, sheep push, explosives resistance
    // or the sheep formations: they have none). Passive skills act through their level where the code reads it; active
    // ones are very random cards (cost, prepare condition and cooldown drawn per run) for the HUD.
    static void BuildSkillPages()
    {
        // Pages go under a new skill book object on orange.
        GameObject book = Make("skill book", orange);
        SkillCard.CooldownType passive = SkillCard.CooldownType.pasive, timer = SkillCard.CooldownType.timer;
        SkillCard.CooldownType rooms = SkillCard.CooldownType.rooms, togable = SkillCard.CooldownType.togable;
        // Colours group pages by kind; hearts and healing use red, and the never-offered pages use
        // blank grey, except Christmas power in green.
        Color shooting = new Color(1, 1, 0, 1), sheep = Color.white, body = Color.green, blast = new Color(1, 0.5f, 0, 1);
        Color mind = new Color(0, 1, 1, 1), guard = new Color(0, 0, 1, 1), party = new Color(1, 0, 1, 1), blank = new Color(0.5f, 0.5f, 0.5f, 1);
        Page(book, Skill.health, "Health", "One more heart.", 10, passive, false, Color.red);
        Page(book, Skill.shootingSpeed, "Shooting speed", "Less time between shots.", 10, passive, false, shooting);
        Page(book, Skill.shootingRange, "Shooting range", "Bullets fly one square further.", 5, passive, false, shooting);
        Page(book, Skill.bulletSpeed, "Bullet speed", "Faster bullets.", 5, passive, false, shooting);
        // Piercing shot needs Shooting range at level 2, while every other Needs call below asks
        // for level 1.
        Needs(Page(book, Skill.pircingShot, "Piercing shot", "Bullets go through one more creature.", 3, passive, false, shooting), Skill.shootingRange, 2);
        // Each strength skill also gets the gain condition for losing its own need.
        Page(book, Skill.mindStrengh, "Mind strength", "You lose less sanity.", 5, passive, false, body).unlockConditions.Add(Gain.senityLose);
        Page(book, Skill.stomachStrengh, "Stomach strength", "You lose less fullness.", 5, passive, false, body).unlockConditions.Add(Gain.fullnessLose);
        Page(book, Skill.bodyStrengh, "Body strength", "You lose less stamina.", 5, passive, false, body).unlockConditions.Add(Gain.staminaLose);
        Page(book, Skill.divisibleAttention, "Divisible attention", "One more slot to prepare a skill in.", 4, passive, false, mind);
        Page(book, Skill.sheepCompanion, "Sheep companion", "Sheep that fight for you: twice as many each level.", 4, timer, true, sheep);
        Needs(Page(book, Skill.sheepSpeed, "Sheep speed", "Your sheep run faster.", 5, passive, false, sheep), Skill.sheepCompanion, 1);
        Needs(Page(book, Skill.sheepLive, "Sheep life", "Your sheep take more hits.", 5, passive, false, sheep), Skill.sheepCompanion, 1);
        // Sheep shield has a passive cooldown type but a true active flag, so Page gives it the
        // drawn cost and cooldown ranges; the flag, not the cooldown type, decides that.
        Needs(Page(book, Skill.sheepShield, "Sheep shield", "While prepared, your sheep keep close around you.", 3, passive, true, sheep), Skill.sheepCompanion, 1);
        // Sheep throw needs both Sheep companion at level 1 and the playerSheepAlive gain
        // condition.
        Needs(Page(book, Skill.sheepThrow, "Sheep throw", "Your sheep fly where you shoot.", 3, togable, true, sheep), Skill.sheepCompanion, 1)
            .unlockConditions.Add(Gain.playerSheepAlive);
        Page(book, Skill.explosion, "Explosion", "Blast the squares around you.", 3, timer, true, blast);
        Needs(Page(book, Skill.explosiveShot, "Explosive shot", "Your next bullets explode.", 5, rooms, true, blast), Skill.explosion, 1);
        Page(book, Skill.shield, "Shield", "Nothing hurts you for a while.", 5, timer, true, guard).unlockConditions.Add(Gain.playerDamaged);
        Page(book, Skill.heal, "Heal", "Get hearts back.", 5, rooms, true, Color.red).unlockConditions.Add(Gain.playerDamaged);
        Page(book, Skill.partyTime, "Party time", "Music! Sanity comes back.", 3, rooms, true, party);
        Page(book, Skill.eat, "Eat", "Eat something, even a companion.", 3, rooms, true, body);
        Page(book, Skill.coffeaBreak, "Coffee break", "Stamina comes back.", 3, rooms, true, body);
        // Never offered (each needs itself): the empty prepare slot, the offer when nothing is left, a dungeon dweller's gift.
        Needs(Page(book, Skill.none, "Empty slot", "Drop a skill here to prepare it.", 1, passive, false, blank), Skill.none, 1).activeSkill = true;
        Needs(Page(book, Skill.dummy, "Nothing", "You have learned all you can.", 1, passive, false, blank), Skill.dummy, 1);
        Needs(Page(book, Skill.christmasPower, "Christmas power", "A spirit follows and guards you.", 5, passive, false, Color.green), Skill.christmasPower, 1);
    }

    /// <summary>
    /// Builds one page as a child of the book, named after the enum value. textDes starts with the
    /// title plus a full stop and then the description, e.g. "Health." and "One more heart.". An
    /// active skill is marked very random and gets a third line and the five ranges below; a
    /// passive one gets neither.
    /// </summary>
    static SkillBookPage Page(GameObject book, Skill name, string title, string description, int maxLevel, SkillCard.CooldownType coolDown, bool active, Color color)
    {
        SkillBookPage page = Make(name.ToString(), book).AddComponent<SkillBookPage>();
        page.name = name;
        page.stringName = title;
        page.quickDescription = description;
        page.textDes.AddRange(new[] { title + ".", description });
        page.maxLevel = maxLevel;
        page.iconSprite = new Sprite(name.ToString());
        page.color = color;
        page.coolDown = coolDown;
        page.activeSkill = active;
        page.veryRandomOne = active;
        if (active)
        {
            page.textDes.Add("Cost and cooldown are drawn anew each run."); // SkillCard.GenerateDestription replaces the last line
            page.costAmountMinMax = new Vector2(5, 20);
            page.cooldwonMinMax = new Vector2(5, 15);
            page.perRoomsMinMax = new Vector2(1, 3);
            page.roomsAmountMinMax = new Vector2(2, 6);
            page.usesAmountMinMax = new Vector2(2, 6);
        }
        return page;
    }

    /// <summary>
    /// Adds a requirement to two parallel lists at the same index and returns the page so calls can
    /// chain, as in Needs(Page(...), ...).
    /// </summary>
    static SkillBookPage Needs(SkillBookPage page, Skill skill, int level)
    {
        page.skillsNeeded.Add(skill);
        page.skillsNeededLevels.Add(level);
        return page;
    }

    // What the skill parts need once the player is built: the controls panel the menu shows.
    static void JoinSkills()
    {
        ControlsSettings c = player.GetComponent<ControlsSettings>();
        // The panel text is one string of three lines built now from key names, so it shows the
        // keys as they are when this runs; it goes under the Action's control object.
        Mesh(Make("controls", orange.GetComponent<Action>().control), string.Join("\n",
            "move " + c.moveUp + " " + c.moveLeft + " " + c.moveDown + " " + c.moveRight + ", shoot the arrows or the mouse",
            "skill " + c.skill1 + ", slots 1-5, skill book " + c.Inventory,
            "text " + c.textUp + " " + c.textDown + " " + c.textAccept + ", menu " + c.menu));
    }

    /// <summary>
    /// Builds the skill card prefab: tagged "skill", a 1.5 by 2 box collider, child lock and
    /// cooldown frame renderers, and a symbols child holding three icon and text pairs.
    /// </summary>
    static GameObject CardPrefab()
    {
        GameObject card = Prefab("card");
        card.tag = "skill";
        Render(card);
        card.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 2);
        Render(Make("lock", card));
        Render(Make("cooldown frame", card));
        GameObject symbols = Make("symbols", card);
        SkillCard skill = card.AddComponent<SkillCard>();
        // Three slots at x -0.5, 0 and 0.5, each symbol at y -0.7 with its text just below at
        // -0.9; the texts start with their renderers off, and SkillCard's symbols and texts share
        // indices.
        for (int i = 0; i < 3; i++)
        {
            skill.symbols.Add(Render(Make("symbol " + i, symbols, -0.5f + i * 0.5f, -0.7f)));
            TextMesh mesh = Mesh(Make("text " + i, symbols, -0.5f + i * 0.5f, -0.9f), "");
            mesh.GetComponent<MeshRenderer>().enabled = false;
            skill.texts.Add(mesh);
        }
        card.AddComponent<PleaceHolder>();
        Sounder(card);
        return card;
    }
}
