/*
 * Counts how many times each name is passed to Add, keeping names and counts in two index-aligned
 * lists; each repeat reports the new count to the Bestiary component on this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerInfo : MonoBehaviour
{
    public List<int> counters;
    public List<string> names;

    public GameObject healthBar;

	// Use this for initialization
	void Start ()
    {
        counters = new List<int>();
        names = new List<string>();

        healthBar = GameObject.Find("healthBar");
	}

    public void Add(string name)
    {
        for (int i = 0; i < counters.Count; i++)
        {
            if (names[i] == name)
            {
                // The pre-increment stores and passes the new count, so a third Add of one name
                // passes 3; a first Add never reaches this call.
                GetComponent<Bestiary>().CheckForBeastEvolution(name, ++counters[i]);
                return;
            }
        }
        counters.Add(1);
        names.Add(name);
    }
}
