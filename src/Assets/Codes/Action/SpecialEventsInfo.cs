/*
 * Schedules and fires special actions and spawns wolves on the maze. ActivatorsSet rolls each
 * entry of the parallel actions and chances lists, queues the winners and sets a random delay.
 * Update then passes the queue to the Action component one entry at a time. It does so only in the
 * room phase, after the delay, and while the text box is invisible.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialEventsInfo : MonoBehaviour {

    public float nextActionTimer;
    public GameObject wolf;
    MapHolder maze;
    // lotInWoods
    public bool lostInWoods;

    //activateEvenot records
    public List<Action.Name> actions = new List<Action.Name>();
    public List<float> chances = new List<float>();
    public List<bool> actives = new List<bool>();

    public List<Action.Name> activeActions = new List<Action.Name>();

    /// <summary>
    /// Each action is queued with chances[i] percent odds: chance 30 passes when the integer roll
    /// of 0 to 99 is below 30, which is 30 of 100 values. chances must be at least as long as
    /// actions. The queue is rebuilt from empty on each call.
    /// </summary>
    public void ActivatorsSet()
    {
        activeActions.Clear();
        for (int i = 0; i < actions.Count; i++)
        {
            if (Random.Range(0, 100) < chances[i]) {
                activeActions.Add(actions[i]);
            }
        }
        nextActionTimer = Time.time + Random.Range(1f, 15f);
    }

    /// <summary>
    /// Takes from the front of the list, so queued actions fire in list order.
    /// </summary>
    public void ActivateSpecial() {
        if (activeActions.Count > 0)
        {
            GetComponent<Action>().Init(activeActions[0]);
            activeActions.RemoveAt(0);
        }
    }
    //acttivate/ deactitvate events
    public void SetActiveEvent(Action.Name name, bool active) {
        for (int i = 0; i < actions.Count; i++)
        {
            if (actions[i] == name) {
                actives[i] = active;
            }
        }
    }

    /// <summary>
    /// Returns the flag of the first matching entry; a name that isn't listed counts as inactive.
    /// </summary>
    public bool IsActive(Action.Name name) {
        for (int i = 0; i < actions.Count; i++)
        {
            if (actions[i] == name) {
                return actives[i];
            }
        }
        return false;
    }

    //spawn wolf
    public void SpawnWolfsNum(int num) {
        for (int i = 0; i < num; i++)
        {
            SpawnWolf();
        }
    }

   

    void SpawnWolf() {
        int x = (int)Random.Range(0, maze.mapSize.x);
        // The y range stops three rows short of the map height, so wolves never spawn in the last
        // three rows.
        int y = (int)Random.Range(0, maze.mapSize.y - 3);
        Instantiate(wolf, maze.GetBlockOfIndex(x, y).position, Quaternion.identity);
    } 

	// Use this for initialization
	void Start () {
        maze = GetComponent<MapHolder>();
	}
	
	// Update is called once per frame
	void Update () {
        //do only in room
        if (activeActions.Count > 0 && GetComponent<MainGameLoop>().phase == MainGameLoop.Phase.room
            && nextActionTimer < Time.time)
        {
            // nextActionTimer is not renewed here, so later queued actions wait only until the
            // text box is invisible again.
            if (GetComponent<Action>().texts.state == Texts.State.invisible)
            {
                ActivateSpecial();
            }
        }
	}
}
