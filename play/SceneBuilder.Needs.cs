// The start: the player's needs, the buffs, day and night, the music.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneBuilder
{
    static void BuildBuffs()
    {
        Buffs buffs = orange.AddComponent<Buffs>();
        buffs.camera = camera;
        buffs.buffToAdd = Buffs.Name.sheepsDeppresed;
        buffs.starPoseHolder = Make("buffs start", camera, 10, 6, 1);
        buffs.startVector = new Vector2(10, 6);
        buffs.hoverDuration = 0.1f;
        buffs.buffsHolder = Make("buff pages", orange);
        buffs.iconPref = Prefab("buff icon");
        Render(buffs.iconPref);
        buffs.iconPref.tag = "icon";
        buffs.iconPref.AddComponent<BoxCollider2D>();
        buffs.iconPref.AddComponent<BuffIcon>();
        Sounder(buffs.iconPref);
        buffs.frame = Make("buffs frame", camera, 10, 6, 2);
        Render(buffs.frame);
        buffs.frame.AddComponent<PleaceHolder>();
        foreach (Buffs.Name name in System.Enum.GetValues(typeof(Buffs.Name)))
        {
            buffs.names.Add(name);
            buffs.nameString.Add(name.ToString());
            buffs.sprites.Add(new Sprite(name.ToString()));
            buffs.spritesLight.Add(new Sprite(name + " light"));
            buffs.events.Add(SingelEvent.Name.descryption);
        }
    }

    static void BuildDay()
    {
        DayTimeCounter day = orange.AddComponent<DayTimeCounter>();
        day.dayText = Make("Day", camera, 12, 9, 1).AddComponent<Text>();
        day.dayText.text = "Day 1";
        day.counter = 0;
        day.counterAdder = 10;
        GameObject hud = Make("day night hud", camera, 12, 8, 1);
        Render(hud);
        day.hud = hud.AddComponent<DayNightHud>();
        day.hud.sprites = Sprites("day night", 4);
        day.hud.rotated.AddRange(new[] { false, false, true, true });
        GameObject background = Make("background", camera, 0, 0, 30);
        Render(background);
        day.background = background.AddComponent<BackGroundColor>();
        day.background.night = new Color(0.1f, 0.1f, 0.3f, 1);
        orange.AddComponent<AudioSource>();
        Music music = orange.AddComponent<Music>();
        music.clips.Add(new AudioClip("day music", 120));
        music.clips.Add(new AudioClip("night music", 120));
        music.timerDuration = 0.02f;
    }

    static void BuildNeeds()
    {
        PlayerNeeds needs = player.AddComponent<PlayerNeeds>();
        needs.fullnes = 100;
        needs.senity = 100;
        needs.stamina = 100;
        needs.fullnesBar = NeedBar("fullness bar", 6);
        needs.senityBar = NeedBar("sanity bar", 5);
        needs.staminaBar = NeedBar("stamina bar", 4);
        needs.fullnesText = Mesh(Make("fullness", camera, -10, 6, 1), "100");
        needs.senityText = Mesh(Make("sanity", camera, -10, 5, 1), "100");
        needs.staminaText = Mesh(Make("stamina", camera, -10, 4, 1), "100");
        foreach (CollectableInfo.Name name in System.Enum.GetValues(typeof(CollectableInfo.Name)))
        {
            needs.names.Add(name);
            needs.modificatorsPlus.Add(0);
            needs.modificatorsMinus.Add(0);
        }
    }

    static HealthBar NeedBar(string name, float y)
    {
        GameObject bar = Make(name, hud, -12, y, 0);
        Render(bar);
        HealthBar health = bar.AddComponent<HealthBar>();
        health.healthSprites = Sprites(name, 19);
        return health;
    }
}
