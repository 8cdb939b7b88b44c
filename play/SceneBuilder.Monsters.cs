// The start: the monsters' part of the dungeon scene (spawn generator, roster, behaviour programs,
// bullets, gore, the bestiary and the player's hearts).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using A = EnemyActioner.ActionName;
using C = EnemyConditioner.ConditionName;
using I = EnemyInsenity.InsanityComponent;

public static partial class SceneBuilder
{
    /// <summary>
    /// Every value Square.Type defines. Bullet gives the whole set to a bullet's walkableTypes, so
    /// a bullet may move onto any kind of square.
    /// </summary>
    static readonly Square.Type[] AllSquareTypes = (Square.Type[])System.Enum.GetValues(typeof(Square.Type));
    /// <summary>
    /// BuildGore fills these and Creature reads them, so BuildGore must run before the first
    /// Creature call; BuildMonsters calls it first. Until then goreParts is null, and AddRange in
    /// Creature would throw on it.
    /// </summary>
    static GameObject bloodStain, furStain, blueStain;
    static List<GameObject> goreParts;

    // Walk to a square nearer the target (exec.target): the chasing state.
    static readonly (A, C)[] Chase =
    {
        (A.target_player, C.always), (A.PM_AddNeighbourSquares, C.always), (A.PM_RemoveUnWalkableSquares, C.always),
        (A.PM2_nearTarget, C.always), (A.PM_PM2, C.possible2moreThen0), (A.choseRandom, C.always),
    };

    // Walk to a square farther from the player.
    static readonly (A, C)[] Flee =
    {
        (A.target_player, C.always), (A.PM_AddNeighbourSquares, C.always), (A.PM_RemoveUnWalkableSquares, C.always),
        (A.PM2_farTarget, C.always), (A.PM_PM2, C.possible2moreThen0), (A.choseRandom, C.always),
    };

    /// <summary>
    /// Unlike Chase and Flee, this sets no target. It lists the neighbouring squares, drops the
    /// unwalkable ones and takes one at random, so the sheep just drifts.
    /// </summary>
    static readonly (A, C)[] Wander =
    {
        (A.PM_AddNeighbourSquares, C.always), (A.PM_RemoveUnWalkableSquares, C.always), (A.choseRandom, C.always),
    };

    /// <summary>
    /// Builds the gore, the spawn generator with its six monster prefabs and the spawn marker. It
    /// then fills the bestiary and finally the player's bullet. Index 0 of dungeon.roomsPrefs must
    /// already hold a Room, because the marker is hung on it.
    /// </summary>
    static void BuildMonsters(DungeonGen dungeon)
    {
        BuildGore();
        // Each call in the list builds a fresh prefab. Ewe builds its own Lamb prefab as part of
        // that.
        dungeon.spawnerGen = Make("spawner generator", dungeonGenerator).AddComponent<SquareMonsterSpawnGenerator>();
        dungeon.spawnerGen.monsters.AddRange(new[] { Sheep(), Farmer(), Alpaca(), Ram(), Wolf(), Ewe() });
        GameObject marker = Prefab("spawn marker");
        marker.AddComponent<SquareMonsterSpawn>();
        Pack(marker);
        dungeon.roomsPrefs[0].GetComponent<Room>().monsterSpawnerPref = marker;
        Bestiary bestiary = orange.GetComponent<Bestiary>();
        // The bestiary keeps four parallel lists, one entry per monster prefab at the same index.
        // It counts only objects that have a Monster and sit directly under prefabs. So it covers
        // whatever monster prefabs exist at this point, lambs included, and no placed copies.
        foreach (GameObject monster in EngineLoop.Objects)
        {
            if (!monster.GetComponent<Monster>() || monster.transform.parent != prefabs.transform) continue;
            bestiary.types.Add(monster.GetComponent<Monster>().type);
            // Creature set the tag to the prefab's name, so the bestiary's names are the prefab
            // names, such as "wolf".
            bestiary.names.Add(monster.tag);
            bestiary.amountOfBodysThatAreNeededToLearnNewSkill.Add(3);
            bestiary.skillsLearned.Add(0);
        }
        // BuildActiveSkills makes its explosive bullet with Instantiate(shot.bullet), so this has
        // to be done before that runs.
        BuildPlayerCombat();
    }

