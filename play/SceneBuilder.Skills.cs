// The start: the dialogue events, the skill book, its cards and the skill box.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneBuilder
{
    static void BuildSkills()
    {
        PlayerSkills skills = orange.AddComponent<PlayerSkills>();
        skills.cardsPref = CardPrefab();
        skills.cardsBasePose = new Vector3(-9, 5, 1);
        skills.cardsPreparedBasePose = new Vector3(-6, -8, 1);
        skills.newSkillBox = Make("new skills frame", camera, 0, 4, 1);
        skills.newSkillBox.SetActive(false);
        skills.skillToAdd = PlayerSkills.Skill.none;
        orange.AddComponent<BaseSkillsAdder>().skills.AddRange(new[] { PlayerSkills.Skill.health, PlayerSkills.Skill.health, PlayerSkills.Skill.health });
        SkillsBox box = orange.AddComponent<SkillsBox>();
        box.skillsBox = Make("skills box", camera, 0, 0, 2);
        box.allSpritesOfBox.Add(Render(box.skillsBox, "book"));
        box.barText = Mesh(Make("skills bar text", camera, 0, -9, 1), "");
        box.iconPref = Prefab("skill icon");
        Render(box.iconPref);
        box.lvlIconPref = Prefab("level icon");
        Render(box.lvlIconPref);
        box.lvlSprites = Sprites("level", 10);
        for (int i = 0; i < 5; i++) box.skillsHudStartPose.Add(Make("skill slot " + (i + 1), camera, -4 + i * 2, -9.5f, 1));
        box.skillsFrame = Make("skills frame", camera, 0, -9.5f, 1);
        Render(box.skillsFrame);
        box.skillsFrame.AddComponent<PleaceHolder>();
        foreach (SkillsBox.Condition condition in System.Enum.GetValues(typeof(SkillsBox.Condition)))
        {
            box.allConditions.Add(condition);
            box.conditionSprites.Add(new Sprite(condition.ToString()));
        }
        foreach (CollectableInfo.Name cost in new[] { CollectableInfo.Name.senity, CollectableInfo.Name.fullnes, CollectableInfo.Name.stamina, CollectableInfo.Name.hearth })
        {
            box.allCosts.Add(cost);
            box.costSprites.Add(new Sprite(cost.ToString()));
        }
        box.maxCostAmount = 20;
        box.cooldwonMinMax = new Vector2(5, 15);
        box.cooldownSprite = new Sprite("cooldown");
        box.perRoomdownSprite = new Sprite("per room");
        box.toggableSprite = new Sprite("toggable");
        box.passiveSprite = new Sprite("passive");
        box.maxPerRoomAmount = 3;
        box.minMaxRoomsAmount = new Vector2(2, 6);
        box.minMaxUsesAmount = new Vector2(2, 6);
        box.textFrame = Render(Make("skill text frame", camera, 0, -7, 2));
        box.textFrame.enabled = false;
        box.arrow = Render(Make("skill arrow", camera, 0, -9, 1));
    }

    static void BuildEvents()
    {
        GameObject events = Make("events", orange);
        Event(events, SingelEvent.Name.showThreeSkills, "Choose new skill:");
        Event(events, SingelEvent.Name.skillDes, "");
        Event(events, SingelEvent.Name.descryption, "");
        Event(events, SingelEvent.Name.blankEvent, "");
        Event(events, SingelEvent.Name.playerActions, "What do you want to do?");
    }

    static SingelEvent Event(GameObject holder, SingelEvent.Name name, params string[] lines)
    {
        SingelEvent eve = Make(name.ToString(), holder).AddComponent<SingelEvent>();
        eve.name = name;
        eve.text.AddRange(lines);
        return eve;
    }

    static void BuildSkillPages()
    {
        GameObject book = Make("skill book", orange);
        SkillBookPage health = Make("health", book).AddComponent<SkillBookPage>();
        health.name = PlayerSkills.Skill.health;
        health.stringName = "Health";
        health.quickDescription = "More hearts.";
        health.maxLevel = 10;
        health.iconSprite = new Sprite("health");
        health.color = Color.red;
        health.coolDown = SkillCard.CooldownType.pasive;
    }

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
