/*
 * Holds one level's room templates and turns them into a pool that is drawn from at random.
 * GenerateRoomsList builds roomsList from per-template minimum and maximum counts and chances, and
 * GetRoomPref removes one random entry per call.
 */
using System.Collections.Generic;
using UnityEngine;

public class DungeonPref : MonoBehaviour {
    public List<RoomPref> roomsPrefs = new List<RoomPref>();
    public MainGameLoop.GenType biom;
    public int roomsCount;
    public List<RoomPref> roomsList;
    public int roomCount;
    public Vector2 enemysCountMod;
    public List<int> roomChanceMod = new List<int>();
    public List<Vector2> roomMinMaxMod = new List<Vector2>();

    /// <summary>
    /// Draws without replacement; the list must not be empty, which capping roomsCount in
    /// GenerateRoomsList keeps true for the generator.
    /// </summary>
    public RoomPref GetRoomPref()
    {
        int rand = Random.Range(0, roomsList.Count);
        RoomPref ret = roomsList[rand];
        roomsList.RemoveAt(rand);
        return ret;
    }

    /// <summary>
    /// Each template is copied once. Required copies (minCount plus mod x) go into roomsList and
    /// optional ones (up to maxCount plus mod y) into a pool; for example, minCount 1, maxCount 3
    /// and mod (0,1) give 1 and 3. Pool entries are then kept with chance percent until roomsCount
    /// is reached or no positive chance remains, and roomsCount is lowered to what was reached.
    /// </summary>
    public void GenerateRoomsList()
    {
        roomsList = new List<RoomPref>();
        List<RoomPref> roomForChance = new List<RoomPref>();
        for (int i = 0; i < roomsPrefs.Count; i++)
        {
            RoomPref temp = Instantiate(roomsPrefs[i], transform.position, Quaternion.identity);
            // roomChanceMod and roomMinMaxMod are indexed alongside roomsPrefs.
            temp.chance += roomChanceMod[i];
            temp.monstersCount += enemysCountMod;
            for (int y = 0; y < temp.minCount + roomMinMaxMod[i].x; y++)
            {
                roomsList.Add(temp);
            }
            for (int y = 0; y < temp.maxCount + roomMinMaxMod[i].y - temp.minCount - roomMinMaxMod[i].x; y++)
            {
                roomForChance.Add(temp);
            }
        }
        int rand = 0;
        while (roomsList.Count < roomsCount && roomForChance.Exists(room => room.chance > 0))
        {
            rand = Random.Range(0, roomForChance.Count);
            if (Random.Range(0, 100) < roomForChance[rand].chance)
            {
                roomsList.Add(roomForChance[rand]);
                roomForChance.RemoveAt(rand);
            }
        }
        if (roomsList.Count < roomsCount) roomsCount = roomsList.Count;
    }

}
