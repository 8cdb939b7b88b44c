// The start: the monsters' part of the dungeon scene (spawn generator, roster, behaviour programs).
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneBuilder
{
    static void BuildMonsters(DungeonGen dungeon)
    {
        dungeon.spawnerGen = Make("spawner generator", dungeonGenerator).AddComponent<SquareMonsterSpawnGenerator>();
        dungeon.spawnerGen.monsters.Add(SheepPrefab());
        GameObject marker = Prefab("spawn marker");
        marker.AddComponent<SquareMonsterSpawn>();
        DepthColoring depth = Depth(marker, true);
        marker.AddComponent<DepthColoringPackHolder>().depths.Add(depth);
        dungeon.roomsPrefs[0].GetComponent<Room>().monsterSpawnerPref = marker;
    }

    // The monster rooms of every level.
    static List<RoomPref> MonsterRooms()
    {
        return new List<RoomPref>();
    }

    static GameObject SheepPrefab()
    {
        GameObject sheep = Prefab("sheep");
        Monster monster = sheep.AddComponent<Monster>();
        monster.slvlofAppearingFrom = 0;
        monster.slvlofAppearingTo = 100;
        monster.shabit.AddRange(new[] { Monster.Habit.day, Monster.Habit.night });
        monster.sdungeonRarityChance = 100;
        monster.sroomRarityChance = 100;
        monster.type = Monster.MonsterType.sheep;
        return sheep;
    }
}
