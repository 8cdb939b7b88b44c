/*
 * Gathers the Boss components on its children and hands the chosen boss prefab to the spawner,
 * picking by a chance-weighted random draw.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bosses : MonoBehaviour
{
    private List<Boss> bosses;
    public GameObject currentBoss;
    public ActionerPleacer spawner;

    public void ChoseNewBoss()
    {
        Boss boss = bosses[Random.Range(0, bosses.Count)];
        // A random boss is kept only if its chance is at least a roll of 0 to 99. Chance 30 passes
        // about 30% of draws, and 100 or more always passes.
        while(boss.chance < Random.Range(0, 100))
        {
            boss = bosses[Random.Range(0, bosses.Count)];
        }
        currentBoss = boss.GetCurrentBoss();
        spawner.spawnPref = currentBoss;
    }

    // Start is called before the first frame update
    void Start()
    {
        bosses = new List<Boss>();
        for(int x = 0; x < transform.childCount; x++)
        {
            bosses.Add(transform.GetChild(x).GetComponent<Boss>());
        }

        // The first boss always comes from the second child, so at least two children are needed.
        currentBoss = bosses[1].GetCurrentBoss();
        spawner.spawnPref = currentBoss;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
