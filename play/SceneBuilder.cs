// The start: builds the dungeon game's one scene from the game's own classes, with the values
// its Inspector held (as the code implies them). Creation order is Start order: registries first.
// Missing art is a blank placeholder.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class SceneBuilder
{
    /// <summary>
    /// Every prefab template is parented here, and the object is made inactive, so the templates
    /// stay out of the live scene.
    /// </summary>
    static GameObject prefabs;
    /// <summary>
    /// These references are filled by Build's steps in order and read by later steps; for example,
    /// BuildText parents under camera, and BuildPlayer reads text and orange.
    /// </summary>
    static GameObject orange, camera, hud, text, player, dungeonGenerator;

    // Registers the scene as scene 0, seeds Random and builds it.
    public static void Start(int seed)
    {
        // The reset, the seed and the registration all come before the first Build, so that build
        // runs on the fresh loop with the given seed.
        EngineLoop.Reset();
        Random.InitState(seed);
        // Build is registered as the builder for scene 0 and is also called once right away.
        SceneManager.RegisterScene(0, Build);
        Build();
    }

    public static void Build()
    {
        prefabs = Make("prefabs");
        // With the root inactive, its children are not active in the hierarchy, which is also why
        // View skips them.
        prefabs.SetActive(false);
        // The order matters: camera before text, since the text objects hang under it; text before
        // orange, since orange links Texts; orange before player, since the player's controls go
        // into orange's components; and BuildBossHud before BuildDungeon, which reads bossBar.
        BuildCamera();
        BuildText();
        BuildOrange();
        BuildGenerators();
        BuildPlayer();
        BuildBossHud();
        BuildDungeon();
        JoinSkills();
        BuildActiveSkills();
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject obj = new GameObject(name);
        // The object is parented first, and its world position is then set to the parent's
        // position plus the offset.
        if (parent) obj.transform.parent = parent.transform;
        // For example, hud is made under the camera at (0, 0, -10) with offset (0, 0, 1), which
        // gives (0, 0, -9); "Text" at offset (0, -7, 1) gives (0, -7, -9).
        obj.transform.position = (parent ? parent.transform.position : Vector3.zero) + new Vector3(x, y, z);
        return obj;
    }

    static GameObject Prefab(string name)
    {
        // Each prefab lands under the inactive prefabs root.
        return Make(name, prefabs);
    }

    static SpriteRenderer Render(GameObject obj, string sprite = null)
    {
        SpriteRenderer render = obj.AddComponent<SpriteRenderer>();
        // With no name given, the sprite takes the object's name; for example, "glitch box" gets
        // the sprite "glitch box".
        render.sprite = new Sprite(sprite ?? obj.name);
        render.color = Color.white;
        return render;
    }

    static TextMesh Mesh(GameObject obj, string text)
    {
        // The MeshRenderer goes next to the TextMesh because View shows a TextMesh only while its
        // renderer is enabled.
        obj.AddComponent<MeshRenderer>();
        TextMesh mesh = obj.AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    static List<Sprite> Sprites(string name, int count)
    {
        List<Sprite> list = new List<Sprite>();
        // Sprites("health", 19) yields "health0" through "health18".
        for (int i = 0; i < count; i++) list.Add(new Sprite(name + i));
        return list;
    }

    static AudioSourcer Sounder(GameObject obj)
    {
        // The AudioSource is added first, so the AudioSourcer is added to an object that already
        // has one.
        obj.AddComponent<AudioSource>();
        return obj.AddComponent<AudioSourcer>();
    }

    // Movable: a DepthColoring that is not (and has no grass below it) destroys its object.
    static DepthColoring Depth(GameObject obj)
    {
        // Render runs first, so the DepthColoring sits on an object that already has a
        // SpriteRenderer.
        Render(obj);
        DepthColoring depth = obj.AddComponent<DepthColoring>();
        depth.movable = true;
        return depth;
    }

    // A depth pack: the object's own DepthColoring in its DepthColoringPackHolder.
    static GameObject Pack(GameObject obj)
    {
        DepthColoring depth = Depth(obj);
        // The holder's depths list gets the object's own DepthColoring as its entry.
        obj.AddComponent<DepthColoringPackHolder>().depths.Add(depth);
        return obj;
    }

    static void BuildCamera()
    {
        camera = Make("Main Camera", null, 0, 0, -10);
        camera.tag = "MainCamera";
        Camera cam = camera.AddComponent<Camera>();
        cam.orthographic = true;
        // An orthographic size of 10.5 is half the view height, so the camera shows 21 units
        // vertically.
        cam.orthographicSize = 10.5f;
        camera.AddComponent<CameraMovement>().speed = 2;
        camera.AddComponent<HoverObjHolder>();
        Sounder(camera);
        // hud is one unit in front of the camera's z, and the HUD objects below are placed
        // relative to it.
        hud = Make("hud", camera, 0, 0, 1);
    }

    static void BuildText()
    {
        text = Make("Text", camera, 0, -7, 1);
        text.AddComponent<Text>().text = "";
        Texts texts = text.AddComponent<Texts>();
        // The frame shares the text's x and y but has z offset 2, one unit farther from the camera
        // than the text.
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
        // The event objects are built under orange before MainGameLoop and the other components
        // are added to it.
        BuildEvents();
        BuildSpecialEvents();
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
        // Each enum value gets one entry in each of the five lists at the same index, with counter
        // 0, cost 1 and an "<name> item" prefab.
        foreach (CollectableInfo.Name name in System.Enum.GetValues(typeof(CollectableInfo.Name)))
        {
            collect.names.Add(name);
            collect.counters.Add(0);
            collect.strings.Add(name.ToString());
            collect.cost.Add(1);
            collect.prefs.Add(Prefab(name + " item"));
        }
        collect.textEditor = Mesh(Make("food count", hud, 12, 7, 0), "");
        // BuildSkills runs before the end of this method, which reads PlayerSkills' newSkillBox,
        // and before BuildPlayer, which reads SkillsBox.
        BuildSkills();
        BuildBuffs();
        BuildDay();
        orange.AddComponent<DepthColoringHolder>();
        orange.AddComponent<Senity>();
        orange.AddComponent<PlayerActions>();
        orange.AddComponent<MonstersHolder>();
        orange.AddComponent<LvlInfo>();
        orange.AddComponent<GamePhase>().phase = GamePhase.Phase.bloody;
        orange.AddComponent<Properties>().lightRangeGame = 10;
        orange.AddComponent<Bestiary>();
        orange.AddComponent<PlayerInfo>();
        orange.AddComponent<EverythingHolder>();
        GetItemIconAnim icons = orange.AddComponent<GetItemIconAnim>();
        // The icon names and prefabs are also index-aligned with one entry per enum value; each
        // icon destroys itself after 1.
        foreach (CollectableInfo.Name name in System.Enum.GetValues(typeof(CollectableInfo.Name)))
        {
            icons.names.Add(name);
            icons.prefs.Add(IconPrefab(name + " icon"));
        }
        icons.plusIcon = IconPrefab("plus");
        icons.minusIcon = IconPrefab("minus");
        icons.nextShowDuration = 0.3f;
        SoundBoard sounds = orange.AddComponent<SoundBoard>();
        // This makes 30 clips, "sound 0" to "sound 29", each 0.5 long, with a matching volume
        // entry of 1 at the same index.
        for (int i = 0; i < 30; i++)
        {
            sounds.sounds.Add(new AudioClip("sound " + i, 0.5f));
            sounds.volume.Add(1);
        }
        sounds.sounder = Prefab("sounder");
        // The sounder template plays on start and is given AutoDestruct with a timer of 1, so each
        // copy removes itself.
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
        // The map is 6 by 6.
        orange.AddComponent<MapHolder>().mapSize = new Vector2(6, 6);
        BoxWallSetUp walls = orange.AddComponent<BoxWallSetUp>();
        walls.boxPref = PackPrefab("wall box");
        walls.wallPrefs.Add(PackPrefab("wall"));
        orange.AddComponent<PadOfPowerControl>();
        orange.AddComponent<SpecialEventsInfo>();
        // The HUDs before ScoreBoard: their Start keeps their start text, which ScoreBoard.Start writes after.
        ChangeScoreOnHud scoreHud = Mesh(Make("score", hud, -8, 9, 0), "Score ").gameObject.AddComponent<ChangeScoreOnHud>();
        ChangeScoreOnHud bestScoreHud = Mesh(Make("best score", hud, -8, 8, 0), "Best ").gameObject.AddComponent<ChangeScoreOnHud>();
        ScoreBoard score = orange.AddComponent<ScoreBoard>();
        score.scoreHud = scoreHud;
        score.bestScoreHud = bestScoreHud;
        score.newBestColor = Color.green;
        GameObject tutorial = Make("Tutorial", camera, 0, 5, 1);
        loop.tutorial = tutorial.AddComponent<Tutorial>();
        // The tutorial is shared by MainGameLoop and the dialogue box's Texts.
        text.GetComponent<Texts>().tut = loop.tutorial;
        text.GetComponent<Texts>().newSkillsFrame = orange.GetComponent<PlayerSkills>().newSkillBox;
        // BuildSanity runs after everything else on orange is in place.
        BuildSanity();
    }

    static GameObject IconPrefab(string name)
    {
        GameObject icon = Prefab(name);
        Render(icon);
        // Each icon destroys itself with a timer of 1, like the sounder.
        icon.AddComponent<AutoDestruct>().timerDur = 1;
        return icon;
    }

    static GameObject PackPrefab(string name)
    {
        return Pack(Prefab(name));
    }
}

public static partial class SceneBuilder
{
    static void BuildGenerators()
    {
        // The chain runs orange > generators > forest, and the grass and maze generators are
        // created under forest.
        GameObject forest = Make("forest", Make("generators", orange));
        GameObject grass = Make("grass generator", forest);
        // Both forest generators are tagged with the forest gen type through their GenTypeHolder.
        grass.AddComponent<GenTypeHolder>().type = MainGameLoop.GenType.forest;
        GrassGenerator grassGen = grass.AddComponent<GrassGenerator>();
        grassGen.curveGrass = true;
        // The grass generator places the square template from SquarePrefab.
        grassGen.grassPref = SquarePrefab();
        GameObject maze = Make("maze generator", forest);
        maze.AddComponent<GenTypeHolder>().type = MainGameLoop.GenType.forest;
        MazeGenerator mazeGen = maze.AddComponent<MazeGenerator>();
        mazeGen.wallPref = PackPrefab("maze wall");
        mazeGen.wallPrefVertical = PackPrefab("maze wall vertical");
        GameObject farm = Make("farm", Make("farm generators", orange));
        // The farm generators are added with their default settings.
        Make("monster gen farm my", farm).AddComponent<MonsterGenerator>();
        Make("envirament gen farm my", farm).AddComponent<EnviramentGenerator>();
    }

    static GameObject SquarePrefab()
    {
        GameObject square = Prefab("square");
        square.AddComponent<Square>();
        Pack(square);
        // Each square carries a child door DepthColoring that is marked as a door and disabled on
        // start.
        DepthColoring door = Depth(Make("door", square));
        door.door = true;
        door.unenableOnStart = true;
        return square;
    }

    static void BuildPlayer()
    {
        GameObject bar = Make("healthBar", hud, -12, 7, 0);
        Render(bar);
        HealthBar health = bar.AddComponent<HealthBar>();
        // Nineteen health sprites, "health0" to "health18", back the player's bar.
        health.healthSprites = Sprites("health", 19);
        // At z = -1 the player sits one unit in front of objects at z = 0.
        player = Make("player", null, 0, 0, -1);
        player.tag = "Player";
        Make("gore", player).AddComponent<Gore>();
        GameObject sprite = Make("sprite", player);
        Depth(sprite);
        sprite.AddComponent<Animator>();
        GameObject sheeps = Make("sheeps", player);
        sheeps.AddComponent<PlayerSheepsHolder>();
        sheeps.AddComponent<SheepCompanionsTaker>();
        player.AddComponent<Rigidbody2D>();
        SquareMovement move = player.AddComponent<SquareMovement>();
        move.type = Square.Type.player;
        // The player can walk only on empty, door and action squares, so the special's action
        // squares are reachable.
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
        ControllerNames(controls);
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.speed = 12;
        BuildNeeds();
        Death death = player.AddComponent<Death>();
        // The player's Death starts with 3 live points.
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
        // The same ControlsSettings goes to Texts, PlayerActions, MainGameLoop and SkillsBox,
        // which is why text and orange must be built before the player.
        text.GetComponent<Texts>().control = controls;
        orange.GetComponent<PlayerActions>().control = controls;
        orange.GetComponent<MainGameLoop>().player = player;
        orange.GetComponent<SkillsBox>().controls = controls;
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
        // The generating text and the level text go on the hud, so View lists them while they are
        // active and non-empty.
        dungeon.generatingText = Mesh(Make("generating", hud, 0, 9, 0), "Generating...").gameObject;
        dungeon.lvlText = Make("level", hud, -12, 9, 0).AddComponent<Text>();
        dungeon.bossBar = bossBar;
        // The start room is 6 by 6, so its ranges are (6, 7) on both axes.
        dungeon.roomPrefCurrent = RoomPref(Prefab("start room"), 6, 6);
        // Monsters come before the dungeon prefs because BuildNPCs, reached through
        // BuildDungeonPrefs, reads spawnerGen.monsters[4].
        BuildMonsters(dungeon);
        dungeon.dungeonPrefsHolder = BuildDungeonPrefs();
        BuildMadness(dungeon);
        // These links hand the generator and its depth executor to the player, the main loop and
        // the wall setup.
        player.GetComponent<PlayerMovement>().depthExec = depth;
        orange.GetComponent<MainGameLoop>().dungeonGen = dungeon;
        orange.GetComponent<BoxWallSetUp>().dungeonGen = dungeon;
    }

    static RoomPref RoomPref(GameObject obj, int sizeX, int sizeY)
    {
        RoomPref pref = obj.AddComponent<RoomPref>();
        // Each size is a range from n to n + 1; for example, the plain room's (10, 16) becomes
        // sizeX (10, 11) and sizeY (16, 17).
        pref.sizeX = new Vector2(sizeX, sizeX + 1);
        pref.sizeY = new Vector2(sizeY, sizeY + 1);
        return pref;
    }

    // Level 1, level 2 and level 3+ (copied and grown by InfiniteRoomPrefs with the holder's own increment).
    static GameObject BuildDungeonPrefs()
    {
        // The holder is not made under prefabs, so it stays active.
        GameObject holder = Make("dungeon prefs");
        RoomPref plain = RoomPref(Prefab("plain room"), 10, 16);
        plain.minCount = 2;
        plain.maxCount = 10;
        plain.chance = 60;
        RoomPref maze = RoomPref(Prefab("maze room"), 14, 18);
        maze.maze = true;
        // The maze room uses mazeSize (2, 4), up to 4 maze rooms per level and a chance of 40.
        maze.mazeSize = new Vector2(2, 4);
        maze.minCount = 0;
        maze.maxCount = 4;
        maze.chance = 40;
        GameObject obstacle = PackPrefab("obstacle");
        maze.obstacle = obstacle;
        maze.obstacleRand = true;
        maze.obstaclesSmoother = 80;
        // Plain comes first, so index 0 in every DungeonPref's mod lists refers to the plain room;
        // maze follows, then the monster, special and boss rooms.
        List<RoomPref> rooms = new List<RoomPref> { plain, maze };
        rooms.AddRange(MonsterRooms());
        rooms.AddRange(SpecialRooms());
        rooms.AddRange(BossRooms());
        // Each level one room more, and one more plain room allowed, so the extras always reach roomsCount.
        DungeonPref(holder, rooms, 1).roomMinMaxMod[0] = new Vector2(0, 1);
        holder.AddComponent<InfiniteRoomPrefs>();
        for (int level = 0; level < 3; level++)
        {
            // The three child levels get roomsCount 7, 8 and 9, and enemysCountMod (0, 0), (1, 1)
            // and (2, 2).
            DungeonPref pref = DungeonPref(Make("level " + (level + 1), holder), rooms, 7 + level);
            pref.enemysCountMod = new Vector2(level, level);
        }
        return holder;
    }

    static DungeonPref DungeonPref(GameObject obj, List<RoomPref> rooms, int roomsCount)
    {
        DungeonPref pref = obj.AddComponent<DungeonPref>();
        pref.biom = MainGameLoop.GenType.forest;
        pref.roomsCount = roomsCount;
        // Every DungeonPref shares the same RoomPref objects, each with a zero chance mod and a
        // zero min/max mod at the matching index.
        foreach (RoomPref room in rooms)
        {
            pref.roomsPrefs.Add(room);
            pref.roomChanceMod.Add(0);
            pref.roomMinMaxMod.Add(Vector2.zero);
        }
        return pref;
    }
}
