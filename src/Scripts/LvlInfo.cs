/*
 * Snapshots level statistics: counts of monsters by listed type, furred sheep, collectable counts,
 * player livePoints and sheepsSenity. Conclude compares a fresh snapshot against the stored one
 * and rebuilds PlayerSkills' list of currently available skills. SetValues must run after Start
 * and before Conclude, because the stored fields act as the baseline.
 */
using UnityEngine;
using System.Collections.Generic;

public class LvlInfo : MonoBehaviour {
    
    /// <summary>
    /// Parallel to collectsCounts, which must be at least as long because SetCollect writes into it
    /// by index.
    /// </summary>
    public List<CollectableInfo.Name> collects;
    public List<int> collectsCounts;
    /// <summary>
    /// Parallel to monstersCount, matched by index in SetMonster and DidSomebodyDie.
    /// </summary>
    public List<Monster.MonsterType> monsters;
    public List<int> monstersCount;
    
    /// <summary>
    /// SetValues resets this to zero, and Conclude reads its value as the previous period's count.
    /// </summary>
    public int activeSkillsUse;
    float sheepsSnity;
    int fur;
    int health;


    MonstersHolder monsterHold;
    PlayerSkills skills;
    GameObject player;

    public void SetValues()
    {
        SetMonsters();
        SetCollect();
        health = player.GetComponent<Death>().livePoints;
        sheepsSnity = GetComponent<FurGrowCycle>().sheepsSenity;
        activeSkillsUse = 0;
    }
    void SetMonsters()
    {
        // fur is counted only while scanning sheep entries, so it totals furred sheep in the
        // holder.
        fur = 0;
        for (int j=0; j < monsters.Count; j++)
        {
                int counter = 0;
                for (int i = 0; i < monsterHold.monsters.Count; i++)
                {
                    if (monsterHold.monsters[i].GetComponent<Monster>().type == monsters[j])
                    {
                        counter++;
                        if (monsters[j] == Monster.MonsterType.sheep)
                        {
                            if (monsterHold.monsters[i].GetComponent<SheepMovement>().fur)
                            {
                                fur++;
                            }
                        }
                    }
                }
                // SetMonster writes only the first matching slot, so a type listed twice in
                // monsters updates just its first entry.
                SetMonster(monsters[j], counter);
        }
    }
    void SetCollect()
    {
        for (int i = 0; i < collects.Count; i++)
        {
            collectsCounts[i] = GetComponent<CollectableInfo>().GetCount(collects[i]);
        }
    }
    public void Conclude()
    {
        // Copies the old snapshot before SetValues overwrites the fields.
        int activeSkillsUse_ = activeSkillsUse;
        float sheepsSnity_ = sheepsSnity;
        int health_ = health;
        int fur_ = fur;
        List<int> collectsCounts_ = new List<int>();
        List<int> monstersCounts_ = new List<int>();
        // The copy is made element by element, so the baseline survives SetValues rewriting
        // collectsCounts and monstersCount in place.
        for (int i = 0; i < collects.Count; i++)
        {
            collectsCounts_.Add(collectsCounts[i]);
        }
        for (int i = 0; i < monsters.Count; i++)
        {
            monstersCounts_.Add(monstersCount[i]);
        }
            SetValues();
        // The available list is rebuilt from scratch, so a skill whose condition fails is dropped.
        skills.skillsCurrentlyAvaible.Clear();
            for (int i = 0; i < skills.skillsAvaiable.Count; i++)
            {
            switch (skills.skillsAvaiable[i].name)
            {
                // none is never added.
                case PlayerSkills.Skill.none:
                    break;
                case PlayerSkills.Skill.divisibleAttention:
                    if (DidSomebodyDie(monstersCounts_)) //проверка была ли убита хоть одна овца
                    {
                            // It also needs at least one active skill use in the previous period.
                            if (activeSkillsUse_ > 0)
                            {
                                AddSkill(i);
                            }
                    }
                    break;
                case PlayerSkills.Skill.sheepCompanion://овцочеловек стал живее
                    // Sheep skills are kept only when sheepsSenity rose since the last snapshot;
                    // an equal value fails.
                    if (sheepsSnity > sheepsSnity_)
                    {
                        AddSkill(i);
                    }
                    break;
                case PlayerSkills.Skill.sheepShield:
                    if (sheepsSnity > sheepsSnity_)
                    {
                        AddSkill(i);
                    }
                    break;
                case PlayerSkills.Skill.sheepFormationWall:
                    if (sheepsSnity > sheepsSnity_)
                    {
                        AddSkill(i);
                    }
                    break;
                case PlayerSkills.Skill.sheepFormationCircle:
                    if (sheepsSnity > sheepsSnity_)
                    {
                        AddSkill(i);
                    }
                    break;
                case PlayerSkills.Skill.sheepThrow:
                    if (sheepsSnity > sheepsSnity_)
                    {
                        AddSkill(i);
                    }
                    break;
                case PlayerSkills.Skill.health:
                    // Kept only if livePoints fell, e.g. 5 at the baseline and 3 now.
                    if (health_ > health)
                    {
                        AddSkill(i);
                    }
                    break;
                // Combat upgrades are kept when any tracked monster count decreased.
                case PlayerSkills.Skill.bulletSpeed:
                    if (DidSomebodyDie(monstersCounts_))
                    {
                        AddSkill(i);
                    }
                    break;
                case PlayerSkills.Skill.shootingRange:
                    if (DidSomebodyDie(monstersCounts_))
                    {
                        AddSkill(i);
                    }
                    break;
                case PlayerSkills.Skill.shootingSpeed:
                    if (DidSomebodyDie(monstersCounts_))
                    {
                        AddSkill(i);
                    }
                    break;
                // Skills without their own rule are always kept.
                default:
                    AddSkill(i);
                    break;



            }
            }
    }

    void AddSkill(int index)
    {
        skills.skillsCurrentlyAvaible.Add(skills.skillsAvaiable[index]);
    }
    /// <summary>
    /// Compares index by index, e.g. a baseline of [3,2] and a current [3,1] gives true at index 1.
    /// The baseline needs as many entries as monsters.
    /// </summary>
    bool DidSomebodyDie(List<int> monstersOnStart)
    {
        for (int i = 0; i < monsters.Count; i++)
        {
            if (monstersCount[i] < monstersOnStart[i]) //сравнение с началом уровня
            {
                return true;
            }
        }
        return false;
    }
    void SetMonster(Monster.MonsterType type, int value)
    {
        for(int i = 0; i < monsters.Count; i++)
        {
            if(monsters[i]==type)
            {
                monstersCount[i] = value;
                return;
            }
        }
    }
    // Use this for initialization
    void Start () {
        // SetValues needs MonstersHolder and PlayerSkills on this object, plus an object named
        // player with a Death component.
        monsterHold = GetComponent<MonstersHolder>();
        skills = GetComponent<PlayerSkills>();
        player = GameObject.Find("player");
    }
    
    // Update is called once per frame
    void Update () {
	}
}