    // The player's bullet (the active-skills part makes its explosive copy) and the hearts on the HUD.
    static void BuildPlayerCombat()
    {
        SquareBulletShot shot = player.GetComponent<SquareBulletShot>();
        shot.bullet = Bullet("bullet", CreatureType.Team.player);
        Text hearts = Make("hearts", hud, -12, 7, 0).AddComponent<Text>();
        // The hearts text starts empty and is handed to the player's Death.
        hearts.text = "";
        player.GetComponent<Death>().healthPoitsText = hearts;
    }

    // The monster rooms of every level.
    static List<RoomPref> MonsterRooms()
    {
        // The two room prefabs' chances, 60 and 40, add up to 100. The den's minCount of 0,
        // against the fight room's 1, lets a level have no den.
        RoomPref fight = RoomPref(Prefab("monster room"), 10, 14);
        fight.monsters = true;
        fight.monstersCount = new Vector2(2, 4);
        fight.minCount = 1;
        fight.maxCount = 6;
        fight.chance = 60;
        RoomPref den = RoomPref(Prefab("monster maze room"), 14, 16);
        den.maze = true;
        den.mazeSize = new Vector2(2, 4);
        den.monsters = true;
        den.monstersCount = new Vector2(3, 5);
        den.minCount = 0;
        den.maxCount = 3;
        den.chance = 40;
        return new List<RoomPref> { fight, den };
    }

    // Wanders; herded by the shepherd, which also shields it from bullets.
    static GameObject Sheep()
    {
        // Its walkable list includes Square.Type.player, so a sheep may step onto the player's
        // square.
        GameObject sheep = Creature("sheep", CreatureType.Type.sheep, Monster.MonsterType.sheep, CreatureType.Team.sheep, 5, Square.Type.empty, Square.Type.player);
        // Spawn chances are 80 for the dungeon and 80 for the room. It has both habits, day and
        // night.
        Appears(sheep, 80, 80, Monster.Habit.day, Monster.Habit.night);
        State(Exec(sheep, "graze", 0.8f, 2), Wander);
        // The recipe has three entries (speed, timer, speed); Insane's comment gives the reason
        // for that length.
        Insane(sheep, new Vector2(2, 14), I.speed, I.timer, I.speed);
        return sheep;
    }

    // Chases the player; the room makes one farmer the shepherd, who puts on the hat, herds the
    // sheep and throws the hat to another farmer.
    static GameObject Farmer()
    {
        GameObject farmer = Creature("farmer", CreatureType.Type.farmer, Monster.MonsterType.farmer, CreatureType.Team.sheep, 6, Square.Type.empty, Square.Type.player);
        Appears(farmer, 70, 60, Monster.Habit.day);
        SquareMovement move = farmer.GetComponent<SquareMovement>();
        // These two fields apply while this farmer is the shepherd: the herding range is 10 and
        // the herded sheep's speed is 6.
        move.rangeControled = 10;
        move.sheepControledSpeed = 6;
        MagicHat hat = farmer.AddComponent<MagicHat>();
        hat.magicHatPleaceHolder = Make("hat place", farmer, 0, 1);
        hat.magicHatPref = Prefab("magic hat");
        Depth(hat.magicHatPref);
        hat.magicHatPref.AddComponent<Animator>();
        Sound(hat.magicHatPref, 8);
        hat.speed = 8;
        // The chase exec is child 0 of the program, and Insane enables only child 0 at the start.
        // The hat exec, child 1, starts disabled.
        EnemyExeciutioner chase = Exec(farmer, "chase", 0.5f, 0.9f);
        chase.onStart.Add(A.becomeShapheard);
        State(chase, Chase);
        // Every 4 to 7 seconds the farmer throws the hat, but only when DoesItHasHatOn holds.
        State(Exec(farmer, "hat", 4, 7), (A.throwHat, C.DoesItHasHatOn));
        Insane(farmer, new Vector2(3, 14), I.speed, I.timer, I.behaiviorEnable);
        return farmer;
    }

