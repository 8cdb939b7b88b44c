/*
 * Builds a monster spawner as a child object holding a SquareMonsterSpawn, filled with up to three
 * prefab picks and their room rarity chances. Picks depend on the day counter and sadness buffs of
 * the object named orange and on the dungeon's current level, all cached in Start, which must run
 * before GenerateSpawner.
 */
using System.Collections.Generic;
using UnityEngine;

public class SquareMonsterSpawnGenerator : MonoBehaviour
{
    public List<GameObject> monsters;
    GameObject orange;
    GameObject player;
    GameObject dungeon;

    public GameObject GenerateSpawner()
    {
        GameObject newOne = new GameObject();
        newOne.transform.parent = transform;
        newOne.AddComponent<SquareMonsterSpawn>();
        newOne.GetComponent<SquareMonsterSpawn>().monstersPrefs = new List<GameObject>();
        newOne.GetComponent<SquareMonsterSpawn>().spawnChance = new List<int>();
        int monDay = 0;
        int monDepression = 0;
        int monNight = 0;
        // Day weight by counter: up to 30 gives 100, 31 to 40 gives 75, 41 to 50 gives 50, 51 to
        // 69 gives 25 and 70 or more gives 0; night weight is the remainder, so 45 gives 50 and
        // 50.
        if ((int)orange.GetComponent<DayTimeCounter>().counter <= 30)
        {
            monDay = 100;
        }
        else if ((int)orange.GetComponent<DayTimeCounter>().counter < 70)
        {
            monDay = 75;
            if ((int)orange.GetComponent<DayTimeCounter>().counter > 40)
            {
                monDay -= 25;
                if ((int)orange.GetComponent<DayTimeCounter>().counter > 50)
                {
                    monDay -= 25;
                }
            }
        }
        monNight = 100 - monDay;
        // The buffs count only in order: sad gives 25, sad plus depressed 50, all three 100;
        // depressed without sad adds nothing.
        if (orange.GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.sad))
        {
            monDepression += 25;
            if (orange.GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.depressed))
            {
                monDepression += 25;
                if (orange.GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.insain))
                {
                    monDepression += 50;
                }
            }
        }

        int lvl = dungeon.GetComponent<DungeonGen>().currnetLvl;
        List<GameObject> onLvlMonsters = new List<GameObject>();
        foreach (GameObject item in monsters)
        {
            if (item.GetComponent<Monster>().DoesItSpawnOnLvl(lvl))
            {
                onLvlMonsters.Add(item);
            }
        }
        int maxCount = 3;
        // Failed attempts undo the increment with j--, so only successful picks count toward
        // maxCount, and a prefab can be picked more than once. A monster leaves the pool when its
        // dungeon rarity or habit chance is 0 or less, and the loop ends once the pool is empty.
        for (int j = 0; j < maxCount && onLvlMonsters.Count > 0; j++)
        {
            Monster monster = onLvlMonsters[Random.Range(0, onLvlMonsters.Count)].GetComponent<Monster>();

            int randChance = Random.Range(0, 100);
            if (monster.sdungeonRarityChance > randChance)
            {
                int chanceToSpawn = 0;
                if (monster.DoesItHaveHabit(Monster.Habit.day))
                {
                    chanceToSpawn += monDay;
                }

                if (monster.DoesItHaveHabit(Monster.Habit.night))
                {
                    chanceToSpawn += monNight;
                }

                if (monster.DoesItHaveHabit(Monster.Habit.senity))
                {
                    chanceToSpawn += monDepression;
                }

                // A monster with both day and night habits always sums to 100 and so always passes
                // this roll.
                if (chanceToSpawn > Random.Range(0, 100))
                {
                    newOne.GetComponent<SquareMonsterSpawn>().monstersPrefs.Add(monster.gameObject);
                    newOne.GetComponent<SquareMonsterSpawn>().spawnChance.Add(monster.sroomRarityChance);
                    continue;
                }
                if (chanceToSpawn <= 0) onLvlMonsters.Remove(monster.gameObject);
            }
            else if (monster.sdungeonRarityChance <= 0) onLvlMonsters.Remove(monster.gameObject);
            j--;
        }

        return newOne;
    }


    // Start is called before the first frame update
    void Start()
    {
        orange = GameObject.Find("orange");
        player = GameObject.Find("player");
        dungeon = GameObject.Find("Dungeon Generator");

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
