/*
 * Scatters item prefabs over a maze map. Start splits itemsBase into groups at each null entry,
 * finds the MapHolder and registers with the MainGameLoop three parents up, so it must run before
 * Generate. Generate places special items first, then for every block and group either rolls a
 * chance (room) or requires a matching block genType (map), and spawns a random number of random
 * group members around the block centre. CreateIt skips spots already occupied by a 2D collider.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnviramentGenerator : MonoBehaviour
{
    public enum Strategy
    {
        room, map
    }

    public string name;
    public Strategy strategy;
    public MainGameLoop.GenType type;

    public bool useMinimumSpownRate;

    /// <summary>
    /// Each entry lists indexes into itemsBase; maxStackNums and chanceNums are indexed per group.
    /// </summary>
    List<Item> itemsGrupes;
    public List<int> maxStackNums;
    public List<float> chanceNums;

    public List<GameObject> itemsBase;


    public float rangeFromCenter;


    public List<int> specialMaxStackNums;
    public List<float> specialChanceNums;
    public List<GameObject> specialItemsBase;


    public List<int> speacReserve;


    MapHolder mazeGen;

    int countMaxStack;

    [System.Serializable]
    public struct Item
    {
        public List<int> itemsIndexes;
    }

    void Start()
    {
        countMaxStack = 0;
        itemsGrupes = new List<Item>();
        Item firstGroup = new Item();
        firstGroup.itemsIndexes = new List<int>();
        itemsGrupes.Add(firstGroup);

        // Example: itemsBase [A,B,null,C] gives groups {0,1} and {3}; consecutive or trailing
        // nulls produce groups with no indexes.
        for (int x = 0; x < itemsBase.Count; x++)
        {
            if (itemsBase[x] != null)
            {
                itemsGrupes[itemsGrupes.Count - 1].itemsIndexes.Add(x);
            }
            else
            {
                Item group = new Item();
                group.itemsIndexes = new List<int>();
                itemsGrupes.Add(group);
            }
        }

        mazeGen = transform.parent.parent.parent.GetComponent<MapHolder>();

        transform.parent.parent.parent.GetComponent<MainGameLoop>().enviramentGens.Add(this.gameObject);
    }

    public void Generate()
    {
        SpawnSpecialItems(specialItemsBase, specialChanceNums, specialMaxStackNums);

        for (int y = 0; y < mazeGen.mapSize.y; y++)
        {
            for (int x = 0; x < mazeGen.mapSize.x; x++)
            {
                for (int g = 0; g < itemsGrupes.Count; g++)
                {
                    // && binds tighter than ||, so room skips when the percentage roll fails and
                    // map skips blocks whose genType differs, with no roll.
                    if (strategy == Strategy.room && (Random.Range(0, 100f) >= chanceNums[g]) || (strategy == Strategy.map && mazeGen.blocks[x, y].genType != type))
                    {
                        continue;
                    }

                    // The int overload excludes the max: maxStackNums 5 gives 0..4, or 3..4 with
                    // useMinimumSpownRate.
                    int num = Random.Range(useMinimumSpownRate ? 3 : 0, maxStackNums[g]);
                    for (int i = 0; i < num; i++)
                    {
                        int itemI = Random.Range(0, itemsGrupes[g].itemsIndexes.Count);
                        // Offset is uniform in a square of half-width rangeFromCenter; z comes
                        // from the prefab itself.
                        CreateIt(itemsBase[itemsGrupes[g].itemsIndexes[itemI]], (Vector3)mazeGen.GetBlockOfIndex(x, y).position + new Vector3(Random.Range(-rangeFromCenter, rangeFromCenter), Random.Range(-rangeFromCenter, rangeFromCenter), itemsBase[itemsGrupes[g].itemsIndexes[itemI]].transform.position.z), 0);
                    }
                }
            }
        }
    }

    public void SpawnSpecialItems(List<GameObject> specialItems, List<float> specialChances, List<int> specialMaxStack)
    {
        if (specialItems.Count > 0)
        {
            int counter;
            for (int i = 0; i < specialItems.Count; i++)
            {
                counter = 0;
                // Keeps spawning while each fresh 0..99 roll is below the chance and under the
                // cap. Example: chance 50, cap 3 gives one item half the time, two a quarter,
                // three an eighth.
                for (float random = Random.Range(0, 100); (random < specialChances[i] && counter < specialMaxStack[i]); counter++, random = Random.Range(0, 100))
                {
                    // With no reserves any non-box block is used; otherwise speacReserve is
                    // indexed in step with specialItems.
                    if (speacReserve.Count == 0)
                    {
                        CreateIt(specialItems[i], mazeGen.GetRandomBlockThatIsNotBox().position, 0);
                    }
                    else
                    {
                        CreateIt(specialItems[i], mazeGen.GetRandomBlockWithReserve(speacReserve[i]).position, 0);
                    }
                }
            }
        }
    }

    void CreateIt(GameObject pref, Vector3 pose, float rot)
    {
        // The zero-direction ray reports any collider at the point's x,y, and then nothing is
        // spawned.
        RaycastHit2D result = Physics2D.Raycast(pose - new Vector3(0, 0, -15), Vector2.zero);
        if (result)
        {
            return;
        }

        Instantiate(pref, pose, Quaternion.Euler(0, rot, 0));

    }

    /// <summary>
    /// Same rolling as the list overload but always uses a non-box block, without reserves.
    /// </summary>
    public void SpawnSpecialItems(SpecialItems special)
    {
        if (special.items.Count > 0)
        {
            int counter;
            for (int i = 0; i < special.items.Count; i++)
            {
                counter = 0;
                for (float random = Random.Range(0, 100); (random < special.chances[i] && counter < special.maxStuck[i]); counter++, random = Random.Range(0, 100))
                {
                    CreateIt(special.items[i], mazeGen.GetRandomBlockThatIsNotBox().position, 0);
                }
            }
        }
    }

}