    // Lines up with the player and spits along the line; dodges the bullets that come at it.
    static GameObject Alpaca()
    {
        // Only empty squares are walkable, so unlike the sheep or the ram, the alpaca never steps
        // onto the player.
        GameObject alpaca = Creature("alpaca", CreatureType.Type.sheep, Monster.MonsterType.sheep, CreatureType.Team.sheep, 6, Square.Type.empty);
        Appears(alpaca, 50, 40, Monster.Habit.day);
        SquareBulletShot shot = alpaca.AddComponent<SquareBulletShot>();
        shot.bullet = Bullet("spit", CreatureType.Team.sheep);
        EnemyExeciutioner aim = Exec(alpaca, "aim", 1, 1.8f);
        aim.range = 1;
        // When isTargetInLine holds, the lastCond steps run: move a square nearer the player,
        // shoot, then end the turn. Otherwise it clears its moves, takes a shooting pose and moves
        // to a random walkable square.
        State(aim, (A.resetSpeed, C.always), (A.target_player, C.always), (A.doNothing, C.isTargetInLine), (A.PM_AddNeighbourSquares, C.lastCond),
            (A.PM2_nearTarget, C.lastCond), (A.PM_PM2, C.lastCond), (A.PM_ShotBullet, C.lastCond), (A.end, C.lastCond),
            (A.PM_Clear, C.always), (A.PM_shotingPose, C.always), (A.PM_RemoveUnWalkableSquares, C.always), (A.choseRandom, C.always));
        // It ticks every 0.1 to 0.25 seconds, far faster than aim. It steps away at speed 20 only
        // when a neighbouring square holds Square.Type.bullet, which is dodge.squareType.
        EnemyExeciutioner dodge = Exec(alpaca, "dodge", 0.1f, 0.25f);
        dodge.squareType = Square.Type.bullet;
        dodge.speed = 20;
        State(dodge, (A.PM_AddNeighbourSquares, C.always), (A.doNothing, C.PM_isThereType), (A.PM_Clear, C.lastCond),
            (A.PM_choseDodgeSquare, C.lastCond), (A.PM_RemoveUnWalkableSquares, C.lastCond), (A.choseRandom, C.lastCond));
        Insane(alpaca, new Vector2(3, 14), I.speed, I.behaiviorEnable, I.timer);
        return alpaca;
    }

    // Three lives; walks up to the player and charges along the line once lined up.
    static GameObject Ram()
    {
        GameObject ram = Creature("ram", CreatureType.Type.sheep, Monster.MonsterType.sheep, CreatureType.Team.sheep, 6, Square.Type.empty, Square.Type.player);
        Appears(ram, 50, 50, Monster.Habit.day, Monster.Habit.night);
        // Lives(ram, 3) sets livePoints to 2.
        Lives(ram, 3);
        EnemyExeciutioner butt = Exec(ram, "butt", 0.6f, 1);
        Charge(butt);
        Insane(ram, new Vector2(3, 16), I.speed, I.changeState, I.timer);
        // The ram's EnemyInsenity uses stateIndex 1, and changeState is part of its recipe.
        ram.GetComponent<EnemyInsenity>().stateIndex = 1;
        return ram;
    }

