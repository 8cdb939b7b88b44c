/*
 * Stores one line's settings as inspector fields: its text, a buff-based condition, and actions
 * such as enabling other lines, granting collectables or a skill, spawning a creature, or
 * disappearing.
 */
using UnityEngine;
using System.Collections.Generic;

public class Line : MonoBehaviour {

    public bool randomizeOne, keepOne;
    public Line theOne;

    [Header("Text")]
    public string optionNama;
    public List<string> text;

    [Header("Condition")]
    public bool disenable;
    public bool condition;
    public bool haveCond;
    public Buffs.Name buffCondition;

    [Header("Action")]
    public bool doNotChangeThisNPC;
    public Line portalLine;
    public List<Line> lineToEnable;
    public List<bool> enableLineToEnable;
    public bool disappear;
    public bool destroyThisLine;
    public Action.Name action;
    public List<CollectableInfo.Name> collectables;
    public List<int> collectablesValues;
    public GameObject creatureToSpawn;
    public bool giveSkill;
    public PlayerSkills.Skill skill;
}
