/*
 * Picks the boss prefab for the next fight, counting each call. In infinite mode it always returns
 * the first prefab with its sheep level raised. Otherwise it walks the list and then stays on the
 * last entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class Boss : MonoBehaviour
{
    public List<GameObject> prefs;
    public bool infiniteBoss;
    private int deathsCount;
    public int chance;

    public GameObject GetCurrentBoss()
    {
        // Post-increment, so counter holds the old value. With three prefabs, calls return indices
        // 0, 1, 2, 2, 2 because deathsCount is clamped back to the last index.
        int counter = deathsCount++;
        if(infiniteBoss)
        {
            prefs[0].GetComponent<MultiheadedSheep>().sheepLvl = counter + 1;
            counter = 0;
        }
        else
        {
            if (deathsCount >= prefs.Count)
            {
                deathsCount = prefs.Count - 1;
            }
        }
        return prefs[counter];
    }

    // Start is called before the first frame update
    void Start()
    {
        deathsCount = 0;
    }
}