    // Closes in on the player; once lined up with him, runs at him along the line.
    static void Charge(EnemyExeciutioner butt)
    {
        // State 0 walks nearer the player at the normal tick. Once lined up, it switches the tick
        // to timerDurNew and jumps to state 1. State 1 keeps moving in that direction at speed 16
        // until the direction is no longer among the possible moves; then it changes the timer and
        // returns to state 0. Ram and BlackRam both use it.
        butt.timerDurNew = new Vector2(0.15f, 0.25f);
        butt.speed = 16;
        butt.range = 1;
        State(butt, (A.target_player, C.always), (A.TimerDurChange, C.isTargetInLine), (A.State1, C.lastCond),
            (A.PM_AddNeighbourSquares, C.always), (A.PM_RemoveUnWalkableSquares, C.always), (A.PM2_nearTarget, C.always),
            (A.PM_PM2, C.possible2moreThen0), (A.choseRandom, C.always), (A.resetSpeed, C.always));
        State(butt, (A.PM_AddNeighbourSquares, C.always), (A.PM_RemoveUnWalkableSquares, C.always), (A.TimerDurChange, C.isNotMoveDirInPM),
            (A.State0, C.lastCond), (A.moveInDir, C.always));
    }

    // The wolves' team: hunts the sheep in range (hurting them on touch), else the player.
    static GameObject Wolf()
    {
        // Square.Type.creature is walkable for the wolf, unlike for the sheep, so it can move onto
        // the squares of the creatures it hunts.
        GameObject wolf = Creature("wolf", CreatureType.Type.sheep, Monster.MonsterType.wolf, CreatureType.Team.wolf, 9, Square.Type.empty, Square.Type.player, Square.Type.creature);
        Appears(wolf, 60, 50, Monster.Habit.night);
        Lives(wolf, 2);
        EnemyExeciutioner hunt = Exec(wolf, "hunt", 0.3f, 0.6f);
        hunt.creatureType = CreatureType.Type.sheep;
        // It targets a sheep-type creature in range if there is one; lastCondNot falls back to the
        // player only when isThereTarget failed.
        State(hunt, (A.target_creatureInRange, C.always), (A.doNothing, C.isThereTarget), (A.target_player, C.lastCondNot),
            (A.PM_AddNeighbourSquares, C.always), (A.PM_RemoveUnWalkableSquares, C.always), (A.PM2_nearTarget, C.always),
            (A.PM_PM2, C.possible2moreThen0), (A.choseRandom, C.always));
        Insane(wolf, new Vector2(4, 18), I.speed, I.timer, I.speed);
        return wolf;
    }

    // Keeps away from the player and brings lambs into the room; they go when she dies.
    static GameObject Ewe()
    {
        GameObject ewe = Creature("ewe", CreatureType.Type.sheep, Monster.MonsterType.sheep, CreatureType.Team.sheep, 4, Square.Type.empty);
        Appears(ewe, 40, 40, Monster.Habit.night);
        State(Exec(ewe, "flee", 0.8f, 1.5f), Flee);
        // Every 3 to 5 seconds it first runs CreatedObjClean, then spawns lambs on neighbouring
        // squares. maxCreatred caps them at 3, against 5 for the mother ewe.
        EnemyExeciutioner lambing = Exec(ewe, "lambing", 3, 5);
        lambing.pref = Lamb();
        lambing.maxCreatred = 3;
        State(lambing, (A.CreatedObjClean, C.always), (A.PM_Clear, C.always), (A.PM_AddNeighbourSquares, C.always), (A.spawnPrefs, C.always));
        Insane(ewe, new Vector2(2, 10), I.speed, I.behaiviorEnable, I.timer);
        return ewe;
    }

    // The ewe's minion: adds itself to the room's monsters and chases the player.
    static GameObject Lamb()
    {
        GameObject lamb = Creature("lamb", CreatureType.Type.sheep, Monster.MonsterType.sheep, CreatureType.Team.sheep, 8, Square.Type.empty, Square.Type.player);
        // A lamb adds itself to the room's monsters when it starts, because it is spawned by the
        // ewe and not placed by the room.
        lamb.GetComponent<Monster>().addItSelfOnStart = true;
        State(Exec(lamb, "chase", 0.4f, 0.8f), Chase);
        Insane(lamb, new Vector2(4, 14), I.speed, I.timer, I.speed);
        return lamb;
    }

