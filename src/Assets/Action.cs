/*
 * Runs the game's scripted actions: each value of the Name enum maps to one block in Init that
 * changes the player, the map, the shop, buffs or the dialog text. Actions arrive in three ways:
 * Init runs one at once, actionsQueaue holds actions that Update starts one per frame once the
 * dialog text is invisible, and one timed slot fires a single action after a delay. The object in
 * triggerer and the menu index in choosenPose give context to many actions, and several actions
 * call Init again or queue a follow-up. Start must resolve the scene references before Update or
 * Init use them.
 */
using System.Collections.Generic;
using UnityEngine;

public class Action : MonoBehaviour
{
    /// <summary>
    /// The list order of these values is not used by the code shown; actions are picked only by
    /// name in the switch in Init and Update.
    /// </summary>
    public enum Name { none, sleep, sleepOnGround, sleepInit, goToForestInit,
        goToNeighbourFarmInit, goToYourFarmInit,goToForest,goToNeighbourFarm,
        goToYourFarm, pushBack, grabWeapon,goToHome, sign,simpleText, farmerConversationInit,
        farmerConversationLeave, shopInit, buy, backUp, eatIt, partyTime, stopAnim, giveNewSkillInit,
        giveNewSkill, sheepCompanionTakingInit, sheepCompanionTakingDisactivate,
        ReleasSheeps, activateSpecialEvents, initSleepText, goToYourFarmText, goToFarmText, gotToForestText,
        goToForestNightText, howlingFromSouth,skip, keepSleeping,waitAndListen,askWhoIsThis, openDoor,
        lookFromWindow, shouteGoAway, partyTimeInit, leaveParty, partyEnd, goToForestNight, showPossibleRoutes,
        choseRoute, weaponDes, newPleaceSign, showSkills,lastAction, lastEvent, unclockPrepared, setLevelInfo, changeStateToIntoGame,
        goToHomeExe, choseRouteExe, endText,endSeelp, eyeOpen, houseGlitch, glichMyParent, footBallStart, selfEventTrigger,
        freezeFarmer, updateDepthColoring, GenerateNextDungeon, GAMEOVER, Manu, LeaveToMenu, TrapPlayer,
        BUFFremoveUnpernament, BUFFpernamentUnprenament, BUFFaddPossitiveAndNegative, showControl };
    /// <summary>
    /// Object that showControl shows or hides by flipping its active state.
    /// </summary>
    public GameObject control;
    private GameObject orange;
    public Texts texts;
    private DayTimeCounter dtc;
    private EventsHolder eventsHolder;
    private MainGameLoop mgl;
    private GameObject player;
    /// <summary>
    /// Actions waiting to run; Update starts the first one only while texts.state is invisible, so
    /// each queued step waits for the current dialog to close.
    /// </summary>
    public List<Name> actionsQueaue = new List<Name>();
    /// <summary>
    /// Last non-zero player velocity, kept so goToHomeExe can keep the player drifting in that
    /// direction during the fade even if the body has just stopped.
    /// </summary>
    public Vector2 lastPlayerVel;
    private Rigidbody2D playerRig;
    /// <summary>
    /// Object whose trigger started the current action; many cases read its components or its
    /// parent (the farmer for conversations and shops), so it must be set before Init runs those
    /// cases.
    /// </summary>
    public GameObject triggerer;
    private MonsterGenerator myFarmMonsterGen;
    private EnviramentGenerator myFarmEnviramentGen;
    private CollectableInfo collectInfo;
    /// <summary>
    /// Time at which Update next runs its tick switch; after each tick it is pushed forward by
    /// nextActionTimerDuration, which stays 0 until a sleep action sets it, so the tick runs every
    /// frame until then.
    /// </summary>
    private float nextActionTimer;
    private float nextActionTimerDuration;
    /// <summary>
    /// Ticks left in the current sleep; Update decrements it once per tick.
    /// </summary>
    private int sleepCounter;
    /// <summary>
    /// Action started by the latest Init call; Update's tick switch reads it to drive sleep. Nested
    /// Init calls overwrite it with the inner action.
    /// </summary>
    private Name name;
    /// <summary>
    /// Index of the option picked in the current menu; buy, giveNewSkill and choseRoute read it as
    /// an index into their own lists.
    /// </summary>
    public int choosenPose;
    /// <summary>
    /// Route index copied from choosenPose in choseRoute, so it survives the skill menu that runs
    /// in between and reuses choosenPose.
    /// </summary>
    private int choosenPoseRoute;
    private float actionTimer;
    private bool timerActionActive;
    private Name onTimerAction;
    /// <summary>
    /// Log of every action Init has finished, in finish order; lastAction replays its last entry.
    /// </summary>
    public List<Name> jurnal;
    public GameObject deathScreen;
    public GameObject deathButtons;
    public GameObject restOfCanvas;
    public LoadTargetSceneButton loader;
    public AudioClip bossClip;
    /// <summary>
    /// Arms the single timed slot; a second call before it fires replaces the first action and its
    /// delay.
    /// </summary>
    public void SetTimerAction(Name action,float delay)
    {
        onTimerAction = action;
        timerActionActive = true;
        actionTimer = Time.time + delay;
    }


