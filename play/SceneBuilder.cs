// The start: builds the dungeon game's one scene from the game's own classes, with the values
// its Inspector held (as the code implies them). Creation order is Start order: registries first.
// Missing art is a blank placeholder.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class SceneBuilder
{
    static GameObject prefabs;
    static GameObject orange, camera, hud, text, player, dungeonGenerator;

    // Registers the scene as scene 0, seeds Random and builds it.
    public static void Start(int seed)
    {
        EngineLoop.Reset();
        Random.InitState(seed);
        SceneManager.RegisterScene(0, Build);
        Build();
    }

    public static void Build()
    {
        prefabs = Make("prefabs");
        prefabs.SetActive(false);
        BuildCamera();
        BuildText();
        BuildOrange();
        BuildGenerators();
        BuildPlayer();
        BuildDungeon();
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject obj = new GameObject(name);
        if (parent) obj.transform.parent = parent.transform;
        obj.transform.position = (parent ? parent.transform.position : Vector3.zero) + new Vector3(x, y, z);
        return obj;
    }

    static GameObject Prefab(string name)
    {
        return Make(name, prefabs);
    }

    static SpriteRenderer Render(GameObject obj, string sprite = null)
    {
        SpriteRenderer render = obj.AddComponent<SpriteRenderer>();
        render.sprite = new Sprite(sprite ?? obj.name);
        render.color = Color.white;
        return render;
    }

    static TextMesh Mesh(GameObject obj, string text)
    {
        obj.AddComponent<MeshRenderer>();
        TextMesh mesh = obj.AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    static List<Sprite> Sprites(string name, int count)
    {
        List<Sprite> list = new List<Sprite>();
        for (int i = 0; i < count; i++) list.Add(new Sprite(name + i));
        return list;
    }

    static AudioSourcer Sounder(GameObject obj)
    {
        obj.AddComponent<AudioSource>();
        return obj.AddComponent<AudioSourcer>();
    }

    static DepthColoring Depth(GameObject obj, bool movable)
    {
        Render(obj);
        DepthColoring depth = obj.AddComponent<DepthColoring>();
        depth.movable = movable;
        return depth;
    }

    static void BuildCamera()
    {
        camera = Make("Main Camera", null, 0, 0, -10);
        camera.tag = "MainCamera";
        Camera cam = camera.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = 10.5f;
        camera.AddComponent<CameraMovement>().speed = 2;
        camera.AddComponent<HoverObjHolder>();
        Sounder(camera);
        hud = Make("hud", camera, 0, 0, 1);
    }

    static void BuildText()
    {
        text = Make("Text", camera, 0, -7, 1);
        text.AddComponent<Text>().text = "";
        Texts texts = text.AddComponent<Texts>();
        texts.frame.Add(Render(Make("frame", camera, 0, -7, 2)));
        texts.nextLetterDuration = 0.1f;
        texts.endLineDuration = 0.5f;
        texts.timerClosingDur = 3;
        Sounder(text);
    }
}

public static partial class SceneBuilder
{
    static void BuildOrange()
    {
        orange = Make("orange");
        BuildEvents();
        BuildSkillPages();
        MainGameLoop loop = orange.AddComponent<MainGameLoop>();
        loop.currentBiom = MainGameLoop.GenType.forestClearing;
        loop.camera = camera;
        loop.demoText = Mesh(Make("demo text", camera, 0, 8, 1), "");
        Action action = orange.AddComponent<Action>();
        action.control = Make("controls panel", camera, 0, 0, 1);
        action.control.SetActive(false);
        action.loader = orange.AddComponent<LoadTargetSceneButton>();
        orange.AddComponent<EventsHolder>();
        orange.AddComponent<Condisioner>();
        CollectableInfo collect = orange.AddComponent<CollectableInfo>();
        foreach (CollectableInfo.Name name in System.Enum.GetValues(typeof(CollectableInfo.Name)))
        {
            collect.names.Add(name);
            collect.counters.Add(0);
            collect.strings.Add(name.ToString());
            collect.cost.Add(1);
            collect.prefs.Add(Prefab(name + " item"));
        }
        collect.textEditor = Mesh(Make("food count", camera, 12, 7, 1), "");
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
        BuildBuffs();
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
        orange.AddComponent<DepthColoringHolder>();
        orange.AddComponent<AudioSource>();
        Music music = orange.AddComponent<Music>();
        music.clips.Add(new AudioClip("day music", 120));
        music.clips.Add(new AudioClip("night music", 120));
        music.timerDuration = 0.02f;
        orange.AddComponent<Senity>();
        orange.AddComponent<PlayerActions>();
        orange.AddComponent<MonstersHolder>();
        orange.AddComponent<LvlInfo>();
        orange.AddComponent<SheepFormation>().formationTImerDuration = 0.2f;
        orange.AddComponent<GamePhase>().phase = GamePhase.Phase.bloody;
        orange.AddComponent<Properties>().lightRangeGame = 10;
        orange.AddComponent<Bestiary>();
        orange.AddComponent<PlayerInfo>();
        orange.AddComponent<EverythingHolder>();
        GetItemIconAnim icons = orange.AddComponent<GetItemIconAnim>();
        foreach (CollectableInfo.Name name in System.Enum.GetValues(typeof(CollectableInfo.Name)))
        {
            icons.names.Add(name);
            icons.prefs.Add(IconPrefab(name + " icon"));
        }
        icons.plusIcon = IconPrefab("plus");
        icons.minusIcon = IconPrefab("minus");
        icons.nextShowDuration = 0.3f;
        SoundBoard sounds = orange.AddComponent<SoundBoard>();
        for (int i = 0; i < 30; i++)
        {
            sounds.sounds.Add(new AudioClip("sound " + i, 0.5f));
            sounds.volume.Add(1);
        }
        sounds.sounder = Prefab("sounder");
        Sounder(sounds.sounder).playOnStart = true;
        sounds.sounder.AddComponent<AutoDestruct>().timerDur = 1;
        Hunger hunger = orange.AddComponent<Hunger>();
        hunger.liveTakeDuration = 10;
        hunger.redShaderDuration = 0.05f;
        Glitch glitch = orange.AddComponent<Glitch>();
        glitch.camera = camera;
        GameObject glitchBox = Prefab("glitch box");
        Render(glitchBox);
        glitch.glitchBoxesPrefs = new[] { glitchBox };
        orange.AddComponent<MapHolder>().mapSize = new Vector2(6, 6);
        BoxWallSetUp walls = orange.AddComponent<BoxWallSetUp>();
        walls.boxPref = PackPrefab("wall box");
        walls.wallPrefs.Add(PackPrefab("wall"));
        orange.AddComponent<PadOfPowerControl>();
        orange.AddComponent<SpecialEventsInfo>();
        ScoreBoard score = orange.AddComponent<ScoreBoard>();
        score.scoreHud = Mesh(Make("score", camera, -12, 9, 1), "Lvl ").gameObject.AddComponent<ChangeScoreOnHud>();
        score.bestScoreHud = Mesh(Make("best score", camera, -12, 8, 1), "Best ").gameObject.AddComponent<ChangeScoreOnHud>();
        score.newBestColor = Color.green;
        GameObject tutorial = Make("Tutorial", camera, 0, 5, 1);
        loop.tutorial = tutorial.AddComponent<Tutorial>();
        text.GetComponent<Texts>().tut = loop.tutorial;
        text.GetComponent<Texts>().newSkillsFrame = skills.newSkillBox;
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

    static GameObject IconPrefab(string name)
    {
        GameObject icon = Prefab(name);
        Render(icon);
        icon.AddComponent<AutoDestruct>().timerDur = 1;
        return icon;
    }

    static GameObject PackPrefab(string name)
    {
        GameObject pack = Prefab(name);
        DepthColoring depth = Depth(pack, true);
        pack.AddComponent<DepthColoringPackHolder>().depths.Add(depth);
        return pack;
    }
}

public static partial class SceneBuilder
{
    static GameObject squarePrefab;

    static void BuildGenerators()
    {
        GameObject forest = Make("forest", Make("generators", orange));
        GameObject grass = Make("grass generator", forest);
        grass.AddComponent<GenTypeHolder>().type = MainGameLoop.GenType.forest;
        GrassGenerator grassGen = grass.AddComponent<GrassGenerator>();
        grassGen.curveGrass = true;
        grassGen.grassPref = squarePrefab = SquarePrefab();
        GameObject maze = Make("maze generator", forest);
        maze.AddComponent<GenTypeHolder>().type = MainGameLoop.GenType.forest;
        MazeGenerator mazeGen = maze.AddComponent<MazeGenerator>();
        mazeGen.wallPref = PackPrefab("maze wall");
        mazeGen.wallPrefVertical = PackPrefab("maze wall vertical");
        GameObject farm = Make("farm", Make("farm generators", orange));
        Make("monster gen farm my", farm).AddComponent<MonsterGenerator>();
        Make("envirament gen farm my", farm).AddComponent<EnviramentGenerator>();
    }

    static GameObject SquarePrefab()
    {
        GameObject square = Prefab("square");
        square.AddComponent<Square>();
        DepthColoring depth = Depth(square, true);
        square.AddComponent<DepthColoringPackHolder>().depths.Add(depth);
        DepthColoring door = Depth(Make("door", square), true);
        door.door = true;
        door.unenableOnStart = true;
        return square;
    }

    static void BuildPlayer()
    {
        GameObject bar = Make("healthBar", hud, -12, 7, 0);
        Render(bar);
        HealthBar health = bar.AddComponent<HealthBar>();
        health.healthSprites = Sprites("health", 19);
        player = Make("player", null, 0, 0, -1);
        player.tag = "Player";
        Make("gore", player).AddComponent<Gore>();
        GameObject sprite = Make("sprite", player);
        Render(sprite);
        sprite.AddComponent<Animator>();
        sprite.AddComponent<DepthColoring>().movable = true;
        GameObject sheeps = Make("sheeps", player);
        sheeps.AddComponent<PlayerSheepsHolder>();
        sheeps.AddComponent<SheepCompanionsTaker>();
        player.AddComponent<Rigidbody2D>();
        SquareMovement move = player.AddComponent<SquareMovement>();
        move.type = Square.Type.player;
        move.walkableTypes.AddRange(new[] { Square.Type.empty, Square.Type.door, Square.Type.action });
        move.allowToLeaveRoom = true;
        move.speed = 12;
        move.walkAnimName = "walk";
        move.standAnimName = "stand";
        move.teleportIfLoseTheGround = true;
        move.rangeControled = 8;
        move.sheepControledSpeed = 12;
        ControlsSettings controls = player.AddComponent<ControlsSettings>();
        controls.moveUp = KeyCode.W;
        controls.moveDown = KeyCode.S;
        controls.moveLeft = KeyCode.A;
        controls.moveRight = KeyCode.D;
        controls.shotUp = KeyCode.UpArrow;
        controls.shotDown = KeyCode.DownArrow;
        controls.shotLeft = KeyCode.LeftArrow;
        controls.shotRight = KeyCode.RightArrow;
        controls.skill1 = KeyCode.Q;
        controls.skill2 = KeyCode.E;
        controls.skill3 = KeyCode.R;
        controls.skill4 = KeyCode.F;
        controls.skill5 = KeyCode.G;
        controls.textUp = KeyCode.I;
        controls.textDown = KeyCode.K;
        controls.textAccept = KeyCode.Return;
        controls.menu = KeyCode.Escape;
        controls.Inventory = KeyCode.Tab;
        controls.doubleClickDur = 0.3f;
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.speed = 12;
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
        Death death = player.AddComponent<Death>();
        death.livePoints = 3;
        death.victom = Death.Type.player;
        CreatureType creature = player.AddComponent<CreatureType>();
        creature.type = CreatureType.Type.player;
        creature.team = CreatureType.Team.player;
        creature.health = health;
        player.AddComponent<PlayerShooting>();
        player.AddComponent<SquareBulletShot>();
        player.AddComponent<PlayerActiveSkills>();
        Sounder(player);
        text.GetComponent<Texts>().control = controls;
        orange.GetComponent<PlayerActions>().control = controls;
        orange.GetComponent<MainGameLoop>().player = player;
        orange.GetComponent<SkillsBox>().controls = controls;
    }

    static HealthBar NeedBar(string name, float y)
    {
        GameObject bar = Make(name, hud, -12, y, 0);
        Render(bar);
        HealthBar health = bar.AddComponent<HealthBar>();
        health.healthSprites = Sprites(name, 19);
        return health;
    }

    static void BuildDungeon()
    {
        dungeonGenerator = Make("Dungeon Generator");
        DungeonGen dungeon = dungeonGenerator.AddComponent<DungeonGen>();
        DungeonDepthColorignExec depth = dungeonGenerator.AddComponent<DungeonDepthColorignExec>();
        dungeon.orange = orange;
        GameObject room = Prefab("room");
        room.AddComponent<Room>();
        dungeon.roomsPrefs.Add(room);
        dungeon.timerDur = 0.3f;
        dungeon.generatingText = Mesh(Make("generating", camera, 0, 9, 1), "Generating...").gameObject;
        dungeon.lvlText = Make("level", camera, -12, 9, 1).AddComponent<Text>();
        dungeon.bossBar = Make("boss bar holder", camera, 0, 9, 1);
        dungeon.roomPrefCurrent = RoomPref(Prefab("start room"), 6, 6);
        dungeon.dungeonPrefsHolder = BuildDungeonPrefs();
        BuildMonsters(dungeon);
        player.GetComponent<PlayerMovement>().depthExec = depth;
        orange.GetComponent<MainGameLoop>().dungeonGen = dungeon;
        orange.GetComponent<BoxWallSetUp>().dungeonGen = dungeon;
    }

    static RoomPref RoomPref(GameObject obj, int sizeX, int sizeY)
    {
        RoomPref pref = obj.AddComponent<RoomPref>();
        pref.sizeX = new Vector2(sizeX, sizeX + 1);
        pref.sizeY = new Vector2(sizeY, sizeY + 1);
        return pref;
    }

    // Level 1, level 2 and level 3+ (copied and grown by InfiniteRoomPrefs with the holder's own increment).
    static GameObject BuildDungeonPrefs()
    {
        GameObject holder = Make("dungeon prefs");
        RoomPref plain = RoomPref(Prefab("plain room"), 10, 16);
        plain.minCount = 2;
        plain.maxCount = 10;
        plain.chance = 60;
        RoomPref maze = RoomPref(Prefab("maze room"), 14, 18);
        maze.maze = true;
        maze.mazeSize = new Vector2(2, 4);
        maze.minCount = 0;
        maze.maxCount = 4;
        maze.chance = 40;
        GameObject obstacle = PackPrefab("obstacle");
        maze.obstacle = obstacle;
        maze.obstacleRand = true;
        maze.obstaclesSmoother = 80;
        RoomPref[] rooms = { plain, maze };
        DungeonPref(holder, rooms, 1);
        holder.AddComponent<InfiniteRoomPrefs>();
        for (int level = 0; level < 3; level++)
        {
            DungeonPref pref = DungeonPref(Make("level " + (level + 1), holder), rooms, 5 + level);
            pref.enemysCountMod = new Vector2(level, level);
        }
        return holder;
    }

    static DungeonPref DungeonPref(GameObject obj, RoomPref[] rooms, int roomsCount)
    {
        DungeonPref pref = obj.AddComponent<DungeonPref>();
        pref.biom = MainGameLoop.GenType.forest;
        pref.roomsCount = roomsCount;
        foreach (RoomPref room in rooms)
        {
            pref.roomsPrefs.Add(room);
            pref.roomChanceMod.Add(0);
            pref.roomMinMaxMod.Add(Vector2.zero);
        }
        return pref;
    }
}
