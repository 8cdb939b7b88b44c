/*
 * Drives an enemy on a randomized timer: when it expires and the actioner's movement has a square,
 * each condition of the current behaviour is checked in order, and its paired action runs through
 * EnemyActioner when the condition holds. Each result is stored in the conditioner's last field
 * before the next pair is checked. The current behaviour can be swapped for any state in the
 * sibling EnemyStater's list. On destruction, end actions run and created objects that have a
 * CreatureType are flagged with deathWish.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;



public class EnemyExeciutioner : MonoBehaviour
{

    public Tutorial.EventName eventName;
    float timer;
    public Vector2 timerDur;
    public Vector2 timerDurNew;
    public EnemyBehaiviorer behaivior;

    EnemyActioner actioner;
    EnemyConditioner conditioner;

    public List<Square> possibleMoves; // for possible moves 1
    public List<Square> possibleMoves2; // for possible moves 2
    public Square square;
    public GameObject target;
    public Square.Dir dir;
    public CreatureType.Type creatureType;
    public CreatureType.Type creatureTypeGlobal;
    public Square.Type squareType;
    public Square squareRef;
    public float speed;
    public float range;
    public List<EnemyActioner.ActionName> onStart;
    public List<EnemyActioner.ActionName> onEnd;
    public int index;
    public int actionIndex;

    public GameObject pref;
    public List<GameObject> createdObjst;
    public int maxCreatred;
    public Action.Name worldAction;
    public bool maxOutFirstMoveTimer;
    public List<EnemyActioner.ActionName> specialActions;

    public void SpecialAction()
    {
        foreach (EnemyActioner.ActionName action in specialActions)
        {
            actioner.Action(action);
        }
    }

    

    void Start()
    {
        createdObjst = new List<GameObject>();
        possibleMoves = new List<Square>();
        actioner = GetComponent<EnemyActioner>();
        conditioner = GetComponent<EnemyConditioner>();

        foreach(EnemyActioner.ActionName enemyAction in onStart)
        {
            actioner.Action(enemyAction);
        }

        // With maxOutFirstMoveTimer set, the first tick waits the full upper bound timerDur.y;
        // otherwise the wait is random between x and y.
        if (maxOutFirstMoveTimer)
        {
            timer = Time.time + timerDur.y;
        }
        else
        {
            timer = Time.time + UnityEngine.Random.Range(timerDur.x, timerDur.y);
        }
        
    }




    private void Update()
    {
        // timer holds the absolute time of the next tick; at Time.time 10 with timerDur (1,3), the
        // next tick falls between 11 and 13.
        if(timer < Time.time )
        {

            square = GetComponent<EnemyActioner>().movement.square;
            
            // Without a square the behaviour pass is skipped, but the timer is still rescheduled
            // below.
            if (square)
            {
                possibleMoves.Clear();
                index = 0;
                // The loop runs to actions.Count and reads conditions with the same index, so
                // conditions needs at least as many entries.
                while (index < behaivior.actions.Count)
                {
                    bool condition = conditioner.Condition(behaivior.conditions[index]);
                    if (condition)
                    {
                        actioner.Action(behaivior.actions[index]);
                    }
                    // last is updated after every pair, whether or not the action ran.
                    conditioner.last = condition;
                    index++;
                }
            }
            timer = Time.time + UnityEngine.Random.Range(timerDur.x, timerDur.y);
        }
    }

    public void ChangeState(int index)
    {
        print("LOL");
        // An index outside the stater's list throws.
        behaivior = GetComponent<EnemyStater>().states[index];

    }
    public int ReturnStateIndex()
    {
        for (int i = 0; i < GetComponent<EnemyStater>().states.Count; i++)
        {
            if (behaivior == GetComponent<EnemyStater>().states[i])
            {
                return i;
            }
        }

        // A behaviour missing from the list also yields 0, the same result as the first state.
        return 0;
    }

    private void OnDestroy()
    {

        foreach(EnemyActioner.ActionName end in onEnd)
        {
            actioner.Action(end);
        }

        foreach(GameObject obj in createdObjst)
        {
            // Unity's null check skips created objects that are already destroyed.
            if (obj)
            {
                if (obj.GetComponent<CreatureType>())
                {
                    obj.GetComponent<CreatureType>().deathWish = true;
                }
            }


        }
    }

}
