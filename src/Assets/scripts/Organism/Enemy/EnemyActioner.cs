/*
 * Carries out one named step of an enemy behaviour for the EnemyExeciutioner on the same object,
 * reading and writing that executioner's shared fields: the candidate lists possibleMoves and
 * possibleMoves2, target, dir, speed, index and createdObjst. A typical chain builds a candidate
 * list (add neighbours, drop unwalkable squares, narrow toward or away from the target, copy PM2
 * back) and then uses it in a random move, teleport, shot or direction pick. Jump actions advance
 * exec.index by a small step, while state switches and end add 100 to it. The creature root sits
 * two levels up the hierarchy, and the immediate parent holds an EnemyExecHolder whose execs are
 * this executioner's siblings. Start must run before Action, because exec, parent and movement are
 * only set there.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;



public class EnemyActioner : MonoBehaviour
{
    /// <summary>
    /// Executioner on the same GameObject whose fields act as the shared working memory for every
    /// action.
    /// </summary>
    EnemyExeciutioner exec;
    /// <summary>
    /// Unity serializes enum fields by their numeric value, so inserting or reordering names would
    /// change which action saved objects run. changeState has no case in Action, so like doNothing
    /// it changes nothing.
    /// </summary>
    public enum ActionName
    {
        changeState,
        PM_AddNeighbourSquares,
        PM_RemoveUnWalkableSquares,
        choseRandom,
        PM2_nearTarget,
        PM_PM2,
        target_player,
        throwHat,
        becomeShapheard,
        State0,
        State1,
        State2,
        State3,
        moveInDir,
        setDirAsRandomPM,
        jump1,
        jump2,
        jumpX,
        jump3,
        target_creatureInRange,
        target_creatureGlobal,
        PM_ShotBullet,
        doNothing,
        end,
        PM_choseDodgeSquare,
        PM_Clear,
        changeSpeed,
        resetSpeed,
        PM_removeBulletDir,
        PM2_farTarget,
        PM_shotingPose,
        execToggle,
        spawnPrefs,
        changeAllCreatedObjTypeIntoCreatureType,
        changeAllCreatedObjTypeIntoCreatureTypeGlobal,
        copyCreatedObjIndex,
        CreatedObjClean,
        CreatedObjChangeTargetToThisTarget,
        targetSlef,
        attacheToBossBar,
        DestroyDungeon,
        DestroyThisBeh,
        TrapPlayer,
        TimerDurChange,
        DestroySingleRoom,
        WorldAction,
        killYourSelf,
        choseRandomAndTeleport,
        PM_addAll,
        blink,
        fullFillCond,
        eventHandle,
        companionAttactingTargeting,
     

    }

    /// <summary>
    /// SquareMovement of the creature root, used for every move, speed change and room lookup.
    /// </summary>
    public SquareMovement movement;
    /// <summary>
    /// Grandparent of this object, which is the creature root.
    /// </summary>
    public GameObject parent;
    /// <summary>
    /// Offset added to exec.index by jumpX; it may be negative.
    /// </summary>
    public int jump;
    /// <summary>
    /// Condition handed to PlayerSkills.FullfillCondition by fullFillCond.
    /// </summary>
    public SkillBookPage.GainCondition cond;
    /// <summary>
    /// Cached by target_player and read by companionAttactingTargeting; stays null until
    /// target_player runs.
    /// </summary>
    GameObject player;
    

    void Start()
    {
        exec = GetComponent<EnemyExeciutioner>();
        // Needs at least two ancestors; the components read here live on the creature root.
        parent = transform.parent.parent.gameObject;
        movement = parent.GetComponent<SquareMovement>();

    }
    
    /// <summary>
    /// Runs one action and returns nothing, so all results are left in exec's fields or applied to
    /// the scene.
    /// </summary>
    public void Action(ActionName action)
    {
        


        switch (action)
        {         
            

            
            case ActionName.PM_AddNeighbourSquares:
                // Appends without checking for duplicates, so running it twice doubles each
                // neighbour's weight in later random picks.
                for (int i = 0; i < exec.square.neighbours.Count; i++)
                {
                    exec.possibleMoves.Add(exec.square.neighbours[i]);
                }
                break;

            case ActionName.PM_RemoveUnWalkableSquares:
                // A new list is filled instead of removing during the foreach, because changing a
                // list while it is being enumerated throws.
                List<Square> newListOfWalbeSquares = new List<Square>();

                foreach (Square pm in exec.possibleMoves)
                {
                    // Unity's bool conversion also skips squares that have been destroyed.
                    if (pm)
                    {
                        if (movement.IsThisTypeWalkable(pm))
                        { newListOfWalbeSquares.Add(pm); }
                    }


                }
                exec.possibleMoves = newListOfWalbeSquares;
                break;

            case ActionName.PM2_nearTarget:

                // The target must carry a SquareMovement. The result goes into possibleMoves2 so
                // possibleMoves stays intact until PM_PM2 copies it back, and the
                // possible2moreThen0 condition can test it first.
                exec.possibleMoves2 = movement.ReturnSquaresCloserToFrom(exec.target.GetComponent<SquareMovement>().square, exec.possibleMoves);


                break;

            case ActionName.PM2_farTarget:

                exec.possibleMoves2 = movement.ReturnSquaresFarerToFrom(exec.target.GetComponent<SquareMovement>().square, exec.possibleMoves);

                break;


            case ActionName.PM_PM2:

                // Assigns the reference, not a copy, so both fields refer to the same list
                // afterwards and later Add or Clear on one shows in the other.
                exec.possibleMoves = exec.possibleMoves2;

                break;

            case ActionName.choseRandom:

                // A speed of zero or less keeps movement's current speed.
                if (exec.speed > 0)
                {
                    movement.speed = exec.speed;
                }


                if (exec.possibleMoves.Count > 0)
                {
                    // The integer Random.Range excludes its upper bound, so the index runs from 0
                    // to Count-1. An empty list means no move.
                    movement.Move(exec.possibleMoves[UnityEngine.Random.Range(0, exec.possibleMoves.Count)]);
                }
                break;

            case ActionName.target_player:

                // Finds an active object named "player"; if there is none, target becomes null.
                exec.target = GameObject.Find("player");
                player = exec.target;

                break;

            case ActionName.throwHat:
                // Only a shapheard acts: it looks for a farmer in its room, turns that farmer into
                // a shapheard, then passes the hat to it.
                if(parent.GetComponent<CreatureType>().type == CreatureType.Type.shapheard)
                {
                    GameObject target = movement.square.room.GetMonsterOfType(CreatureType.Type.farmer);
                    if (target)
                    {
                        target.GetComponent<CreatureType>().type = CreatureType.Type.shapheard;
                        parent.GetComponent<MagicHat>().ThroughtHat(target);

                    }
                }
                

                break;

            case ActionName.becomeShapheard:

                if(parent.GetComponent<CreatureType>().type == CreatureType.Type.shapheard)
                {
                    parent.GetComponent<CreatureType>().type = CreatureType.Type.shapheard;
                    parent.GetComponent<MagicHat>().Appear();
                }
                

                break;

            case ActionName.State0:

                // Only State0 also restores the start speed. Each StateN needs states to hold at
                // least N+1 entries.
                GetComponent<EnemyExeciutioner>().behaivior = GetComponent<EnemyStater>().states[0];
                movement.StartSpeed();
                // Adds 100 to exec.index, as end does.
                exec.index += 100;
                break;

            case ActionName.State1:
                GetComponent<EnemyExeciutioner>().behaivior = GetComponent<EnemyStater>().states[1];
                exec.index += 100;
                break;

            case ActionName.State2:
                GetComponent<EnemyExeciutioner>().behaivior = GetComponent<EnemyStater>().states[2];
                exec.index += 100;
                break;

            case ActionName.State3:
                GetComponent<EnemyExeciutioner>().behaivior = GetComponent<EnemyStater>().states[3];
                exec.index += 100;
                break;

            case ActionName.moveInDir:

                

                if (exec.speed > 0)
                {
                    movement.speed = exec.speed;
                }


                // Moves one square in exec.dir, often set by setDirAsRandomPM or the
                // isTargetInLine condition.
                movement.Move(movement.square.GetNeighbour(exec.dir));

                break;

            case ActionName.setDirAsRandomPM:

                if (exec.possibleMoves.Count > 0)
                exec.dir = exec.square.ReturnDirOfNeighbour(exec.possibleMoves[UnityEngine.Random.Range(0, exec.possibleMoves.Count)]);

                break;

            case ActionName.jump1:

                // For example, index 4 becomes 5 here, 6 with jump2 and 7 with jump3.
                exec.index++;
                break;

            case ActionName.jump2:

                exec.index += 2;
                break;

            case ActionName.jumpX:

                exec.index += jump;
                break;

            case ActionName.jump3:

                exec.index += 3;
                break;

            case ActionName.target_creatureInRange:

                try
                {
                    // Searches with a fixed range of 3. Any exception is swallowed and leaves
                    // target unchanged.
                    exec.target = movement.square.ReturnCreatureInRangeOfType(exec.creatureType, 3);
                }
                catch
                {

                }


                break;

            case ActionName.target_creatureGlobal:

                // Uses creatureTypeGlobal rather than creatureType; target may end up null.
                exec.target = movement.square.room.GetMonsterOfType(exec.creatureTypeGlobal);

                break;

            case ActionName.PM_ShotBullet:

                if (exec.possibleMoves.Count > 0)
                parent.GetComponent<SquareBulletShot>().Shot(exec.possibleMoves[UnityEngine.Random.Range(0, exec.possibleMoves.Count)]);

                break;

            case ActionName.doNothing:

                break;

            case ActionName.end:

                exec.index += 100;
                movement.StartSpeed();
                break;

            case ActionName.PM_choseDodgeSquare:

                // Expects squareRef to hold a bullet square, as the PM_isThereType condition can
                // store. Both checks below only act when the bullet is moving toward this
                // creature.
                exec.target = exec.squareRef.objOnIt;



                // The bullet moves along x toward us, so the escape squares are above or below.
                // For example, with the bullet at y 2 and us at y 3, only yP is added. On an equal
                // y both yP and yM are added.
                if ((exec.target.GetComponent<SquareBullet>().dir == Square.Dir.xP && exec.target.transform.position.x < parent.transform.position.x) || (exec.target.GetComponent<SquareBullet>().dir == Square.Dir.xM && exec.target.transform.position.x > parent.transform.position.x))
                {
                    if(exec.target.transform.position.y <= parent.transform.position.y)
                    {
                        exec.possibleMoves.Add(exec.square.yP);
                    }
                    if(exec.target.transform.position.y >= parent.transform.position.y)
                    {
                        exec.possibleMoves.Add(exec.square.yM);
                    }
                }

                // The same rule for a bullet moving along y, where sidestepping happens along x.
                if ((exec.target.GetComponent<SquareBullet>().dir == Square.Dir.yP && exec.target.transform.position.y < parent.transform.position.y) || (exec.target.GetComponent<SquareBullet>().dir == Square.Dir.yM && exec.target.transform.position.y > parent.transform.position.y))
                {
                    if(exec.target.transform.position.x <= parent.transform.position.x)
                    {
                        exec.possibleMoves.Add(exec.square.xP);
                    }
                    if(exec.target.transform.position.x >= parent.transform.position.x)
                    {
                        exec.possibleMoves.Add(exec.square.xM);
                    }
                }


                break;

            case ActionName.PM_Clear:

                exec.possibleMoves.Clear();

                break;

            case ActionName.changeSpeed:
                // Unlike choseRandom and moveInDir, this applies exec.speed even when it is zero.
                movement.speed = exec.speed;
                break;

            case ActionName.resetSpeed:
                movement.StartSpeed();
                break;

            case ActionName.PM_removeBulletDir:

                // Guarded by the square type, so objOnIt is only read when it should hold a
                // bullet.
                if(exec.squareRef.type == Square.Type.bullet)
                {
                    // Drops the neighbour the bullet is heading into. List.Remove takes out only
                    // the first match, so duplicates added earlier survive.
                    exec.possibleMoves.Remove(exec.square.GetNeighbour(exec.squareRef.objOnIt.GetComponent<SquareBullet>().dir));
                }

                break;

            case ActionName.PM_shotingPose:

                // These are the absolute x gap and y gap to the target. With the target 5 to the
                // right and 1 above, distX is 5 and distY is 1, so yP is added and the enemy
                // closes the row gap to line up horizontally for a shot.
                float distX = UnityEngine.Vector2.Distance(new Vector2(exec.target.transform.position.x, 0), new Vector2(parent.transform.position.x, 0));
                float distY = UnityEngine.Vector2.Distance(new Vector2(0,exec.target.transform.position.y), new Vector2(0,parent.transform.position.y));

                

                if (distX > distY)
                {
                    if (exec.target.transform.position.y > parent.transform.position.y)
                    {
                        exec.possibleMoves.Add(exec.square.yP);
                        
                    }
                    else
                    {
                        exec.possibleMoves.Add(exec.square.yM);
                    }
                }
                else
                {
                    if (exec.target.transform.position.x > parent.transform.position.x)
                    {
                        exec.possibleMoves.Add(exec.square.xP);
                        
                    }
                    else
                    {
                        exec.possibleMoves.Add(exec.square.xM);
                    }
                }
            


                


                break;

            case ActionName.execToggle:

                // Toggles the sibling executioner at exec.actionIndex in the holder.
                transform.parent.GetComponent<EnemyExecHolder>().ToggleExec(exec.actionIndex);

                break;

            case ActionName.spawnPrefs:
                // The cap is checked again inside the loop so spawning stops as soon as
                // createdObjst reaches maxCreatred. Only empty candidate squares get a spawn.
                if (exec.createdObjst.Count < exec.maxCreatred)
                {
                    foreach (Square square in exec.possibleMoves)
                    {
                        if (square.type == Square.Type.empty && exec.createdObjst.Count < exec.maxCreatred)
                        {
                            GameObject created = UnityEngine.Object.Instantiate(exec.pref, square.transform.position, Quaternion.identity);
                            // All three square references of the new creature point at its spawn
                            // square, and the square is then marked as occupied by it.
                            created.GetComponent<SquareMovement>().squareLast = square;
                            created.GetComponent<SquareMovement>().squareCur = square;
                            created.GetComponent<SquareMovement>().square = square;
                            created.GetComponent<EnemyPortal>().control.Prepare();

                            square.objOnIt = created;
                            square.type = Square.Type.creature;

                            // Each sibling executioner records the new object, so any of them can
                            // later retarget or clean up the spawns.
                            for (int ic = 0; ic < transform.parent.GetComponent<EnemyExecHolder>().execs.Count; ic++)
                            {
                                transform.parent.GetComponent<EnemyExecHolder>().execs[ic].createdObjst.Add(created);
                            }
                        }


                    }
                }
                break;

            case ActionName.changeAllCreatedObjTypeIntoCreatureType:

                foreach (GameObject created in exec.createdObjst)
                {
                    if (created)
                    {
                        // Changes the executioner at this actionIndex inside every living spawn's
                        // control. Destroyed spawns are skipped through Unity's null check.
                        created.GetComponent<EnemyPortal>().control.execs[exec.actionIndex].creatureType = exec.creatureType;
                    }
                }


                break;

            case ActionName.changeAllCreatedObjTypeIntoCreatureTypeGlobal:

                foreach(GameObject created in exec.createdObjst)
                {
                    if (created)
                    {
                        created.GetComponent<EnemyPortal>().control.execs[exec.actionIndex].creatureType = exec.creatureTypeGlobal;
                    }
                }

                break;

            case ActionName.copyCreatedObjIndex:

                // Builds a fresh copy, so later changes to the sibling's list do not reach this
                // one.
                exec.createdObjst = new List<GameObject>();

                foreach (GameObject create in transform.parent.GetComponent<EnemyExecHolder>().execs[exec.actionIndex].createdObjst)
                {
                    exec.createdObjst.Add(create);

                }



                break;

            case ActionName.CreatedObjClean:
                try
                {
                    // Iterates over a copy because entries are removed from the original during
                    // the loop. Errors are swallowed.
                    foreach (GameObject obj in new List<GameObject>(exec.createdObjst))
                    {

                        if (!obj)
                        {
                            exec.createdObjst.Remove(obj);
                        }

                    }
                }
                catch
                {

                }
                break;

            case ActionName.CreatedObjChangeTargetToThisTarget:

                foreach (GameObject obj in exec.createdObjst)
                {
                    if (obj)
                    {
                        // Hands this executioner's target to the matching executioner of every
                        // living spawn.
                        obj.GetComponent<EnemyPortal>().control.execs[exec.actionIndex].target = exec.target;
                    }
                }

                break;

            case ActionName.targetSlef:
                // Targets the creature root, which is the same object as parent.
                exec.target = transform.parent.parent.gameObject;

                break;

            case ActionName.attacheToBossBar:

               // Takes the first child of the object named "boss bar holder" and activates it
               // before attaching the root's Death.
               MultipleHealthBar bossBar = GameObject.Find("boss bar holder").transform.GetChild(0).GetComponent<MultipleHealthBar>();
                bossBar.gameObject.SetActive(true);
                bossBar.Attache(transform.parent.parent.GetComponent<Death>());

                break;

            case ActionName.DestroyDungeon:
                // The dungeon is given the creature's current room.
                transform.parent.parent.GetComponent<SquareMovement>().square.room.dungeon.DestroyDungeon(transform.parent.parent.GetComponent<SquareMovement>().square.room);

                break;


            case ActionName.TrapPlayer:

                transform.parent.parent.GetComponent<SquareMovement>().square.room.dungeon.TrapPlayer(transform.parent.parent.GetComponent<SquareMovement>().square.room);

                break;

            case ActionName.DestroyThisBeh:

                // Removed from the holder's list first, so the holder no longer runs or indexes
                // it. Unity runs Destroy at the end of the frame, so the rest of this call still
                // completes.
                transform.parent.GetComponent<EnemyExecHolder>().execs.Remove(GetComponent<EnemyExeciutioner>());
                Destroy(gameObject);

                break;

            case ActionName.TimerDurChange:

                // Swaps the two durations, so running it twice restores the original timer.
                Vector2 temp = exec.timerDur;
                exec.timerDur = exec.timerDurNew;
                exec.timerDurNew = temp;

                break;

            case ActionName.DestroySingleRoom:

                transform.parent.parent.GetComponent<SquareMovement>().square.room.dungeon.DestroyDungeonRoom(transform.parent.parent.GetComponent<SquareMovement>().square.room);

                break;

            case ActionName.WorldAction:

                // Queues exec.worldAction on the Action component of the dungeon's orange object
                // instead of running it here.
                parent.GetComponent<SquareMovement>().square.room.dungeon.orange.GetComponent<Action>().actionsQueaue.Add(exec.worldAction);

                break;

            case ActionName.killYourSelf:

                // Destroys the whole creature, which also removes this object because it is a
                // descendant.
                Destroy(transform.parent.parent.gameObject);

                break;

            case ActionName.choseRandomAndTeleport:

                if (exec.possibleMoves.Count > 0)
                {
                    // Same random pick as choseRandom, but hands the square to Pleace instead of
                    // Move and ignores exec.speed.
                    movement.Pleace(exec.possibleMoves[UnityEngine.Random.Range(0, exec.possibleMoves.Count)]);
                }

                break;

            case ActionName.PM_addAll:

                // Appends every square of the room, row by row, to whatever the list already
                // holds.
                Square[,] squares = movement.square.room.squares;
                int rows = squares.GetLength(0);
                int cols = squares.GetLength(1);

                for (int row = 0; row < rows; row++)
                { 
                    for (int col = 0; col < cols; col++)
                    {
                        exec.possibleMoves.Add(squares[row, col]);
                    }
                }

                break;

            case ActionName.blink:

                // Each channel, alpha included, is a random float between 0 and 1.
                parent.GetComponent<EnemyPortal>().render.GetComponent<DepthColoring>().Blink(new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f)));

                break;

            case ActionName.fullFillCond:

                parent.GetComponent<SquareMovement>().square.room.dungeon.orange.GetComponent<PlayerSkills>().FullfillCondition(cond);

                break;

            case ActionName.eventHandle:
                parent.GetComponent<SquareMovement>().square.room.dungeon.orange.GetComponent<MainGameLoop>().tutorial.HandleEvent(exec.eventName);

                break;
            case ActionName.companionAttactingTargeting:

                // With no target, or after the target has been destroyed, the companion falls back
                // to the player cached by target_player.
                if (!exec.target)
                {
                    exec.target = player;
                }
                else if (exec.target == player)
                {
                    Room room = exec.target.GetComponent<SquareMovement>().square.room;
                    if (room.monsters.Count > 0)
                    {
                        exec.target = room.monsters[UnityEngine.Random.Range(0, room.monsters.Count)].gameObject;
                    }
                }
                
                break;
        }
    }
}
