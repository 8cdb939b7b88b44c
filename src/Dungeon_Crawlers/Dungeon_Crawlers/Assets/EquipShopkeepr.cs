/*
 * At start, fills this object's CollectableInfo with a random selection from parallel inspector
 * lists, where index i describes one offer.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipShopkeepr : MonoBehaviour
{

    CollectableInfo equipment;
    public List<CollectableInfo.Name> items;
    public List<string> names;
    public List<int> cost;
    public List<GameObject> prefs;
    public List<int> chance;
    public List<Vector2> minMaxStack;



    void Start()
    {
        equipment = GetComponent<CollectableInfo>();
        for (int i = 0; i < items.Count; i++)
        {
            // chance[i] is a percent: 30 includes the item about 30% of the time. Every list must
            // be at least as long as items.
            if (Random.Range(0,100) < chance[i])
            {
                equipment.names.Add(items[i]);
                equipment.strings.Add(names[i]);
                equipment.cost.Add(cost[i]);
                equipment.prefs.Add(prefs[i]);
                // A float roll truncated to int: (1,5) gives mostly 1 to 4, with 5 only on an
                // exact maximum.
                equipment.counters.Add((int)Random.Range(minMaxStack[i].x, minMaxStack[i].y));
            }
        }
    }

    void Update()
    {

    }
}