    // A monster prefab: child 0 gore, child 1 sprite, child 2 the program (EnemyExecHolder).
    static GameObject Creature(string name, CreatureType.Type type, Monster.MonsterType kind, CreatureType.Team team, float speed, params Square.Type[] walkable)
    {
        // Prefab names the object, and the tag copies that name; the bestiary reads this tag.
        GameObject obj = Prefab(name);
        obj.tag = name;
        obj.AddComponent<Monster>().type = kind;
        SquareMovement move = obj.AddComponent<SquareMovement>();
        move.type = Square.Type.creature;
        move.speed = speed;
        move.walkableTypes.AddRange(walkable);
        // Animation names come from the creature's name, for example "wolf walk" and "wolf stand".
        move.walkAnimName = name + " walk";
        move.standAnimName = name + " stand";
        CreatureType creature = obj.AddComponent<CreatureType>();
        creature.type = type;
        creature.team = team;
        // The gore child is made before the sprite and the program, which keeps the child order
        // the header comment gives.
        Gore gore = Make("gore", obj).AddComponent<Gore>();
        gore.force = 1;
        gore.stainsNumber = 3;
        gore.bloodPrefs.Add(bloodStain);
        gore.furPrefs.Add(furStain);
        gore.partsPrefs.AddRange(goreParts);
        GameObject sprite = Make("sprite", obj);
        Depth(sprite);
        sprite.AddComponent<Animator>();
        // Creature adds no Death. Only monsters passed through Lives can take damage counted in
        // lives.
        EnemyPortal portal = obj.AddComponent<EnemyPortal>();
        portal.render = sprite;
        portal.control = Make("program", obj).AddComponent<EnemyExecHolder>();
        obj.AddComponent<EnemyInsenity>().portal = portal;
        // 7, 5 and 6 are sound indices for the regular sound, the damage sound and the destroy
        // sound.
        AudioSourcer sound = Sound(obj, 7);
        sound.playOnDamaged = true;
        sound.demageSound = 5;
        sound.playOnDestroy = true;
        sound.soundsBoardIndexDestory = 6;
        return obj;
    }

    /// <summary>
    /// Sets regularSound to the given index at full volume on the AudioSourcer that Sounder makes.
    /// </summary>
    static AudioSourcer Sound(GameObject obj, int regular)
    {
        AudioSourcer sound = Sounder(obj);
        sound.playOnRagular = true;
        sound.regularSound = regular;
        sound.regularVolume = 1;
        return sound;
    }

    static void Appears(GameObject obj, int dungeonChance, int roomChance, params Monster.Habit[] habits)
    {
        Monster monster = obj.GetComponent<Monster>();
        // Appearing levels run from 0 to 100; habits add to whatever list is already there.
        monster.slvlofAppearingFrom = 0;
        monster.slvlofAppearingTo = 100;
        monster.shabit.AddRange(habits);
        monster.sdungeonRarityChance = dungeonChance;
        monster.sroomRarityChance = roomChance;
    }

    // Death with its lives, and the HealthBar two levels below the monster (HealthBar.Start finds Death there).
    static void Lives(GameObject obj, int lives)
    {
        Death death = obj.AddComponent<Death>();
        // livePoints is the number of lives left beyond the current one, so 3 lives become 2 and 1
        // life becomes 0.
        death.livePoints = lives - 1;
        death.victom = Death.Type.other;
        GameObject bar = Make("bar", Make("bar holder", obj, 0, 1.5f));
        Render(bar);
        HealthBar health = bar.AddComponent<HealthBar>();
        health.healthSprites = Sprites("monster health", 19);
        health.fullColor = Color.green;
        health.emptyColor = Color.red;
        health.blinkColor = Color.white;
        // GetComponent<CreatureType> needs the creature built first, as Creature and BossCreature
        // both do.
        obj.GetComponent<CreatureType>().health = health;
    }

    // An exec of the program; its states are added as its children by State.
    static EnemyExeciutioner Exec(GameObject monster, string name, float min, float max)
    {
        GameObject obj = Make(name, monster.GetComponent<EnemyPortal>().control.gameObject);
        // EnemyActioner is added first, the same order SkillExec keeps. Each exec starts with a
        // random chance of 30 in its conditioner.
        obj.AddComponent<EnemyActioner>();
        obj.AddComponent<EnemyConditioner>().randomsChances.Add(30);
        obj.AddComponent<EnemyStater>();
        EnemyExeciutioner exec = obj.AddComponent<EnemyExeciutioner>();
        exec.timerDur = new Vector2(min, max);
        return exec;
    }

