/*
 * Runs the game's flow between the room and generated levels as a Phase state machine advanced in
 * Update. LevelStartInit stores the biome and entry spot, the intoGame and game phases poll
 * MonstersHolder.safe every half second, and fadingDark clears the scene and then either builds a
 * level (GoIntoMap plus GenerateLevel) or returns to the room (GoIntoRoom). The walking phases
 * finish those transitions and give control back to PlayerMovement. lvlsBeforRoom links the two
 * branches. Generators are picked per GenType from the inspector lists, and most work goes to
 * sibling components.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainGameLoop : MonoBehaviour
{
    public Tutorial tutorial;
    public DungeonGen dungeonGen;
    /// <summary>
    /// Raised by every GenerateLevel call whose type is not blank.
    /// </summary>
    public int lvl;
    public GameObject player;
    public GameObject camera;
    /// <summary>
    /// Read by both GoIntoRoom and LevelStartInit to choose the entry side; no code in this class
    /// assigns it.
    /// </summary>
    public Door.Dir walkingIntoMapDirection;

    public Phase phase;
    WorldMapGen mapGenerator;
    MapHolder mapHolder;
    GrassGenerator grassGenerator;
    public List<GameObject> grassGens, enviramentGens, mazeGens, monstersGens;
    /// <summary>
    /// Time.time deadline shared by the intoGame, game and fadingDark phases, each of which acts
    /// only once Time.time has passed it.
    /// </summary>
    public float endGameTimer;
    public Vector2 basePlayerPosition;
    public Vector2 sciptedWalkVec;
    /// <summary>
    /// LevelStartInit sets it to 1 and each non-blank GenerateLevel lowers it; fadingDark builds a
    /// level while it is above 0 and otherwise goes to the room.
    /// </summary>
    public int lvlsBeforRoom;
    public Texts texts;
    /// <summary>
    /// MapHolder on the object named "orange", read by LevelStartInit; GenerateLevel resets
    /// mapHolder, the one found on this object.
    /// </summary>
    MapHolder map;
    public GenType currentBiom, lastBiom;
    public TextMesh demoText;
    /// <summary>
    /// Update has a case for every phase except room, so room stays idle until another call changes
    /// the phase.
    /// </summary>
    public enum Phase
    {
        game,
        intoGame,
        fadingDark,
        walkingIntoRoom,
        room,
        walkingIntoMap
    }
    public enum GenType
    {
        blank,
        forest,
        farm,
        myFarm,
        mapForest,
        mapFarm,
        forestClearing,
        fruitForest,
        empty,
        alpha
    }
    void Start()
    {
        phase = Phase.room;
        texts = GameObject.Find("Text").GetComponent<Texts>();
        player = GameObject.Find("player");
        map = GameObject.Find("orange").GetComponent<MapHolder>();
        mapGenerator = GetComponent<WorldMapGen>();
        mapHolder = GetComponent<MapHolder>();
    }

    
    /// <summary>
    /// Runs after each finished MapMovement step: plays a short glitch, clears spawned content only
    /// in the game phase, stops the player and flips the swap objects.
    /// </summary>
    public void Swap()
    {
        GetComponent<Glitch>().GlitchStart(0.3f);
        switch (phase)
        {
            case Phase.game:
                GetComponent<EverythingHolder>().DestroyEveryFuckingThing();
                break;
            default:
                break;
        }
        player.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
        GetComponent<VisibilitySwapObjectsHolder>().Swap();
    }
    public void GenerateLevel(GenType type)
    {
        // Blank builds nothing and leaves lvl and lvlsBeforRoom unchanged.
        if (type == GenType.blank) return;
        if (type == GenType.myFarm)
        {
            mapHolder.mapSize = new Vector2(16, 10);
            GetComponent<FurGrowCycle>().ShaveSome();
        }
        lvl++;
        lvlsBeforRoom--;
        // Rebuilds a 3 by 2 grid offset by (-6,-8), so block [0,0] sits at (-21.5,1.5) and [2,1]
        // at (-17.5,-0.5); the generators below fill this grid.
        mapHolder.ResetMap(new Vector2(-6f, -8), new Vector2(3, 2));
        // A lookup returns null for a GenType missing from its list, so each type passed here
        // needs both a maze and an environment generator.
        GetMazeGen(type).Generate(3);
        GetEnviramnentGen(type).Generate();
        // A pending howlingFromSouth event is applied once and then cleared; the branch tests
        // currentBiom, not the type argument.
        if (GetComponent<SpecialEventsInfo>().IsActive(Action.Name.howlingFromSouth))
        {
            if (currentBiom == GenType.myFarm)
            {
                // Integer Random.Range excludes its maximum, so 1 to 3 wolves.
                GetComponent<SpecialEventsInfo>().SpawnWolfsNum(Random.Range(1, 4));
            }
            else
            {
                int sheepCount = GetComponent<CollectableInfo>().GetCount(CollectableInfo.Name.sheep);
                // Removes between half and all sheep: with 5 sheep, Random.Range(2, 6) takes 2 to
                // 5; with 0 sheep nothing changes.
                GetComponent<CollectableInfo>().Add(CollectableInfo.Name.sheep, -Random.Range(sheepCount / 2, sheepCount + 1));
            }
            GetComponent<SpecialEventsInfo>().SetActiveEvent(Action.Name.howlingFromSouth, false);
        }
        camera.GetComponent<CameraMovement>().UpdateCamera();
        GetComponent<Bestiary>().NewLevelTrigger();
    }
    public void GenerateRoomInside(GenType type, Room room, bool maze, Vector2 mazeWallsCount)
    {
        GetGrassGen(type).GenerateGround(room);
        GetComponent<BoxWallSetUp>().Generate(0, room);
        // Half the time adds a maze; the float wall count is truncated, so a draw of 3.7 gives 3
        // walls.
        if (maze && Random.Range(0, 100) < 50) GetMazeGen(type).Generate((int)Random.Range(mazeWallsCount.x, mazeWallsCount.y));
    }
    /// <summary>
    /// Returns the generator on the first entry whose GenTypeHolder matches, or null; the next
    /// three lookups work the same way.
    /// </summary>
    GrassGenerator GetGrassGen(GenType type)
    {
        for (int i = 0; i < grassGens.Count; i++)
        {
            if (grassGens[i].GetComponent<GenTypeHolder>().type == type) return grassGens[i].GetComponent<GrassGenerator>();
        }
        return null;
    }
    EnviramentGenerator GetEnviramnentGen(GenType type)
    {
        for (int i = 0; i < enviramentGens.Count; i++)
        {
            if (enviramentGens[i].GetComponent<GenTypeHolder>().type == type) return enviramentGens[i].GetComponent<EnviramentGenerator>();
        }
        return null;
    }
    MazeGenerator GetMazeGen(GenType type)
    {
        for (int i = 0; i < mazeGens.Count; i++)
        {
            if (mazeGens[i].GetComponent<GenTypeHolder>().type == type) return mazeGens[i].GetComponent<MazeGenerator>();
        }
        return null;
    }
    public MonsterGenerator GetMonsterGen(GenType type)
    {
        for (int i = 0; i < monstersGens.Count; i++)
        {
            if (monstersGens[i].GetComponent<GenTypeHolder>().type == type) return monstersGens[i].GetComponent<MonsterGenerator>();
        }
        return null;
    }

    /// <summary>
    /// Starts a level entry in slow motion (timeScale 0.1, animation speed 5); the walkingIntoMap
    /// case in the next Update restores both and re-enables movement in a single frame.
    /// </summary>
    public void GoIntoMap()
    {
        GetComponent<Action>().actionsQueaue.Add(Action.Name.newPleaceSign);
        player.GetComponent<TouchGlitchTrigerer>().active = true;
        phase = Phase.walkingIntoMap;
        player.GetComponent<PlayerMovement>().enabled = false;
        player.transform.GetChild(1).GetComponent<Animator>().Play("player walk");
        player.transform.GetChild(1).GetComponent<Animator>().speed = 5f;
        player.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
        Time.timeScale = 0.1f;
        camera.GetComponent<CameraMovement>().phase = CameraMovement.Phase.lvl;
        // The camera starts its lvl phase from the player's position.
        camera.transform.position = player.transform.position;
    }
    /// <summary>
    /// Places the player at the room edge for the stored direction; Update then walks it to the
    /// room centre (-40,0).
    /// </summary>
    public void GoIntoRoom()
    {
        GetComponent<LogicalMap>().ChangCurrentTo();
        GetComponent<Action>().actionsQueaue.Add(Action.Name.newPleaceSign);
        GetComponent<CollectableSpownerHolder>().Spown();
        player.GetComponent<PlayerMovement>().enabled = false;
        player.transform.GetChild(1).GetComponent<Animator>().Play("player walk");
        switch (walkingIntoMapDirection)
        {
            case Door.Dir.up:
                // Entering from up starts 14 units above the centre, so the walk goes straight
                // down to (-40,0).
                basePlayerPosition = new Vector2(-40, 14);
                sciptedWalkVec = new Vector2(0, -1);
                break;
            case Door.Dir.down:
                basePlayerPosition = new Vector2(-40, -14);
                sciptedWalkVec = new Vector2(0, 1);
                break;
            case Door.Dir.right:
                basePlayerPosition = new Vector2(-24, -0.5f);
                sciptedWalkVec = new Vector2(-1, 0);
                // Only the horizontal entries set facing: right resets rotation, left turns the
                // player 180 degrees about y.
                player.transform.rotation = Quaternion.Euler(0, 0, 0);
                break;
            case Door.Dir.left:
                basePlayerPosition = new Vector2(-56, 0);
                sciptedWalkVec = new Vector2(1, 0);
                player.transform.rotation = Quaternion.Euler(0, 180, 0);
                break;
        }
        phase = Phase.walkingIntoRoom;
        player.transform.position = basePlayerPosition;
        // Sheep are moved after the teleport so they arrive with the player.
        player.transform.GetChild(2).GetComponent<PlayerSheepsHolder>().MoveSheepsToPlayer();
        player.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
        camera.GetComponent<CameraMovement>().phase = CameraMovement.Phase.room;
        // The room camera stays fixed over the centre.
        camera.transform.position = new Vector3(-40, 0, -20);
        GetComponent<FurGrowCycle>().ShaveSome();

    }

    /// <summary>
    /// Prepares the next level: one level before the room, actions queued on Action, the biome, and
    /// an entry point with a walk vector on the side named by walkingIntoMapDirection. The skill
    /// gift is queued only when the current logical map is not myFarm.
    /// </summary>
    public void LevelStartInit(GenType biom)
    {
        lvlsBeforRoom = 1;
        player.GetComponent<PlayerMovement>().enabled = false;
        if (GetComponent<LogicalMap>().GetCurrentLogical().type != MainGameLoop.GenType.myFarm) GetComponent<Action>().actionsQueaue.Add(Action.Name.giveNewSkillInit);
        GetComponent<Action>().actionsQueaue.Add(Action.Name.changeStateToIntoGame);
        phase = Phase.room;
        currentBiom = biom;
        switch (walkingIntoMapDirection)
        {
            case Door.Dir.up:
                // For mapSize (3,2), GetMapSize() is (-9.5,-5.5), so an up entry starts at
                // (-12.5,-3); these walk vectors have length 10, against 1 in GoIntoRoom.
                basePlayerPosition = new Vector2(map.GetMapSize().x - map.mapSize.x, -map.GetMapSize().y - 8.5f);
                sciptedWalkVec = new Vector2(0, 10);
                break;
            case Door.Dir.down:
                basePlayerPosition = new Vector2(map.GetMapSize().x - map.mapSize.x, 18.5f);
                sciptedWalkVec = new Vector2(0, -10);
                break;
            case Door.Dir.right:
                basePlayerPosition = new Vector2(-24.5f, -map.GetMapSize().y + map.mapSize.y);
                sciptedWalkVec = new Vector2(10, 0);
                break;
            case Door.Dir.left:
                basePlayerPosition = new Vector2(map.GetMapSize().x + 8.5f, -map.GetMapSize().y + map.mapSize.y);
                sciptedWalkVec = new Vector2(-10, 0);
                break;
        }
    }

    void Update()
    {
        // Menu input is read only while no text is shown.
        if (texts.state == Texts.State.invisible)
        {
            // && binds tighter than ||, so the keyboard key always counts, while the controller
            // button counts only when MonstersHolder reports safe.
            if (Input.GetKeyDown(player.GetComponent<ControlsSettings>().menu) || (Input.GetButtonDown(player.GetComponent<ControlsSettings>().menuC) && GetComponent<MonstersHolder>().IsItSafe()))
            {
                // When the skills box is open, the menu input only closes it for this frame.
                if (GetComponent<SkillsBox>().allSpritesOfBox[0].enabled)
                {
                    GetComponent<SkillsBox>().Visible(false);
                    return;
                }
                if (GetComponent<Action>().control.active)
                {
                    GetComponent<Action>().control.SetActive(false);
                }
                if (texts.state != Texts.State.invisible && player.GetComponent<PlayerMovement>().enabled)
                {
                    GetComponent<Action>().Init(Action.Name.endText);
                    return;
                }
                // Ends the text if the last journal event is the player actions or a skill
                // description; otherwise refreshes PlayerActions and opens that event.
                if (GetComponent<EventsHolder>().jurnal.Count > 0
                    && (GetComponent<EventsHolder>().GetLastEvent() == SingelEvent.Name.playerActions || GetComponent<EventsHolder>().GetLastEvent() == SingelEvent.Name.skillDes)
                    && texts.state != Texts.State.invisible)
                {
                    texts.EventEnd();
                }
                else
                {
                    GetComponent<PlayerActions>().UpIt();
                    GetComponent<EventsHolder>().EventInit(SingelEvent.Name.playerActions);
                }
            }
        }
        switch (phase)
        {
            case Phase.walkingIntoRoom:
                // The distance test uses only x and y; the player moves at 6 units per second
                // toward z -10 until within 1 unit, then control returns and the phase becomes
                // room.
                if (Vector2.Distance(player.transform.position, new Vector2(-40, 0)) > 1)
                {
                    player.transform.GetChild(1).GetComponent<Animator>().Play("player walk");
                    player.transform.position = Vector3.MoveTowards(player.transform.position, new Vector3(-40, 0, -10), 1 * Time.deltaTime * 6);
                }
                else
                {
                    GetComponent<MonstersHolder>().safe = true;
                    GetComponent<SpecialEventsInfo>().ActivatorsSet();
                    GetComponent<DayTimeCounter>().UpdateDayTime();
                    player.GetComponent<PlayerMovement>().enabled = true;
                    phase = Phase.room;
                    GetComponent<GamePhase>().phase = GamePhase.Phase.bloody;
                    player.GetComponent<TouchGlitchTrigerer>().active = false;
                }
                break;
            case Phase.walkingIntoMap:
                // No waiting here: the map entry completes on the first frame and the phase
                // becomes game.
                GetComponent<MonstersHolder>().CheckForNoMonsters();
               
                player.transform.GetChild(2).GetComponent<PlayerSheepsHolder>().MoveSheepsToPlayer();
                GetComponent<DayTimeCounter>().UpdateDayTime();

                player.GetComponent<PlayerMovement>().enabled = true;
                Time.timeScale = 1f;
                player.transform.GetChild(1).GetComponent<Animator>().speed = 1f;
                phase = Phase.game;
                player.GetComponent<TouchGlitchTrigerer>().active = false;
                GetComponent<CollectableSpownerHolder>().Despown();
                break;
            case Phase.intoGame:
                // Once the timer passes, a safe state freezes input, keeps a third of the last
                // velocity as a glide and starts a 0.75 s fade; otherwise it checks again in 0.5
                // s. Clearing safe keeps the fade from starting twice.
                if (endGameTimer < Time.time)
                {
                    if (GetComponent<MonstersHolder>().safe)
                    {
                        player.GetComponent<PlayerMovement>().enabled = false;
                        player.GetComponent<Rigidbody2D>().velocity = GetComponent<Action>().lastPlayerVel / 3;

                        player.transform.GetChild(1).GetComponent<Animator>().Play("player walk");
                        phase = Phase.fadingDark;
                        endGameTimer = Time.time + 0.75f;
                        GetComponent<MonstersHolder>().safe = false;
                    }
                    else endGameTimer = Time.time + 0.5f;
                }
                break;
            case Phase.game:
                if (endGameTimer < Time.time)
                {
                    // The myFarm biome never leaves the game phase here; it keeps rechecking every
                    // 0.5 s.
                    if (GetComponent<MonstersHolder>().safe && currentBiom != GenType.myFarm)
                    {
                        phase = Phase.room;
                    }
                    else endGameTimer = Time.time + 0.5f;
                }
                break;
            case Phase.fadingDark:
                if (endGameTimer < Time.time)
                {
                    GetComponent<EverythingHolder>().DestroyEveryFuckingThing();
                    // With the 1 from LevelStartInit, the first fade builds a level and drops the
                    // count to 0, so the next fade leads to the room.
                    if (lvlsBeforRoom > 0)
                    {
                        GoIntoMap();
                        GenerateLevel(currentBiom);
                        GetComponent<Action>().SetTimerAction(Action.Name.setLevelInfo, 1);
                    }
                    else GoIntoRoom();
                }
                break;
        }
    }

}
