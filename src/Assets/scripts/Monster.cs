/*
 * Describes a monster's level range, habits and rarity, and keeps its room's monster list in step.
 * It can add itself to that list on Start, and on destroy it removes itself, telling the room
 * whether the last damage came from a bullet.
 */
using System.Collections.Generic;
using UnityEngine;

public class Monster : MonoBehaviour
{
    // level of dungeon
    public int slvlofAppearingFrom;
    public int slvlofAppearingTo;
    public List<Habit> shabit;
    public int sdungeonRarityChance;
    public int sroomRarityChance;
    public bool dangerous;
    public int monsterIndex;
    private MonstersHolder monsterHolder;
    public bool addItSelfOnStart;

    public CreatureType.Type lastDamageType;

    public bool DoesItSpawnOnLvl(int lvl)
    {
        // Both bounds are inclusive: with From 2 and To 4, levels 2, 3 and 4 return true.
        if (lvl >= slvlofAppearingFrom && lvl <= slvlofAppearingTo)
            return true;
        return false;
    }

    public enum MonsterType
    {
        sheep,farmer,wolf
    }
    public MonsterType type;

    public bool DoesItHaveHabit(Habit habit)
    {
        foreach(Habit hab in shabit)
            if (hab == habit)
                return true;
        return false;
    }
    public enum Habit
    {
        day,night,senity
    }

    // Start is called before the first frame update
    void Start()
    {
        // Needs a SquareMovement whose square already has a room; the same holds in OnDestroy.
        if(addItSelfOnStart)
        {
            GetComponent<SquareMovement>().square.room.CleanMonsters();
            GetComponent<SquareMovement>().square.room.monsters.Add(this);
        }
    }



    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnDestroy()
    {
        GetComponent<SquareMovement>().square.room.CleanMonsters();
      
        // lastDamageType must be set by whatever damages the monster before it is destroyed;
        // otherwise it keeps the enum's default value.
        GetComponent<SquareMovement>().square.room.RemoveMonster(this , lastDamageType == CreatureType.Type.bullet);
    }
}