    // Update is called once per frame
    void Update()
    {
        // Starts at most one queued action per frame, and only while no text is shown, so a chain
        // of queued actions plays one dialog at a time.
        if(actionsQueaue.Count > 0 && texts.state == Texts.State.invisible)
        {
            Init(actionsQueaue[0]);
            actionsQueaue.RemoveAt(0);
        }

        // Stores only moving velocities, so lastPlayerVel keeps the last real direction after the
        // player stops.
        if (playerRig && playerRig.velocity != new Vector2(0, 0))
        {
            lastPlayerVel = playerRig.velocity;
        }

        // Repeating tick used by sleep: with a 0.05 s duration it fires about twenty times a
        // second.
        if (nextActionTimer < Time.time)
        {
            switch (name)
            {
                case Name.sleep:
                    // Post-decrement: with sleepCounter 18 the checks see 18, 17 … 1, which gives
                    // 18 UpdateDayTime calls (about 0.9 s). The next check sees 0 and ends the
                    // sleep through endSeelp.
                    if (sleepCounter-- > 0)
                    {
                        GetComponent<DayTimeCounter>().UpdateDayTime();
                    }
                    else
                    {
                        Init(Name.endSeelp);
                    }
                    break;
                case Name.sleepOnGround:
                    break;
            }
            nextActionTimer = Time.time + nextActionTimerDuration;
        }
        // The timed action fires once and then disarms; it must be armed again with SetTimerAction
        // to fire again.
        if(timerActionActive && actionTimer < Time.time)
        {
            Init(onTimerAction);
            timerActionActive = false;
        }
    }
    /// <summary>
    /// Runs one action at once. The switch does the work, then the action is logged in jurnal; when
    /// a case calls Init again, the inner action is logged before the outer one.
    /// </summary>
    public void Init(Name name)
    {
        this.name = name;
        switch (name)
        {
            case Name.none:
                texts.EventEnd();
                break;
            case Name.sleep:
                // Uses up one use of the sleeping spot in the last room before the sleep starts.
                GetComponent<MainGameLoop>().dungeonGen.GetComponent<DungeonDepthColorignExec>()
                    .roomLast.actionerRef.GetComponent<ActionerPleacer>().amountOfPossibleUses--;
                GetComponent<DepthColoringHolder>().FadeIntoDark();
                player.GetComponent<PlayerMovement>().enabled = false;
                GetComponent<DayTimeCounter>().timeWithOutSleep = 0;
                GetComponent<DayTimeCounter>().sleeping = true;
                // 18 ticks at 0.05 s each make about 0.9 s of sleep, with one day-time step per
                // tick; see Update.
                sleepCounter = 18;
                nextActionTimerDuration = 0.05f;
                nextActionTimer = nextActionTimerDuration + Time.time;
                texts.EventEnd();
                break;
            case Name.sleepOnGround:
                // Sleeping on the ground sets time without sleep to 30, not 0, and uses a shorter
                // count of 7.
                GetComponent<DayTimeCounter>().timeWithOutSleep =30;
                GetComponent<DayTimeCounter>().sleeping = true;
                sleepCounter = 7;
                nextActionTimerDuration = 0.05f;
                nextActionTimer = nextActionTimerDuration + Time.time;
                texts.EventEnd();
                break;
            case Name.sleepInit:
                // Queued, not run now, so the sleep prompt only appears once the current text has
                // closed.
                actionsQueaue.Add(Name.initSleepText);
                break;
            case Name.initSleepText:
                // Sleep is offered only at stamina 50 or lower; insomnia blocks it with a plain
                // message. Otherwise the "not sleepy" event shows and movement is turned back on.
                if(player.GetComponent<PlayerNeeds>().stamina <= 50)
                {
                    if (GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.insomnia))
                    {
                        eventsHolder.PushText("You can't sleep.");
                    }
                    else
                    {
                        eventsHolder.EventInit(SingelEvent.Name.openDoor);
                    }
                }
                else
                {
                    eventsHolder.EventInit(SingelEvent.Name.notSleepy);
                    player.GetComponent<PlayerMovement>().enabled = true;
                }
                break;
            case Name.goToYourFarmInit:
                BlockPlayer();
                Init(Name.activateSpecialEvents);
                // The travel text is queued only if activateSpecialEvents, run just above, left
                // the queue empty, so a special event shown there takes the place of the travel
                // prompt.
                if(actionsQueaue.Count == 0)
                    actionsQueaue.Add(Name.goToYourFarmText);
                break;
            case Name.goToForestInit:
                BlockPlayer();
                Init(Name.activateSpecialEvents);
                // A day-time counter above 70 counts as night and picks the night forest prompt,
                // which leads to goToForestNight and its higher monster cost.
                if (GetComponent<DayTimeCounter>().counter > 70)
                {
                    if (actionsQueaue.Count == 0)
                        actionsQueaue.Add(Name.goToForestNightText);
                }
                else
                {
                    if (actionsQueaue.Count == 0)
                        actionsQueaue.Add(Name.gotToForestText);
                }
                break;
            case Name.goToNeighbourFarmInit:
                BlockPlayer();
                Init(Name.activateSpecialEvents);
                if (actionsQueaue.Count == 0)
                    actionsQueaue.Add(Name.goToFarmText);
                break;
            case Name.goToYourFarmText:
                eventsHolder.EventInit(SingelEvent.Name.goToYourFarm);
                break;
            case Name.goToFarmText:
                eventsHolder.EventInit(SingelEvent.Name.goToNeighbourFarm);
                break;
            case Name.gotToForestText:
                eventsHolder.EventInit(SingelEvent.Name.goToForest);
                break;
            case Name.goToForestNightText:
                eventsHolder.EventInit(SingelEvent.Name.goToForestNight);
                break;
            case Name.goToYourFarm:
                // My-farm monster budget grows with the flock, e.g. 5 sheep give a cost of 15. Hay
                // count sets the first environment chance.
                myFarmMonsterGen.cost = collectInfo.GetCount(CollectableInfo.Name.sheep) * 3;
                myFarmEnviramentGen.chanceNums[0] = collectInfo.GetCount(CollectableInfo.Name.hay);
                player.transform.GetChild(1).GetComponent<Animator>().Play("player walk");
                mgl.LevelStartInit(MainGameLoop.GenType.myFarm);
                // When leaving from the home block, the logical map moves to the home neighbour
                // for this place: index 0 is my farm, 1 the neighbour farm and 2 the forest.
                if (GetComponent<LogicalMap>().GetCurrentLogical().type == MainGameLoop.GenType.blank)
                {
                    GetComponent<LogicalMap>().ChangCurrentTo(GetComponent<LogicalMap>().home.neighbours[0]);
                }
                texts.EventEnd();
                break;
            case Name.goToForest:
                GetComponent<MainGameLoop>().GetMonsterGen(MainGameLoop.GenType.forest).cost = 10;
                // Random.Range with ints excludes the top value, so the forest is 16–31 wide and
                // 12–19 high.
                GetComponent<MapHolder>().mapSize = new Vector2(Random.Range(16, 32), Random.Range(12, 20));
                player.transform.GetChild(1).GetComponent<Animator>().Play("player walk");
                mgl.LevelStartInit(MainGameLoop.GenType.forest);
                if (GetComponent<LogicalMap>().GetCurrentLogical().type == MainGameLoop.GenType.blank)
                {
                    GetComponent<LogicalMap>().ChangCurrentTo(GetComponent<LogicalMap>().home.neighbours[2]);
                }
                texts.EventEnd();
                break;
            case Name.goToForestNight:
                // Night forest uses the same map size as the day forest but a monster cost of 30
                // instead of 10.
                GetComponent<MainGameLoop>().GetMonsterGen(MainGameLoop.GenType.forest).cost = 30;
                GetComponent<MapHolder>().mapSize = new Vector2(Random.Range(16, 32), Random.Range(12, 20));
                player.transform.GetChild(1).GetComponent<Animator>().Play("player walk");
                mgl.LevelStartInit(MainGameLoop.GenType.forest);
                if (GetComponent<LogicalMap>().GetCurrentLogical().type == MainGameLoop.GenType.blank)
                {
                    GetComponent<LogicalMap>().ChangCurrentTo(GetComponent<LogicalMap>().home.neighbours[2]);
                }
                texts.EventEnd();
                break;
            case Name.goToNeighbourFarm:
                GetComponent<MainGameLoop>().GetMonsterGen(MainGameLoop.GenType.farm).cost = 10;
                // Neighbour farm maps are 16–19 wide and 12–29 high.
                GetComponent<MapHolder>().mapSize = new Vector2(Random.Range(16, 20), Random.Range(12, 30));
                player.transform.GetChild(1).GetComponent<Animator>().Play("player walk");
                mgl.LevelStartInit(MainGameLoop.GenType.farm);
                if (GetComponent<LogicalMap>().GetCurrentLogical().type == MainGameLoop.GenType.blank)
                {
                    GetComponent<LogicalMap>().ChangCurrentTo(GetComponent<LogicalMap>().home.neighbours[1]);
                }
                texts.EventEnd();
                break;
            case Name.pushBack:
                print("push!");
                // Velocity aims at the point (-40, 0) and scales with distance, e.g. a player at
                // (10, 0) gets (-150, 0). The push gets stronger the farther the player is from
                // that point.
                player.GetComponent<Rigidbody2D>().velocity = (new Vector2(-40, 0) - (Vector2)player.transform.position)*3;
                player.GetComponent<PlayerMovement>().enabled = true;
                break;
            case Name.grabWeapon:
                // The weapon is parented to child 1, the player's visual, whose rotation is zeroed
                // first so the weapon starts upright. Its trigger is turned off so it cannot be
                // picked up again.
                player.transform.GetChild(1).rotation = Quaternion.Euler(0, 0, 0);
                player.GetComponent<PlayerWeapon>().hand = triggerer.GetComponent<Weapon>().type;
                player.GetComponent<PlayerWeapon>().waeponBody = triggerer;
                triggerer.GetComponent<ActionOnTrigger>().active = false;
                triggerer.GetComponent<Weapon>().enabled = true;
                triggerer.transform.parent = player.transform.GetChild(1);
                texts.EventEnd();
                break;
            case Name.goToHome:
                // Going home first shows the skill choice. goToHomeExe is queued, so it only runs
                // after the skill menu text closes.
                Init(Name.giveNewSkillInit);
                actionsQueaue.Add(Name.goToHomeExe);
                break;
            case Name.goToHomeExe:
                // Sheep collecting is turned off before leaving; dead sheep are checked on the
                // farm each time the player returns home.
                player.transform.GetChild(2).GetComponent<SheepCompanionsTaker>().active = false;
                GetComponent<FurGrowCycle>().CheckForDeadSheeps();
                GetComponent<DepthColoringHolder>().FadeIntoDark();
                player.GetComponent<PlayerMovement>().enabled = false;
                // The player keeps sliding in the last moving direction at a third of that speed
                // while the screen fades. The main loop's fading phase and its 0.75 s timer then
                // take over the level end.
                player.GetComponent<Rigidbody2D>().velocity = GetComponent<Action>().lastPlayerVel/3;
                player.transform.GetChild(1).GetComponent<Animator>().Play("player walk");
                GetComponent<MainGameLoop>().phase = MainGameLoop.Phase.fadingDark;
                GetComponent<MainGameLoop>().endGameTimer = Time.time + 0.75f;
                texts.EventEnd();
                break;
            case Name.sign:
                // A sign shows all lines of the trigger's text, while simpleText below shows one
                // random line. Random.Range's int upper bound is excluded, so the index stays
                // within the list.
                texts.DisplayText(triggerer.GetComponent<SingelEvent>().text, 0, triggerer.GetComponent<SingelEvent>().specialSymbols);
                break;
            case Name.simpleText:
                texts.DisplayText(
                    triggerer.GetComponent<SingelEvent>().text[Random.Range(0, triggerer.GetComponent<SingelEvent>().text.Count)],
                    0, triggerer.GetComponent<SingelEvent>().specialSymbols,1);
                break;
            case Name.farmerConversationInit:
                // Talking only works while the farmer's unfirenldy skill level is 0. The farmer is
                // stopped and frozen in place, and reputation of 0 or more opens the normal
                // conversation instead of the distrust event.
                if (triggerer.transform.parent.GetComponent<Skills>().GetLevelOfSkill(Skills.SkillName.unfirenldy) == 0)
                {
                    triggerer.transform.parent.GetChild(1).GetComponent<Animator>().Play("farmer stand");
                    triggerer.transform.parent.GetComponent<FarmerMovement>().enabled = false;
                    triggerer.transform.parent.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                    triggerer.transform.parent.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
                    if (orange.GetComponent<ReputationInfo>().farmerReputation >= 0)
                    {
                        eventsHolder.EventInit(SingelEvent.Name.coversation);
                    }
                    else
                    {
                        eventsHolder.EventInit(SingelEvent.Name.doNotTrust);
                    }
                }
                break;
            case Name.farmerConversationLeave:
                // Unfreezes the farmer but keeps rotation frozen, then gives movement back.
                triggerer.transform.parent.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
                triggerer.transform.parent.GetComponent<FarmerMovement>().enabled = true;
                texts.EventEnd();
                break;
            case Name.shopInit:
                ShopInit();
                eventsHolder.EventInit(SingelEvent.Name.shop);
                break;
            case Name.buy:
                // The farmer's CollectableInfo holds the stock as parallel lists: names, strings,
                // counters, cost and prefs, all indexed by choosenPose.
                CollectableInfo farmerInfo = triggerer.transform.parent.GetComponent<CollectableInfo>();
                CollectableInfo playerInfo = orange.GetComponent<CollectableInfo>();
                // A sale needs enough fur for the price and at least one item in stock; otherwise
                // only the not-enough-money event runs.
                if(playerInfo.GetCount(CollectableInfo.Name.fur) >= farmerInfo.cost[choosenPose] && farmerInfo.counters[choosenPose] > 0)
                {
                    // Each purchase adds 0.1 reputation while it is below 12, so it can end just
                    // above 12, e.g. 11.95 becomes 12.05.
                    if (orange.GetComponent<ReputationInfo>().farmerReputation < 12)
                    {
                        orange.GetComponent<ReputationInfo>().farmerReputation += 0.1f;
                    }
                    farmerInfo.counters[choosenPose]--;
                    playerInfo.Add(farmerInfo.names[choosenPose],1);
                    // A prefab is spawned at the farmer's position only when the item has one.
                    if(farmerInfo.prefs[choosenPose]) Instantiate(farmerInfo.prefs[choosenPose],triggerer.transform.position,Quaternion.identity);
                    List<string> newSymbols = new List<string>();
                    newSymbols.Add(farmerInfo.strings[choosenPose]);
                    playerInfo.Add(CollectableInfo.Name.fur, -farmerInfo.cost[choosenPose]);
                    // The buy message gets the item's display string as its special symbol before
                    // the event starts.
                    eventsHolder.GetEvent(SingelEvent.Name.buy).SetSpecial(newSymbols);
                    eventsHolder.EventInit(SingelEvent.Name.buy);
                }
                else
                {
                    eventsHolder.EventInit(SingelEvent.Name.notEnoughtMonay);
                }
                break;
            case Name.backUp:
                // Returns to the shop after a purchase: ShopInit rebuilds the shop event with the
                // new stock counts. Its text and symbols are copied item by item into the text box
                // lists, so later clears of the event's lists do not empty what is on screen. The
                // backup is then saved and the symbols are filled in.
                texts.BackUp();
                ShopInit();
                texts.texts.Clear();
                List<string> strings = eventsHolder.GetEvent(SingelEvent.Name.shop).text;
                for (int i = 0; i < strings.Count; i++)
                {
                    texts.texts.Add(strings[i]);
                }
                strings = eventsHolder.GetEvent(SingelEvent.Name.shop).specialSymbols;
                texts.specialSymbols.Clear();
                for (int i = 0; i < strings.Count; i++)
                {
                    texts.specialSymbols.Add(strings[i]);
                }
                texts.CreateBackUp();
                texts.RepleceSpecialSymbol();
                break;
            case Name.eatIt:
                // One food is eaten only if there is any; the text ends either way.
                if(collectInfo.GetCount(CollectableInfo.Name.food) >0)
                {
                    collectInfo.Add(CollectableInfo.Name.food, -1);
                    player.GetComponent<PlayerNeeds>().EventHandler(PlayerNeeds.Event.eat);
                }
                texts.EventEnd();
                break;
            case Name.partyTimeInit:
                // Runs only if the sheep is not already partying. It stops the sheep, plays eating
                // and starts the music. Children 3 to 6 are the four eye animators.
                if (!triggerer.GetComponent<PartyMusic>().party)
                {
                    triggerer.GetComponent<SheepMovement>().enabled = false;
                    triggerer.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                    triggerer.transform.GetChild(1).GetComponent<Animator>().Play("sheep eating");
                    triggerer.GetComponent<PartyMusic>().Play();
                    for (int i = 0; i < 4; i++)
                    {
                        triggerer.transform.GetChild(3+i).GetComponent<Animator>().Play("white eyes stand");
                    }
                    eventsHolder.EventInit(SingelEvent.Name.partyTime);
                }
                break;
            case Name.leaveParty:
                triggerer.GetComponent<SheepMovement>().enabled = true; ;
                triggerer.transform.GetChild(1).GetComponent<Animator>().Play("sheep animation");
                // The sheep's audio is stopped only when its party flag is off; while it is on,
                // the music keeps playing.
                if (!triggerer.GetComponent<PartyMusic>().party)
                {
                    triggerer.GetComponent<AudioSource>().Stop();
                }
                for (int i = 0; i < 4; i++)
                {
                    triggerer.transform.GetChild(3 + i).GetComponent<Animator>().Play("white eyes");
                }
                texts.EventEnd();
                break;
            case Name.partyTime:
                // Time.time runs with timeScale, so the 10-second timer for partyEnd passes in
                // about 3.3 real seconds at speed 3. Setting the three fields matches
                // SetTimerAction(Name.partyEnd, 10).
                Time.timeScale = 3;
                GetComponent<DepthColoringHolder>().PartyTime(10);
                actionTimer = 10 + Time.time;
                timerActionActive = true;
                onTimerAction = Name.partyEnd;
                texts.EventEnd();
                break;
            case Name.partyEnd:
                // Restores normal speed and music clip 0.
                Time.timeScale = 1;
                GetComponent<Music>().ChangeClip(0, true);
                texts.EventEnd();
                break;
            case Name.stopAnim:
                triggerer.GetComponent<Animator>().enabled = false;
                break;
            case Name.giveNewSkillInit:
                GetComponent<PlayerSkills>().ResetChoosen();

                // Skill cards offered: 3 by default, 4 when happy, 2 when depressed, and 1 when
                // both depressed and insain. Happy wins over depressed, and insain alone changes
                // nothing.
                int num_to_show = 3;
                
                if (GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.happy)) num_to_show = 4;
                else if (GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.depressed))
                {
                    num_to_show = 2;
                    if (GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.insain))
                        num_to_show = 1;
                }
                GetComponent<PlayerSkills>().ShowNewSkills(num_to_show);
                break;
            case Name.giveNewSkill:
                // choosenPose here is the index of the picked card in newSkills.
                GetComponent<PlayerSkills>().LevelSkill(GetComponent<PlayerSkills>().newSkills[choosenPose].name);
                texts.EventEnd();
                break;
            case Name.sheepCompanionTakingInit:
                player.transform.GetChild(2).GetComponent<SheepCompanionsTaker>().active = true;
                eventsHolder.EventInit(SingelEvent.Name.sheepCompanionInstruct);
                break;
            case Name.sheepCompanionTakingDisactivate:
                player.GetComponent<SheepCompanionsTaker>().active = false;
                break;
            case Name.ReleasSheeps:
                player.transform.GetChild(2).GetComponent<SheepCompanionsTaker>().active = false;
                // Each held sheep is let go. Its follow target and taken flag are cleared, its
                // color is set to transparent black and its life points to 0, and it gets Thing
                // and Monster components. Random.Range(0,3) gives 0, 1 or 2, so each sheep has a 1
                // in 3 chance to add one to the sheep count. The held list is cleared afterwards.
                for (int i = 0; i < player.transform.GetChild(2).GetComponent<PlayerSheepsHolder>().sheeps.Count; i++)
                {
                    GameObject obj = player.transform.GetChild(2).GetComponent<PlayerSheepsHolder>().sheeps[i].gameObject;
                    obj.GetComponent<SheepMovement>().target = null;
                    obj.GetComponent<SheepMovement>().state = SheepMovement.State.normal;
                    obj.GetComponent<SheepMovement>().taken = false;
                    obj.transform.GetChild(1).GetComponent<DepthColoring>().baseColor = new Color(0, 0, 0,0);
                    obj.GetComponent<Death>().livePoints = 0;
                    obj.AddComponent<Thing>();
                    obj.AddComponent<Monster>();
                    if(Random.Range(0,3)<1)
                        orange.GetComponent<CollectableInfo>().Add(CollectableInfo.Name.sheep, 1);
                }
                player.transform.GetChild(2).GetComponent<PlayerSheepsHolder>().sheeps.Clear();
                texts.EventEnd();
                break;
            case Name.activateSpecialEvents:
                GetComponent<SpecialEventsInfo>().ActivateSpecial();
                break;
            case Name.howlingFromSouth:
                // Marks the howling event as active before showing its text.
                GetComponent<SpecialEventsInfo>().SetActiveEvent(Name.howlingFromSouth, true);
                eventsHolder.EventInit(SingelEvent.Name.howlingFromYourFarm);
                break;
            case Name.keepSleeping:
                // Sets the current action back to sleep so Update's tick keeps counting down the
                // remaining sleep instead of stopping.
                this.name = Name.sleep;
                texts.EventEnd();
                break;
            case Name.showPossibleRoutes:
                // Rebuilds the routes menu from the current map block. Option i is matched with
                // neighbours[i], and choseRoute later reads the picked index as the neighbour
                // index.
                LogicalMapBlock block = GetComponent<LogicalMap>().GetCurrentLogical();
                SingelEvent singelEvent = eventsHolder.GetEvent(SingelEvent.Name.routes);
                singelEvent.text.Clear();
                singelEvent.options.Clear();
                singelEvent.text.Add("Where do you want to go?");
                // A block with fewer than 2 neighbours has only the way back, so NewBlock is asked
                // to add more before the options are listed.
                if(block.neighbours.Count < 2)
                {
                    GetComponent<LogicalMap>().NewBlock(block);
                }
                // Option 0 is always labelled as the way home, whatever its type; the others are
                // labelled from the neighbour's type.
                singelEvent.options.Add(Name.choseRoute);
                singelEvent.text.Add("   Home.");
                for (int i = 1; i < block.neighbours.Count; i++)
                {
                    singelEvent.options.Add(Name.choseRoute);
                    switch (block.neighbours[i].type)
                    {
                        case MainGameLoop.GenType.blank:
                            singelEvent.text.Add("   Home.");
                            break;
                        case MainGameLoop.GenType.forest:
                            singelEvent.text.Add("   Deeper into forest.");
                            break;
                        case MainGameLoop.GenType.fruitForest:
                            singelEvent.text.Add("   Deeper into forest.");
                            break;
                        case MainGameLoop.GenType.myFarm:
                            singelEvent.text.Add("   MyFram.");
                            break;
                        case MainGameLoop.GenType.farm:
                            singelEvent.text.Add("   Farme.");
                            break;
                        case MainGameLoop.GenType.forestClearing:
                            singelEvent.text.Add("   ForestClearing.");
                            break;
                        default:
                            singelEvent.text.Add("   What the fuck is it?");
                            break;
                    }
                }
                singelEvent.Init();
                break;
            case Name.choseRoute:
                // Saves the route index first, because the skill menu shown next reuses
                // choosenPose for the chosen card.
                choosenPoseRoute = choosenPose;
                Init(Name.giveNewSkillInit);
                actionsQueaue.Add(Name.choseRouteExe);
                break;
            case Name.choseRouteExe:
                // The target type is read before the map moves; the map moves to the neighbour
                // only when the player is not lost.
                MainGameLoop.GenType varRoute = GetComponent<LogicalMap>().GetCurrentLogical().neighbours[choosenPoseRoute].type;
                player.transform.GetChild(1).GetComponent<Animator>().Play("player walk");
                // Taking option 0 from a block whose previous block is not home has a 1 in 3
                // chance of getting lost. The level of the previous block's type is then generated
                // again and the logical position does not change.
                if (choosenPoseRoute == 0 && GetComponent<LogicalMap>().GetLastLogical().type != MainGameLoop.GenType.blank && Random.Range(0,3)<1)
                {
                    GetComponent<SpecialEventsInfo>().lostInWoods = true;
                    mgl.LevelStartInit(GetComponent<LogicalMap>().GetLastLogical().type);
                }
                else
                {
                    if (varRoute != MainGameLoop.GenType.blank)
                    {
                        GetComponent<MainGameLoop>().GetMonsterGen(varRoute).cost = 10;
                        GetComponent<MapHolder>().mapSize = new Vector2(Random.Range(16, 20), Random.Range(12, 30));
                        mgl.LevelStartInit(varRoute);
                    }
                    else
                    {
                        // Choosing home queues goToHome, which shows the skill choice again before
                        // the fade out.
                        actionsQueaue.Add(Name.goToHome);
                    }
                    GetComponent<LogicalMap>().ChangCurrentTo(GetComponent<LogicalMap>().GetCurrentLogical().neighbours[choosenPoseRoute]);
                }
                texts.EventEnd();
                break;
            case Name.weaponDes:
                if(player.GetComponent<PlayerWeapon>().hand == Weapon.Type.none)
                {
                    eventsHolder.GetEvent(SingelEvent.Name.takeWeapon).text[0] = triggerer.GetComponent<Weapon>().name + "!!!";
                    eventsHolder.EventInit(SingelEvent.Name.takeWeapon);
                }
                break;
            case Name.newPleaceSign:
                // Builds the arrival message from up to two lines: one for reaching home, and one
                // for either getting lost (the flag is cleared once shown) or walking option 0
                // away from a non-home block. The event starts only if at least one line was
                // added.
                SingelEvent singleEvent = GetComponent<EventsHolder>().GetEvent(SingelEvent.Name.showNewMapInfo);
                singleEvent.text.Clear();
                MainGameLoop.GenType varType = GetComponent<LogicalMap>().GetCurrentLogical().type;
                if (varType == MainGameLoop.GenType.blank)
                {
                    singleEvent.text.Add("You are back in home.");
                }
                if(GetComponent<SpecialEventsInfo>().lostInWoods)
                {
                    singleEvent.text.Add("You get lost in woods.");
                    GetComponent<SpecialEventsInfo>().lostInWoods = false;
                }
                else if(GetComponent<LogicalMap>().GetLastLogical().type != MainGameLoop.GenType.blank && choosenPoseRoute == 0)
                {
                    singleEvent.text.Add("You think you are getting closer to home.");
                }
                if (singleEvent.text.Count>0)
                {
                    GetComponent<EventsHolder>().EventInit(SingelEvent.Name.showNewMapInfo);
                }
                break;
            case Name.showSkills:
                // Toggles the skill box, using the first sprite's enabled state as the current
                // visibility, and passes the skills-open event to the tutorial.
                GetComponent<SkillsBox>().Visible(!GetComponent<SkillsBox>().allSpritesOfBox[0].enabled);
                GetComponent<MainGameLoop>().tutorial.InitTut(Tutorial.EventName.OnSkillsOpen_Skills,0);
                break;
            case Name.lastAction:
                // Replays the last logged action. This case is logged only after the replay, so
                // the entry read is the one before it; jurnal must have at least one entry here.
                Init(jurnal[jurnal.Count - 1]);
                break;
            case Name.lastEvent:
                break;
            case Name.unclockPrepared:
                // Start arms this action 0.5 s after the scene begins.
                GetComponent<SkillsBox>().UnlockSkillCard(PlayerSkills.Skill.none, GetComponent<PlayerSkills>().preperedIndex);
                break;
            case Name.setLevelInfo:
                GetComponent<LvlInfo>().SetValues();
                break;
            case Name.changeStateToIntoGame:
                GetComponent<MainGameLoop>().phase = MainGameLoop.Phase.intoGame;
                break;
            case Name.endText:
                texts.EventEnd();
                break;
            case Name.endSeelp:
                // Ends the sleep started in the sleep case: it runs the fade again, gives movement
                // back, clears the sleeping flag and sends the sleep event to the player's needs.
                // It also resets the current action so Update's tick no longer counts down.
                GetComponent<DepthColoringHolder>().FadeIntoDark();
                player.GetComponent<PlayerMovement>().enabled = true;
                GetComponent<DayTimeCounter>().sleeping = false;
                this.name = Name.none;
                player.GetComponent<PlayerNeeds>().EventHandler(PlayerNeeds.Event.sleep);
                texts.EventEnd();
                break;
            case Name.eyeOpen:
                // The eye plays its animation and starts the movement on its first child. Its
                // trigger component and collider are removed so it cannot fire again.
                triggerer.GetComponent<Animator>().Play("eye");
                triggerer.transform.GetChild(0).GetComponent<EveMidMovement>().Activate();
                Destroy(triggerer.GetComponent<ActionOnTrigger>());
                Destroy(triggerer.GetComponent<CircleCollider2D>());
                break;
            case Name.houseGlitch:
                // Glitch plus the house's hidden sprite, then glichMyParent 0.4 s later through
                // the timed slot; that case reads triggerer again, so it acts on whatever
                // triggerer is set to by then.
                GetComponent<Glitch>().GlitchStart(0.3f);
                triggerer.transform.parent.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                SetTimerAction(Name.glichMyParent, 0.4f);
                break;
            case Name.glichMyParent:
                triggerer.transform.parent.GetComponent<DepthColoring>().Glitch(30);
                triggerer.transform.parent.GetComponent<DepthColoring>().durationSpeed = 0.3f;
                break;
            case Name.footBallStart:
                // Ends the farmer conversation first, which unfreezes the farmer and closes the
                // text. The ball trigger's collider is then turned off so the ball game starts
                // only once.
                Init(Name.farmerConversationLeave);
                triggerer.GetComponent<CircleCollider2D>().enabled = false;
                triggerer.transform.parent.GetComponent<ObjHolder>().obj.GetComponent<FootBaller>().PlayBall();
                break;
            case Name.selfEventTrigger:
                triggerer.GetComponent<SingelEvent>().Init();
                break;
            case Name.freezeFarmer:
                triggerer.transform.parent.GetChild(1).GetComponent<Animator>().Play("farmer stand");
                triggerer.transform.parent.GetComponent<FarmerMovement>().enabled = false;
                triggerer.transform.parent.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                triggerer.transform.parent.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
                break;
            case Name.updateDepthColoring:
                // Recolors the dungeon from the room of the square the player stands on, and only
                // while the player object exists.
                if (player)
                {
                    GetComponent<MainGameLoop>().dungeonGen.GetComponent<DungeonDepthColorignExec>()
                        .UpdateDeapthColoring(player.GetComponent<SquareMovement>().square.room);
                }
                
                break;
            case Name.GenerateNextDungeon:
                GetComponent<MainGameLoop>().dungeonGen.GenerateNextDungeon();
                break;
            case Name.GAMEOVER:
                // The death screen and its buttons are shown and the rest of the canvas is hidden.
                deathScreen.active = true;
                deathButtons.active = true;
                restOfCanvas.active = false;
                break;
            case Name.Manu:
                GetComponent<EventsHolder>().EventInit(SingelEvent.Name.menu);
                break;
            case Name.LeaveToMenu:
                loader.LoadSceneNum(0);
                break;
            case Name.TrapPlayer:
                // The boss-kill condition for skill book pages is met first. The player is then
                // shut into the last room, the boss fight is marked active and the boss clip is
                // played.
                GetComponent<PlayerSkills>().FullfillCondition(SkillBookPage.GainCondition.bossKill);
                Room roomLast = GetComponent<MainGameLoop>().dungeonGen
                    .GetComponent<DungeonDepthColorignExec>().roomLast;
                GetComponent<MainGameLoop>().dungeonGen.TrapPlayer(roomLast.GetComponent<Room>());
                roomLast.GetComponent<Room>().bossFightActive = true;
                GetComponent<Music>().ChangeClip(bossClip, false);
                break;
            case Name.BUFFremoveUnpernament:
                for (int i = 0; i < GetComponent<Buffs>().buffs.Count; i++)
                {
                    Buffs.Name buffName = GetComponent<Buffs>().buffs[i];
                    BuffPage page = GetComponent<Buffs>().GetBuffPage(buffName);
                    // Only buffs that are not permanent and end after a number of rooms are
                    // removed. If DeBuff removes the entry, the next one moves into slot i, and
                    // stepping i back keeps it from being skipped.
                    if (page && page.state!= BuffPage.BuffState.permanent && page.condOfDis == SkillsBox.Condition.numberOfRooms)
                    {
                        GetComponent<Buffs>().DeBuff(buffName);
                        i--;
                    }
                }
                break;
            case Name.BUFFpernamentUnprenament:
                for (int i = 0; i < GetComponent<Buffs>().buffs.Count; i++)
                {
                    Buffs.Name buffName = GetComponent<Buffs>().buffs[i];
                    BuffPage page = GetComponent<Buffs>().GetBuffPage(buffName);
                    // Buffs removed by the case above are made permanent here instead, and their
                    // room countdown is set to 0.
                    if (page && page.state != BuffPage.BuffState.permanent && page.condOfDis == SkillsBox.Condition.numberOfRooms)
                    {
                        page.roomNumTillDisCur = 0;
                        page.state = BuffPage.BuffState.permanent;
                    }
                }
                break;
            case Name.BUFFaddPossitiveAndNegative:
                Buffs buffsOrange = GetComponent<Buffs>();
                // Up to 100 random tries to add one negative buff; the first AddBuff that returns
                // true ends the loop. The page read is that of the last entry in buffs, taken as
                // the newly added one. If all tries fail, no buff is added.
                for (int i = 0; i < 100; i++)
                {
                    if (buffsOrange.AddBuff(buffsOrange.negativeBuffs[Random.Range(0, buffsOrange.negativeBuffs.Count)]))
                    {
                        BuffPage p = buffsOrange.GetBuffPage(buffsOrange.buffs[buffsOrange.buffs.Count - 1]);
                        p.inducer = "Shaman";
                        p.type = BuffPage.BuffType.negative;
                        break;
                    }
                }
                // Same as above for one positive buff; both get "Shaman" as their inducer.
                for (int i = 0; i < 100; i++)
                {
                    if (buffsOrange.AddBuff(buffsOrange.positiveBuffs[Random.Range(0, buffsOrange.positiveBuffs.Count)]))
                    {
                        BuffPage p = buffsOrange.GetBuffPage(buffsOrange.buffs[buffsOrange.buffs.Count - 1]);
                        p.inducer = "Shaman";
                        p.type = BuffPage.BuffType.possitive;
                        break;
                    }
                }
                break;
            case Name.showControl:
                control.SetActive(!control.active);
                break;
        }
        // Logs the action, including ones that only call Init again or do nothing.
        jurnal.Add(name);
    }
    private void DoNotInterrupt()
    {
    }
    private void ShopInit()
    {
        // Builds the shop menu from the farmer's stock. Each item i adds three symbols: display
        // string at i*3, stock at i*3+1 and price at i*3+2. Item 0's line is "&0 (&1) - &2 fur"
        // and item 1's is "&3 (&4) - &5 fur", filled in when the text box replaces the symbols.
        CollectableInfo farmerInfo = triggerer.transform.parent.GetComponent<CollectableInfo>();
        List<string> newSymbols = new List<string>();
        for (int i = 0; i < farmerInfo.names.Count; i++)
        {
            newSymbols.Add(farmerInfo.strings[i]);//0
            newSymbols.Add(farmerInfo.counters[i] + "");//1
            newSymbols.Add(farmerInfo.cost[i] + "");//2
        }
        SingelEvent shopEvent = eventsHolder.GetEvent(SingelEvent.Name.shop);
        shopEvent.SetSpecial(newSymbols);
        shopEvent.text.Clear();
        shopEvent.options.Clear();
        shopEvent.text.Add("What do you need?");
        for (int i = 0; i < farmerInfo.names.Count; i++)
        {
            shopEvent.text.Add("&" + (i * 3) + " (&" + (i * 3 + 1) + ") " + "- &" + (i * 3 + 2) + " fur");
            // Each item line gets a buy option, so option i under the prompt buys item i. The
            // final "Thank You" option runs none, which ends the text.
            shopEvent.options.Add(Name.buy);
        }
        shopEvent.text.Add("Thank You");
        shopEvent.options.Add(Name.none);
    }

    private void BlockPlayer()
    {
        // Stops the player in place and shows the standing animation while a travel prompt is
        // open.
        player.GetComponent<PlayerMovement>().enabled = false;
        player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        player.transform.GetChild(1).GetComponent<Animator>().Play("player stand");
    }



    // Start is called before the first frame update
    void Start()
    {
        // Scene objects are found by name here, so objects named "orange", "Text", "player" and
        // the two my-farm generators must exist when the scene starts.
        orange = GameObject.Find("orange");
        texts = GameObject.Find("Text").GetComponent<Texts>();
        dtc = orange.GetComponent<DayTimeCounter>();
        eventsHolder = orange.GetComponent<EventsHolder>();
        mgl = orange.GetComponent<MainGameLoop>();
        player = GameObject.Find("player");
        playerRig = player.GetComponent<Rigidbody2D>();
        myFarmMonsterGen = GameObject.Find("monster gen farm my").GetComponent<MonsterGenerator>();
        myFarmEnviramentGen = GameObject.Find("envirament gen farm my").GetComponent<EnviramentGenerator>();
        collectInfo = GetComponent<CollectableInfo>();
        // Arms the timed slot so unclockPrepared runs 0.5 s after start.
        timerActionActive = true;
        onTimerAction = Name.unclockPrepared;
        actionTimer = Time.time + 0.5f;
    }
}
