/*
 * Evaluates one named test against the shared state of the EnemyExeciutioner on the same object
 * and returns a bool. Some tests also write back to that state, storing the matching square in
 * squareRef or a direction in dir for a later action to use. The public fields randomsChances,
 * last, stateIndex, behIndex and number supply each test's parameters. Start must run first so
 * that exec is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;



public class EnemyConditioner : MonoBehaviour
{
    public enum ConditionName
    {
        always,
        possible2moreThen0,
        random0,
        isNotMoveDirInPM,
        lastCond,
        lastCondNot,
        isThereMonsterOfType,
        isThereTarget,
        isTargetEnemyTeam,
        isPM_Empty,
        PM_isThereType,
        PM_isThereCreatureOfType,
        isTargetInRange,
        isTargetInLine,
        isBehInState,
        roomCountLessThenNumber,
        isSomeoneDiferentThenMe,
        PM_isThereCreatureOfTypeGlobal,
        DoesItHasHatOn

    }

    EnemyExeciutioner exec;

    /// <summary>
    /// Only the first entry is read, as a percentage. With 30, Random.Range(0,100) gives 0 to 99
    /// and is below 30 in 30 of 100 cases; 0 never passes and 100 always does.
    /// </summary>
    public List<int> randomsChances;
    /// <summary>
    /// Read by lastCond and lastCondNot; nothing here writes it.
    /// </summary>
    public bool last;
    public int stateIndex;
    /// <summary>
    /// Index into the holder's execs of the behaviour whose state isBehInState compares with
    /// stateIndex.
    /// </summary>
    public int behIndex;
    public int number;


    void Start()
    {
        exec = GetComponent<EnemyExeciutioner>();

    }
    
    public bool Condition(ConditionName condition)
    {
        switch (condition)
        {
            case ConditionName.always:
                return true;

            case ConditionName.possible2moreThen0:
                
                return exec.possibleMoves2.Count > 0;

            case ConditionName.random0:

                return UnityEngine.Random.Range(0,100) < randomsChances[0];

            case ConditionName.isNotMoveDirInPM:

                // True when the neighbour in exec.dir is not among the candidates, for example
                // when it was filtered out as unwalkable.
                Square squareInDir = exec.square.GetNeighbour(exec.dir);
                foreach (Square pm in exec.possibleMoves)
                {
                    if(pm == squareInDir)
                    {
                        return false;
                    }
                }
                return true;

            case ConditionName.lastCond:

                return last;

            case ConditionName.lastCondNot:

                return !last;

            case ConditionName.isThereMonsterOfType:

                // The returned GameObject converts to bool through Unity's implicit operator, so a
                // missing monster gives false.
                return GetComponent<EnemyActioner>().movement.square.room.GetMonsterOfType(exec.creatureTypeGlobal);

            case ConditionName.isThereTarget:

                return exec.target;

            case ConditionName.isTargetEnemyTeam:

                // Short-circuits on a missing target; otherwise both objects need a CreatureType.
                return (exec.target && exec.target.GetComponent<CreatureType>().team != GetComponent<EnemyActioner>().parent.GetComponent<CreatureType>().team);

            case ConditionName.isPM_Empty:

                return(exec.possibleMoves.Count == 0);

            case ConditionName.PM_isThereType:

                // The first match in list order wins and is stored in squareRef for actions such
                // as PM_choseDodgeSquare and PM_removeBulletDir.
                foreach (Square pm in exec.possibleMoves)
                {
                    if(pm.type == exec.squareType)
                    {
                        exec.squareRef = pm;
                        return true;
                    }
                }

                return false;

            case ConditionName.PM_isThereCreatureOfType:
                foreach (Square pm in exec.possibleMoves)
                {
                    // objOnIt is only read once the square is known to hold a creature.
                    if (pm.type == Square.Type.creature && pm.objOnIt.GetComponent<CreatureType>().type == exec.creatureType)
                    {
                        exec.squareRef = pm;
                        return true;
                    }
                }

                return false;

            case ConditionName.PM_isThereCreatureOfTypeGlobal:
                foreach (Square pm in exec.possibleMoves)
                {
                    if (pm.type == Square.Type.creature && pm.objOnIt.GetComponent<CreatureType>().type == exec.creatureTypeGlobal)
                    {
                        exec.squareRef = pm;
                        return true;
                    }
                }

                return false;

            case ConditionName.isTargetInRange:
                
                    // Straight-line distance between the creature and target positions, with a
                    // strict less-than.
                    return (exec.target && UnityEngine.Vector2.Distance(GetComponent<EnemyActioner>().parent.transform.position,exec.target.transform.position) < exec.range);

            case ConditionName.isTargetInLine:

                if (exec.target)
                {
                    // x
                    if (UnityEngine.Vector2.Distance(new Vector2(exec.square.transform.position.x, 0), new Vector2(exec.target.GetComponent<SquareMovement>().square.transform.position.x, 0)) < exec.range)
                    {
                        if (exec.square.transform.position.y > exec.target.GetComponent<SquareMovement>().square.transform.position.y)
                        {
                            exec.dir = Square.Dir.yM;
                            return true;
                        }
                        else
                        {
                            exec.dir = Square.Dir.yP;
                            return true;
                        }
                    }
                    else if (UnityEngine.Vector2.Distance(new Vector2(exec.square.transform.position.y, 0), new Vector2(exec.target.GetComponent<SquareMovement>().square.transform.position.y, 0)) < exec.range)
                    {
                        if (exec.square.transform.position.x > exec.target.GetComponent<SquareMovement>().square.transform.position.x)
                        {
                            exec.dir = Square.Dir.xM;
                            return true;
                        }
                        else
                        {
                            exec.dir = Square.Dir.xP;
                            return true;
                        }
                    }


                }
                return false;

            case ConditionName.isBehInState:

                // Asks a sibling executioner for its current state index.
                return (transform.parent.GetComponent<EnemyExecHolder>().execs[behIndex].ReturnStateIndex() == stateIndex);

            case ConditionName.roomCountLessThenNumber:
                
                return (GetComponent<EnemyActioner>().parent.GetComponent<SquareMovement>().square.room.dungeon.rooms.Count<number);

            case ConditionName.isSomeoneDiferentThenMe:
                // True as soon as any monster in the room has a different CreatureType type than
                // this creature.
                foreach (Monster enemy in transform.parent.parent.GetComponent<SquareMovement>().square.room.monsters)
                {
                    if(enemy.GetComponent<CreatureType>().type != transform.parent.parent.GetComponent<CreatureType>().type)
                    {
                        return true;
                    }
                }
                return false;

            case ConditionName.DoesItHasHatOn:

                return transform.parent.parent.GetComponent<MagicHat>().DoesItHaveHatOn();

            // Any name without a case counts as failed.
            default:
                return false;
        }
    }
}
