/*
 * Applies one effect from insenityRecipe to a monster, picked at random or by index, after tinting
 * it green. Each effect uses its own public fields: a random speed from a range, a state change on
 * one behaviour, per-behaviour enable flags, or new timer durations.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;



public class EnemyInsenity : MonoBehaviour
{
    public enum InsanityComponent
    {
        speed,
        changeState,
        behaiviorEnable,
        timer,
    }
    public List<InsanityComponent> insenityRecipe;

    public EnemyPortal portal;
    /// <summary>
    /// x is the lowest and y the highest speed; the float Random.Range includes both ends.
    /// </summary>
    public Vector2 speed;
    public List<Vector2> timers;
    /// <summary>
    /// timersIndexs[i] picks the behaviour that receives timers[i], so timers needs at least as
    /// many entries.
    /// </summary>
    public List<int> timersIndexs;
    public int behaiviorIndex;
    public int stateIndex;
    public List<bool> behaiviorEnable;




    void Start()
    {

    }
    
    public void GoInsain()
    {
        GetComponent<EnemyPortal>().render.GetComponent<DepthColoring>().extraColor = Color.green;
        // An empty recipe makes the index 0, and the lookup then throws.
        InsenityComponentExec(insenityRecipe[UnityEngine.Random.Range(0, insenityRecipe.Count)]);
    }
    public void GoInsain(int insenityIndex)
    {
        GetComponent<EnemyPortal>().render.GetComponent<DepthColoring>().extraColor = Color.green;
        InsenityComponentExec(insenityRecipe[insenityIndex]);
    }

    void InsenityComponentExec(InsanityComponent component)
    {
        // The portal is looked up lazily on first use.
        if (!portal)
        {
            portal = GetComponent<EnemyPortal>();
        }

        print("insaining in monster");

        switch (component)
        {
            case InsanityComponent.speed:

                GetComponent<SquareMovement>().speed = UnityEngine.Random.Range(speed.x,speed.y);

                break;

            case InsanityComponent.changeState:

                print("changing state");

                GetComponent<EnemyPortal>().control.execs[behaiviorIndex].ChangeState(stateIndex);

                break;

            case InsanityComponent.behaiviorEnable:

                // Flag i applies to execs[i]; behaviours past the end of the list keep their
                // current state.
                for(int i = 0; i < behaiviorEnable.Count; i++)
                {
                    GetComponent<EnemyPortal>().control.execs[i].enabled = behaiviorEnable[i];
                }

                break;

            case InsanityComponent.timer:


                for (int i = 0; i < timersIndexs.Count; i++)
                {
                    portal.control.execs[timersIndexs[i]].timerDur = timers[i];
                }

                break;


        }
    }

}
