// The start: madness and hints (the text box's glitch power, the ghost sheep, the world-insanity
// lists, the tutorial's hints and room, the pad of power's symbols and controller names).
using System.Collections.Generic;
using UnityEngine;
using A = EnemyActioner.ActionName;
using C = EnemyConditioner.ConditionName;
using Hint = Tutorial.EventName;

public static partial class SceneBuilder
{
    // Each hint near what it explains (camera offset), whether a dialogue leaves it up, and what it says (null: a
    // blank sprite only, the arrows beside a new trait's text).
    static readonly (Hint name, float x, float y, bool withText, string says)[] HintTexts =
    {
        (Hint.RoomChange, -6, 5, false, "Each room you enter costs fullness and stamina (left); clear one of monsters for a new skill."),
        (Hint.OnDamage_Health, -8, 7, false, "You are hurt: the hearts (top left) are your life."),
        (Hint.newSkill, 0, 7, true, "Pick a new skill: I and K to choose, Return to take it."),
        (Hint.FirstVeryRandomSKill, 0, -5, true, "A very random skill: its cost and cooldown are drawn for this run."),
        (Hint.OnSkillsOpen_Skills, 0, 7, true, "Your skill book (Tab): what you know and what each skill needs."),
        (Hint.OnPreparingSkill, 0, -6, false, "A prepared skill waits in its slot: use it with Q."),
        (Hint.onTwoSkillsPrepared, 0, -6, false, "Two skills prepared: pick a slot with 1-5, use it with Q."),
        (Hint.FistBuff_Buffs, 6, 6, false, "A buff (right): point at its icon to read it."),
        (Hint.onSturving, 6, 5, false, "Starving: every room costs a heart. Eat!"),
        (Hint.onSleepy, 6, 5, false, "Sleepy: find a bed and sleep."),
        (Hint.onSad, 6, 5, false, "Sad: sanity falls. Low sanity drives monsters mad."),
        (Hint.onSpecialBuff, 6, 4, false, "Your state of mind gave you a new trait."),
        (Hint.onSpecialBuff2, 9, 4, false, null),
        (Hint.onSpecialBuff3, 9, 3, false, null),
        (Hint.NightStart, 8, 8, false, "Night: the dark costs sanity in every room."),
        (Hint.DayStart, 8, 8, false, "Day again: the dark is gone."),
        (Hint.onGoldenSheep, 0, 5, false, "A golden sheep! Kill it for a gift."),
    };

    // On orange: the glitch power with which Texts garbles the start of each dialogue (each letter typed takes 10
    // off), a hint per tutorial event (hidden until Tutorial shows it), the pad of power's symbols.
    static void BuildSanity()
    {
        orange.GetComponent<Senity>().glitchPower = 400;
        Tutorial tutorial = orange.GetComponent<MainGameLoop>().tutorial;
        foreach ((Hint name, float x, float y, bool withText, string says) in HintTexts)
        {
            GameObject obj = Make("hint " + name, camera, x, y, 1);
            EventHolder hint = obj.AddComponent<EventHolder>();
            hint.name = name;
            hint.renders.Add(Render(obj));
            hint.renders[0].enabled = false;
            hint.canBeShownWithText = withText;
            if (says != null) Mesh(obj, says);
            obj.transform.parent = tutorial.transform;
        }
        PadOfPowerControl pad = orange.GetComponent<PadOfPowerControl>();
        pad.padOfControlSymbol = PadSymbol("pad of power", -6, -4, "Pad: skill 1 / skill 2 move the score gate, shot down turns hints off and on");
        pad.tutSymbol = PadSymbol("hints symbol", -6, -5, "Hints");
        pad.tutDisenableSymbol = PadSymbol("hints off symbol", -5, -5, "off");
    }

    static GameObject PadSymbol(string name, float x, float y, string says)
    {
        GameObject symbol = Make(name, camera, x, y, 1);
        Render(symbol);
        Mesh(symbol, says);
        symbol.SetActive(false);
        return symbol;
    }

    // Input Manager names of the pad's buttons and axes.
    static void ControllerNames(ControlsSettings c)
    {
        c.moveHorizontalC = "Horizontal";
        c.moveVerticalC = "Vertical";
        c.shotUpC = "ShotUp";
        c.shotDownC = "ShotDown";
        c.shotLeftC = "ShotLeft";
        c.shotRightC = "ShotRight";
        c.skill1C = "Skill1";
        c.skill2C = "Skill2";
        c.skill3C = "Skill3";
        c.skill4C = "Skill4";
        c.skill5C = "Skill5";
        c.textMoveC = "TextMove";
        c.textAcceptC = "Submit";
        c.menuC = "Cancel";
        c.InventoryC = "Inventory";
    }

    // On the dungeon: the insanities kept for the run (none yet), the ghost sheep of psychosis, and the
    // first level's tutorial room, which shows the skill book's hint a second after the player comes in.
    static void BuildMadness(DungeonGen dungeon)
    {
        dungeon.WorldInsenityMonsters = new List<CreatureType.Type>();
        dungeon.WorldInsenityComponents = new List<int>();
        dungeon.ghostSheep = Creature("ghost sheep", CreatureType.Type.sheep, Monster.MonsterType.sheep, CreatureType.Team.sheep, 4, Square.Type.empty);
        State(Exec(dungeon.ghostSheep, "haunt", 0.8f, 2), Wander);
        State(Exec(dungeon.ghostSheep, "vanish", 10, 20), (A.killYourSelf, C.always));
        RoomPref room = RoomPref(Prefab("tutorial room"), 10, 10);
        room.activateEventOnStart = true;
        room.tutName = Hint.OnSkillsOpen_Skills;
        room.minCount = 1;
        room.maxCount = 1;
        room.chance = 50;
        DungeonPref level = dungeon.dungeonPrefsHolder.transform.GetChild(0).GetComponent<DungeonPref>();
        level.roomsPrefs.Add(room);
        level.roomChanceMod.Add(0);
        level.roomMinMaxMod.Add(Vector2.zero);
        level.roomsCount++;
    }
}
