/*
 * Spawns monsters at random map cells until a cost budget is spent. Start finds the MapHolder and
 * MainGameLoop three parents up and registers this object in the loop's monstersGens. Generate
 * then sets the budget from the passed value plus biome and buff bonuses, picks prefabs by
 * weighted retry and skips occupied cells.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MonsterGenerator : MonoBehaviour
{
    private GameObject orange;
    public int cost;
    private MapHolder maze;
    private MainGameLoop main;
    /// <summary>
    /// mostersPrefs, costs and chance are parallel lists read with the same index r, so they must
    /// have the same length.
    /// </summary>
    public List<GameObject> mostersPrefs;
    public List<int> costs;
    public List<float> chance;

    // Start is called before the first frame update
    void Start()
    {
        orange = transform.parent.parent.parent.gameObject;
        maze = transform.parent.parent.parent.GetComponent<MapHolder>();
        main = transform.parent.parent.parent.GetComponent<MainGameLoop>();
        transform.parent.parent.parent.GetComponent<MainGameLoop>().monstersGens.Add(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void CreateIt(GameObject pref, Vector2 pose, float rot)
    {
        // The ray has zero direction, so it only tests colliders at that point; any hit means the
        // cell is taken and nothing spawns.
        RaycastHit2D hit = Physics2D.Raycast((Vector2)((Vector3)pose - new Vector3(0, 0, -15)), Vector2.zero);
        if (hit)
            return;
        Instantiate(pref, pose, Quaternion.Euler(0, rot, 0));
    }

    public void Generate(int costCur)
    {
        // On myFarm, costCur is ignored and whatever value the cost field already holds is used.
        if (main.currentBiom != MainGameLoop.GenType.myFarm)
        {
            cost = costCur;
            switch (main.currentBiom)
            {
                case MainGameLoop.GenType.forest:
                    cost += 15;
                    break;
                case MainGameLoop.GenType.fruitForest:
                    cost += 15;
                    break;
                case MainGameLoop.GenType.farm:
                    cost += 10;
                    break;
                case MainGameLoop.GenType.forestClearing:
                    cost += 10;
                    break;
            }
            // Example: costCur 20 in a forest with feerOfTheDark gives 20 + 15 + 10 = 45.
            if (orange.GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.feerOfTheDark))
                cost += 10;
        }
        int lvl = main.lvl;
        int i = 0;
        // i grows by the cost of each pick even when CreateIt skips the spawn, so the loop ends
        // once the budget is counted, not once that many monsters exist; each entry in costs must
        // be positive for the loop to end.
        while (i < cost)
        {
            int x = (int)Random.Range(0, maze.mapSize.x);
            int y = (int)Random.Range(0, maze.mapSize.y - 3);
            int r;
            do
            {
                r = Random.Range(0, mostersPrefs.Count);
            }
            while (Random.Range(0, 100) > chance[r]);
            CreateIt(mostersPrefs[r], maze.GetBlockOfIndex(x, y).position, 0);
            i += costs[r];
        }
    }


}
