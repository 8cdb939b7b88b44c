/*
 * Holds the configurable ranges and the rolled values for one skill page. In Start it registers
 * itself in the skillBook of the PlayerSkills on the object named "orange". It then draws a
 * condition and a cost at random from the lists on that object's SkillsBox. Each numeric stat is
 * rolled from its min/max Vector2. Symbols gets a condition sprite, then a cost sprite, then, for
 * the four cooldown types handled in the switch, one cooldown sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillBookPage : MonoBehaviour
{
    public enum GainCondition
    {
        playerDamaged,
        senityLose,
        fullnessLose,
        staminaLose,
        playerSheepAlive,
        explosion,
        bossKill
    }

    public bool available;

    public bool veryRandomOne;

    /// <summary>
    /// In each MinMax vector, x is the lower bound and y the upper bound of a value rolled in
    /// Start.
    /// </summary>
    public Vector2 costAmountMinMax;

    public Vector2 cooldwonMinMax;

    public Vector2 perRoomsMinMax;

    public Vector2 roomsAmountMinMax;

    public Vector2 usesAmountMinMax;

    public bool activeSkill;

    public SkillCard.CooldownType coolDown;

    public PlayerSkills.Skill name;

    public string stringName;

    public string quickDescription;

    public List<PlayerSkills.Skill> skillsNeeded;

    public List<int> skillsNeededLevels;

    public int maxLevel;

    public Sprite iconSprite;

    public Color color;

    public List<GainCondition> gainConditions;

    public List<GainCondition> unlockConditions;

    public List<string> textDes;

    public SkillsBox.Condition condition;

    public CollectableInfo.Name cost;

    public int costAmount;

    public float cooldown;

    public List<Sprite> symbols;

    public int perRoomAmount;

    public int numberOfRooms;

    public int numberOfUses;

    public void CopyVeryRandomSkillThings()
    {
    }

    private void Start()
    {
        GameObject orange = GameObject.Find("orange");
        orange.GetComponent<PlayerSkills>().skillBook.Add(this);
        SkillsBox skillsBox = orange.GetComponent<SkillsBox>();
        List<SkillsBox.Condition> availableConditions = new List<SkillsBox.Condition>();
        foreach (SkillsBox.Condition c in skillsBox.allConditions)
        {
            // Every condition is kept, except that numberOfUses is left out of the pool when the
            // cooldown type is pasive or togable.
            if (coolDown != SkillCard.CooldownType.pasive && coolDown != SkillCard.CooldownType.togable ||
                c != SkillsBox.Condition.numberOfUses)
            {
                availableConditions.Add(c);
            }
        }

        int index = Random.Range(0, availableConditions.Count);
        condition = availableConditions[index];
        // Integer Random.Range excludes the upper bound, so moneyIndex runs from 0 to
        // allCosts.Count - 1.
        int moneyIndex = Random.Range(0, skillsBox.allCosts.Count);
        cost = skillsBox.allCosts[moneyIndex];
        // Float Random.Range includes both bounds and the cast truncates: with (2, 5), a roll of
        // 4.7 becomes 4, so 5 comes only from an exact hit.
        costAmount = (int)Random.Range(costAmountMinMax.x, costAmountMinMax.y);
        cooldown = Random.Range(cooldwonMinMax.x, cooldwonMinMax.y);
        perRoomAmount = (int)Random.Range(perRoomsMinMax.x, perRoomsMinMax.y);
        symbols.Add(skillsBox.conditionSprites[index]);
        symbols.Add(skillsBox.costSprites[moneyIndex]);
        // A cooldown type without a case here adds no cooldown sprite.
        switch (coolDown)
        {
            case SkillCard.CooldownType.timer:
                symbols.Add(skillsBox.cooldownSprite);
                break;
            case SkillCard.CooldownType.rooms:
                symbols.Add(skillsBox.perRoomdownSprite);
                break;
            case SkillCard.CooldownType.togable:
                symbols.Add(skillsBox.toggableSprite);
                break;
            case SkillCard.CooldownType.pasive:
                symbols.Add(skillsBox.passiveSprite);
                break;
        }

        numberOfRooms = (int)Random.Range(roomsAmountMinMax.x, roomsAmountMinMax.y);
        numberOfUses = (int)Random.Range(usesAmountMinMax.x, usesAmountMinMax.y);
    }
}
