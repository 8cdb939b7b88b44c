// The start: the bosses' part of the dungeon scene (the boss room and its altar, Bosses with its
// bosses and their programs, the boss bar, the golden sheep) and game over (death screen, buttons, music).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using A = EnemyActioner.ActionName;
using C = EnemyConditioner.ConditionName;
using I = EnemyInsenity.InsanityComponent;

public static partial class SceneBuilder
{
    static GameObject bossBar;

    // Before the Dungeon Generator: DungeonGen.Start hides the bar, and the bar's own Start, if it came
    // later, would hide it again once a boss shows it. The death screen shows its music when it comes.
    static void BuildBossHud()
    {
        bossBar = Make("boss bar", Make("boss bar holder", camera, 0, 9, 1));
        MultipleHealthBar bar = bossBar.AddComponent<MultipleHealthBar>();
        for (int i = 0; i < 2; i++)
        {
            GameObject segment = Make("segment " + i, bossBar, -1 + i * 2, 0);
            Render(segment);
            HealthBar health = segment.AddComponent<HealthBar>();
            health.healthSprites = new List<Sprite>();
            for (int fill = 0; fill <= 18; fill++) health.healthSprites.Add(new Sprite(fill + "/18"));
            health.fullColor = Color.red;
            health.emptyColor = Color.black;
            health.blinkColor = Color.white;
            bar.bars.Add(health);
        }
        Action action = orange.GetComponent<Action>();
        action.bossClip = new AudioClip("boss music", 120);
        action.deathScreen = Mesh(Make("death screen", camera, 0, 2, 1), "You died").gameObject;
        action.deathScreen.AddComponent<GameOverMusicActivator>().clip = new AudioClip("game over music", 60);
        action.deathScreen.SetActive(false);
        action.deathButtons = Make("death buttons", camera, 0, -2, 1);
        DeathButton(Make("try again", action.deathButtons, 0, 0), "Try again");
        DeathButton(Make("leave", action.deathButtons, 0, -1), "Leave to the menu");
        action.deathButtons.SetActive(false);
        action.restOfCanvas = hud;
        Make("EventSystem").AddComponent<EventSystem>();
    }

    // Its OnClick, as the Inspector held it, loads scene 0 through its LoadTargetSceneButton.
    static void DeathButton(GameObject button, string text)
    {
        Mesh(button, text);
        Render(button);
        button.AddComponent<BoxCollider2D>().size = new Vector2(4, 0.8f);
        LoadTargetSceneButton loader = button.AddComponent<LoadTargetSceneButton>();
        button.AddComponent<Button>().onClick.AddListener(() => loader.LoadSceneNum(0));
    }

    // The boss room of every level (one each), Bosses with its bosses, and the golden sheep.
    static List<RoomPref> BossRooms()
    {
        DungeonGen dungeon = dungeonGenerator.GetComponent<DungeonGen>();
        dungeon.lvlText.text = "Lvl 1";
        ActionerPleacer altar = Special("altar", Action.Name.TrapPlayer, Color.red);
        altar.spawner = true;
        RoomPref room = RoomPref(Prefab("boss room"), 14, 14);
        room.special = altar.gameObject;
        room.specialSize = new Vector2(1, 1);
        room.minCount = 1;
        room.maxCount = 1;
        room.chance = 100;
        // Boss children first: Boss.Start zeroes its deaths, Bosses.Start takes the first boss (child 1).
        GameObject holder = Make("Bosses", dungeonGenerator);
        Boss hydra = Make("hydra", holder).AddComponent<Boss>();
        hydra.prefs = new List<GameObject> { Hydra() };
        hydra.infiniteBoss = true;
        hydra.chance = 50;
        Boss flock = Make("flock", holder).AddComponent<Boss>();
        flock.prefs = new List<GameObject> { BlackRam(), MotherEwe() };
        flock.chance = 50;
        dungeon.bossesManager = holder.AddComponent<Bosses>();
        dungeon.bossesManager.spawner = altar;
        dungeon.goldenSheep = GoldenSheep();
        dungeon.goldenSheepChance = 15;
        return new List<RoomPref> { room };
    }

