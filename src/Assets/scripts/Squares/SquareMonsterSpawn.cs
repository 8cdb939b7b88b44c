/*
 * Turns a spawner square into a monster: it picks prefabs at random from the room's spawner prefab
 * lists, places the monster on the square and then destroys this spawner object.
 */
using System.Collections.Generic;
using UnityEngine;

public class SquareMonsterSpawn : MonoBehaviour
{
    public List<GameObject> monstersPrefs;
    public List<int> spawnChance;
    public Square square;

    public Monster Spawn()
    {
        // Uses the room spawner prefab's lists rather than this component's own fields.
        return SpawnInside(square.room.monsterSpawnerPref.GetComponent<SquareMonsterSpawn>().monstersPrefs,
            square.room.monsterSpawnerPref.GetComponent<SquareMonsterSpawn>().spawnChance);
    }

    Monster SpawnInside(List<GameObject> monstersPrefs, List<int> spawnChance)
    {
        while (true)
        {
            int randNum = Random.Range(0, monstersPrefs.Count);
            int randChance = Random.Range(0, 100);
            // Rolls 0 to 99 against the picked prefab's spawnChance, e.g. 30 passes on rolls 0 to
            // 29; a miss just picks again.
            if (randChance < spawnChance[randNum])
            {
                square.objOnIt = Instantiate(monstersPrefs[randNum], square.transform.position - new Vector3(0f, 0f, 1f), Quaternion.identity);
                square.objOnIt.GetComponent<SquareMovement>().squareCur = square;
                square.type = Square.Type.creature;
                Destroy(gameObject);
                return square.objOnIt.GetComponent<Monster>();
            }
        }
    }
}