    static void State(EnemyExeciutioner exec, params (A, C)[] steps)
    {
        // The name counts the existing states: the first call gives "state 0" and the second
        // "state 1". This matches the State0 and State1 jumps in Charge.
        EnemyBehaiviorer state = Make("state " + exec.transform.childCount, exec.gameObject).AddComponent<EnemyBehaiviorer>();
        foreach ((A action, C condition) in steps)
        {
            // actions and conditions are parallel lists, so step i's action runs under step i's
            // condition.
            state.actions.Add(action);
            state.conditions.Add(condition);
        }
    }

    // Madness: Room.ApplyInsenity gives every monster of a CreatureType.Type the recipe index drawn from one of
    // them, and keeps it for the run, so every recipe has the same length (three).
    static void Insane(GameObject obj, Vector2 speed, params I[] recipe)
    {
        EnemyInsenity insanity = obj.GetComponent<EnemyInsenity>();
        insanity.insenityRecipe.AddRange(recipe);
        insanity.speed = speed;
        // One timer range, 0.1 to 0.3 seconds, with timer index 0 pointing at it.
        insanity.timers.Add(new Vector2(0.1f, 0.3f));
        insanity.timersIndexs.Add(0);
        // Counts the execs present now, so Insane has to come after the last Exec call; an exec
        // added later gets no behaiviorEnable entry. For the alpaca, two execs give true, false.
        int execs = obj.GetComponent<EnemyPortal>().control.transform.childCount;
        for (int i = 0; i < execs; i++) insanity.behaiviorEnable.Add(i == 0);
    }

    // A bullet: child 0 gore, child 1 sprite (CreatureType.OnDestroy reads child 0 after the gore has left).
    static GameObject Bullet(string name, CreatureType.Team team)
    {
        GameObject bullet = Prefab(name);
        SquareMovement move = bullet.AddComponent<SquareMovement>();
        move.type = Square.Type.bullet;
        move.walkableTypes.AddRange(AllSquareTypes);
        move.allowToLeaveRoom = true;
        // The team sits on both SquareBullet and CreatureType.
        bullet.AddComponent<SquareBullet>().team = team;
        CreatureType creature = bullet.AddComponent<CreatureType>();
        creature.type = CreatureType.Type.bullet;
        creature.team = team;
        // The gore child is made before the sprite so that it is child 0, as the comment above
        // needs. A bullet gets no Animator and no Death.
        Make("gore", bullet).AddComponent<Gore>();
        Depth(Make("sprite", bullet));
        return bullet;
    }

    // Blood, fur and blue stains, and the body parts a death throws (Blooding leaves stains as they fly).
    static void BuildGore()
    {
        bloodStain = Prefab("blood stain");
        Render(bloodStain);
        furStain = Prefab("fur stain");
        Render(furStain);
        blueStain = Prefab("blue stain");
        Render(blueStain);
        goreParts = new List<GameObject>();
        // Each body part is a physics object that is deadly on contact and carries all three stain
        // kinds. blueStain is used only here, not by Creature.
        foreach (string name in new[] { "bone", "guts" })
        {
            GameObject part = Prefab(name);
            Depth(part);
            part.AddComponent<Rigidbody2D>();
            part.AddComponent<BoxCollider2D>();
            part.AddComponent<PseudoCollision>();
            part.AddComponent<Deadly>();
            Blooding blooding = part.AddComponent<Blooding>();
            blooding.stainsBlood.Add(bloodStain);
            blooding.stainsBlueBlood.Add(blueStain);
            blooding.stainsFur.Add(furStain);
            // Creature copies these two parts into each gore's partsPrefs.
            goreParts.Add(part);
        }
    }
}