    // A boss: its lives (Death) go on the HUD's boss bar when its first exec starts (BossStart).
    static GameObject BossCreature(string name, int lives, float speed, params Square.Type[] walkable)
    {
        GameObject boss = Creature(name, CreatureType.Type.sheep, Monster.MonsterType.sheep, CreatureType.Team.sheep, speed, walkable);
        Lives(boss, lives);
        return boss;
    }

    static void BossStart(EnemyExeciutioner exec)
    {
        exec.onStart.Add(A.attacheToBossBar);
    }

    // A big ram: charges along the line, flashes now and then.
    static GameObject BlackRam()
    {
        GameObject ram = BossCreature("black ram", 7, 6, Square.Type.empty, Square.Type.player);
        EnemyExeciutioner butt = Exec(ram, "butt", 0.6f, 1);
        BossStart(butt);
        Charge(butt);
        State(Exec(ram, "rage", 2, 4), (A.blink, C.always));
        Insane(ram, new Vector2(4, 14), I.speed, I.timer);
        return ram;
    }

    // Keeps her distance and brings lambs, more of them than a ewe.
    static GameObject MotherEwe()
    {
        GameObject ewe = BossCreature("mother ewe", 13, 5, Square.Type.empty);
        EnemyExeciutioner flee = Exec(ewe, "flee", 0.6f, 1.2f);
        BossStart(flee);
        State(flee, Flee);
        EnemyExeciutioner lambing = Exec(ewe, "lambing", 2, 3);
        lambing.pref = Lamb();
        lambing.maxCreatred = 5;
        State(lambing, (A.CreatedObjClean, C.always), (A.PM_Clear, C.always), (A.PM_AddNeighbourSquares, C.always), (A.spawnPrefs, C.always), (A.blink, C.always));
        Insane(ewe, new Vector2(2, 10), I.speed, I.timer);
        return ewe;
    }

    // The infinite boss: Boss sets its level, 2^level heads; killed above level 0 it parts into
    // smaller hydras (two prefabs, each parting into the other, so no copy is made of a dying one).
    static GameObject Hydra()
    {
        GameObject hydra = HydraPart("hydra", 9);
        BossStart(hydra.GetComponent<EnemyPortal>().control.transform.GetChild(0).GetComponent<EnemyExeciutioner>());
        GameObject head = HydraPart("hydra head", 1), neck = HydraPart("hydra neck", 1);
        hydra.GetComponent<MultiheadedSheep>().pref = head;
        head.GetComponent<MultiheadedSheep>().pref = neck;
        neck.GetComponent<MultiheadedSheep>().pref = head;
        head.GetComponent<Monster>().addItSelfOnStart = true;
        neck.GetComponent<Monster>().addItSelfOnStart = true;
        return hydra;
    }

    static GameObject HydraPart(string name, int lives)
    {
        GameObject hydra = lives > 1 ? BossCreature(name, lives, 5, Square.Type.empty, Square.Type.player)
            : Creature(name, CreatureType.Type.sheep, Monster.MonsterType.sheep, CreatureType.Team.sheep, 6, Square.Type.empty, Square.Type.player);
        State(Exec(hydra, "chase", 0.5f, 1), Chase);
        Insane(hydra, new Vector2(3, 12), I.speed, I.timer);
        MultiheadedSheep heads = hydra.AddComponent<MultiheadedSheep>();
        heads.sheepHeadpref = Prefab(name + " extra head");
        Depth(heads.sheepHeadpref);
        heads.sheepsNum = 2;
        heads.minMaxHeadPoseX = new Vector2(-0.4f, 0.4f);
        heads.minMaxHeadPoseY = new Vector2(0.2f, 0.6f);
        return hydra;
    }

    // Appears (PlayerPrefs "gold") in a room and runs; killed, it gives a buff of the Buffs Holder's set for good.
    static GameObject GoldenSheep()
    {
        GameObject sheep = Creature("golden sheep", CreatureType.Type.sheep, Monster.MonsterType.sheep, CreatureType.Team.sheep, 7, Square.Type.empty);
        sheep.GetComponent<EnemyPortal>().render.GetComponent<SpriteRenderer>().color = new Color(1, 0.85f, 0, 1);
        State(Exec(sheep, "flee", 0.5f, 1), Flee);
        Insane(sheep, new Vector2(3, 14), I.speed, I.timer);
        sheep.AddComponent<SetOfBuffsActivator>();
        return sheep;
    }
}
