/*
 * Runs the player's active skills, which are kept as parallel lists where abilities, active,
 * timers and timersActive share one index per skill. In Update, a skill press toggles the card
 * chosen in the SkillsBox on the "orange" object through ActivateSkill. ActivateSkill checks the
 * card's cooldown and applies the skill's immediate effect. A shot-direction press records dir and
 * then calls ExeciuteSkill for every flagged skill, which aims the directional skills. The sheeps
 * list holds the spawned sheep companions and is shared by spawning, throwing, eating and speed
 * changes. Start must run first, because it finds orange and the controls and resets sheeps.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerActiveSkills : MonoBehaviour
{
    private GameObject orange;
    /// <summary>
    /// Indexed in step with active, timers and timersActive, and with the SkillsBox hudCards that
    /// ActivateSkill reads at the same index.
    /// </summary>
    public List<PlayerSkills.Skill> abilities;
    public List<bool> active;
    public List<float> timers;
    public List<bool> timersActive;

    /// <summary>
    /// Last shot direction, set in Update just before ExeciuteAllActiveSkills, so ExeciuteSkill
    /// always sees the direction of the current press.
    /// </summary>
    private Vector2 dir;

    private PlayerSheepsHolder sheepHold;

    public List<SquareMovement> sheeps;
    public GameObject sheep;

    public GameObject explosionPref;

    public AudioClip partyClip;

    public int maxSheepsNum;

    private ControlsSettings controls;



    /// <summary>
    /// Linear scan that returns the active flag of the first matching entry, or false when the
    /// skill is not in abilities.
    /// </summary>
    public bool IsSkillActive(PlayerSkills.Skill skill)
    {
        for (int i = 0; i < abilities.Count; i++)
        {
            if (abilities[i] == skill)
            {
                return active[i];
            }
        }
        return false;
    }

    /// <summary>
    /// For sheepShield, the controlled range is twice the skill level, so level 2 gives 4, and
    /// every sheep already in sheeps is attached to the player's movement.
    /// </summary>
    public void OnPrepare(PlayerSkills.Skill skill)
    {
        GetComponent<PlayerNeeds>().EventHandler(PlayerNeeds.Event.skillPrepare);
        if (skill == PlayerSkills.Skill.sheepShield)
        {
            GetComponent<SquareMovement>().rangeControled = 2 * orange.GetComponent<PlayerSkills>().GetSkillLevel(skill);
            foreach (SquareMovement sm in sheeps)
            {
                GetComponent<SquareMovement>().AddSingleControled(sm);
            }
        }
    }

    /// <summary>
    /// Returns the skill's level only when the skill is in abilities and 0 otherwise, so spawning
    /// can tell whether sheepShield is equipped.
    /// </summary>
    public int GetPreparedSkillLvl(PlayerSkills.Skill skill)
    {
        for (int i = 0; i < abilities.Count; i++)
        {
            if (skill == abilities[i])
            {
                return orange.GetComponent<PlayerSkills>().GetSkillLevel(skill);
            }
        }
        return 0;
    }

    public void ChangeSheepsSpeed(int value)
    {
        foreach (SquareMovement sm in sheeps)
        {
            // Destroyed sheep compare as null in Unity and are skipped; startSpeed is set along
            // with speed so the new value is kept as the base.
            if (sm)
            {
                sm.speed = value;
                sm.startSpeed = value;
            }
        }
    }

    /// <summary>
    /// Places a prefab on the player's current square and sets all three square fields to it, so
    /// the companion starts at rest there. Unlike the sheepCompanion branch, the result is not
    /// added to sheeps, so the caller has to keep track of it.
    /// </summary>
    public GameObject SpawnCompanion(GameObject pref, bool shield, int live, float speed)
    {
        Square squ = GetComponent<SquareMovement>().square;
        GameObject spawned = Instantiate(pref, squ.transform.position, Quaternion.identity);
        spawned.GetComponent<SquareMovement>().squareLast = squ;
        spawned.GetComponent<SquareMovement>().squareCur = squ;
        spawned.GetComponent<SquareMovement>().square = squ;
        spawned.GetComponent<EnemyPortal>().control.Prepare();
        squ.objOnIt = spawned;

        if (shield)
        {
            GetComponent<SquareMovement>().AddSingleControled(spawned.GetComponent<SquareMovement>());
        }

        spawned.GetComponent<Death>().livePoints = live;
        spawned.GetComponent<SquareMovement>().startSpeed = speed;
        spawned.GetComponent<SquareMovement>().speed = speed;
        return spawned;
    }

    public void ActivateSkill(int num)
    {
        // The flag flips before the checks below, so a press on a missing, passive or cooling-down
        // card still toggles it.
        active[num] = !active[num];
        SkillCard hudCard = orange.GetComponent<SkillsBox>().hudCards[num];
        if (!hudCard)
        {
            return;
        }
        // Passive cards and cards not yet ready stop here without a cooldown being set or any
        // effect.
        if (!hudCard.Ready() || hudCard.coolDown == SkillCard.CooldownType.pasive)
        {
            return;
        }
        if (hudCard.coolDown == SkillCard.CooldownType.rooms)
        {
            GetComponent<PlayerNeeds>().EventHandler(PlayerNeeds.Event.skillUsed);
        }
        // The cooldown starts before the switch, so a branch that returns early, such as
        // sheepCompanion with no square, still uses up the card.
        hudCard.SetCoolDown();
        switch (hudCard.skill)
        {
            case PlayerSkills.Skill.sheepCompanion:
                if (!GetComponent<SquareMovement>().square)
                {
                    return;
                }
                // 2^(level-1) sheep per use: level 1 gives 1, level 3 gives 4, and level 0 gives
                // Pow 0.5, which truncates to 0.
                int times = (int)Mathf.Pow(2, orange.GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.sheepCompanion) - 1);
                // Destroyed sheep are dropped first so the cap below counts only live ones; i--
                // keeps the index on the element that shifted into the removed slot.
                for (int i = 0; i < sheeps.Count; i++)
                {
                    if (!sheeps[i])
                    {
                        sheeps.RemoveAt(i);
                        i--;
                    }
                }
                // Stops at whichever limit comes first: with maxSheepsNum 5, four live sheep and
                // times 4, only one sheep is spawned.
                while (times > 0 && sheeps.Count < maxSheepsNum)
                {
                    --times;
                    Square squ = GetComponent<SquareMovement>().square;
                    GameObject spawned = Instantiate(sheep, squ.transform.position, Quaternion.identity);
                    spawned.GetComponent<SquareMovement>().squareLast = squ;
                    spawned.GetComponent<SquareMovement>().squareCur = squ;
                    spawned.GetComponent<SquareMovement>().square = squ;
                    spawned.GetComponent<EnemyPortal>().control.Prepare();
                    squ.objOnIt = spawned;

                    sheeps.Add(spawned.GetComponent<SquareMovement>());
                    if (GetPreparedSkillLvl(PlayerSkills.Skill.sheepShield) != 0)
                    {
                        GetComponent<SquareMovement>().AddSingleControled(spawned.GetComponent<SquareMovement>());
                    }

                    // Health comes from the sheepLive level, and speed is the sheepSpeed level
                    // plus 1, so a level 0 sheep still moves at speed 1.
                    spawned.GetComponent<Death>().livePoints = orange.GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.sheepLive);
                    spawned.GetComponent<SquareMovement>().startSpeed = orange.GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.sheepSpeed) + 1;
                    spawned.GetComponent<SquareMovement>().speed = spawned.GetComponent<SquareMovement>().startSpeed;
                }
                break;
            case PlayerSkills.Skill.sheepFormationCircle:
                // Toggles the circle: from no formation it starts one, and from any other
                // formation it returns to the default.
                if (orange.GetComponent<SheepFormation>().formation == SheepFormation.Formation.none)
                {
                    orange.GetComponent<SheepFormation>().InitCircleFormation();
                }
                else
                {
                    orange.GetComponent<SheepFormation>().DefaultFormation();
                }
                break;
            case PlayerSkills.Skill.sheepFormationWall:
                // This branch only turns the wall off; ExeciuteSkill builds the wall because the
                // wall needs a direction.
                if (orange.GetComponent<SheepFormation>().formation == SheepFormation.Formation.wall)
                {
                    orange.GetComponent<SheepFormation>().DefaultFormation();
                }
                break;
            case PlayerSkills.Skill.explosion:
                GameObject expl = Instantiate(explosionPref, transform.position, Quaternion.identity);
                // The second argument is 1 plus the explosion level, so level 2 passes 3.
                expl.GetComponent<Explosion>().Activate(GetComponent<SquareMovement>().square, 1 + orange.GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.explosion), true);
                break;
            case PlayerSkills.Skill.explosiveShot:
                // Overwrites rather than adds, so the explosive ammo becomes the skill level after
                // each use.
                GetComponent<SquareBulletShot>().explosiveAmmo = orange.GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.explosiveShot);
                break;
            case PlayerSkills.Skill.shield:

                // Level 1 lasts 1 s and each further level adds 0.2 s, so level 3 lasts 1.4 s; the
                // glitch effect and the immortality both use this same duration.
                float shieldDuration = 1f + 0.2f * (orange.GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.shield) - 1);
                transform.GetChild(1).GetComponent<DepthColoring>().Glitch(shieldDuration);
                transform.GetChild(1).GetComponent<DepthColoring>().extraRed = 100f;
                GetComponent<CreatureType>().ImmortalUp(shieldDuration);
                break;
            case PlayerSkills.Skill.heal:
                // Add halves the amount, so level 1 sends 20, which becomes 10 and heals one point
                // through Death.Heal(1).
                GetComponent<PlayerNeeds>().Add(CollectableInfo.Name.hearth, orange.GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.heal) * 20);
                break;
            case PlayerSkills.Skill.partyTime:
                GetComponent<PlayerNeeds>().Add(CollectableInfo.Name.senity, orange.GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.partyTime) * 10);
                orange.GetComponent<Music>().ChangeClip(partyClip, false);
                break;
            case PlayerSkills.Skill.eat:
                GetComponent<PlayerNeeds>().Add(CollectableInfo.Name.fullnes, orange.GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.eat) * 10);
                // Destroyed entries are removed first so index 0 is a live sheep; eating it gives
                // a further level*5 fullness.
                sheeps.RemoveAll(sheep => !sheep);
                if (sheeps.Count > 0)
                {
                    Destroy(sheeps[0].gameObject);
                    sheeps.RemoveAt(0);
                    GetComponent<PlayerNeeds>().Add(CollectableInfo.Name.fullnes, orange.GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.eat) * 5);
                }
                break;
            case PlayerSkills.Skill.coffeaBreak:
                GetComponent<PlayerNeeds>().Add(CollectableInfo.Name.stamina, orange.GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.coffeaBreak) * 5);
                break;
            default:
                break;
        }
    }

    public void ExeciuteSkill(int num)
    {
        // Each call increments activeSkillsUse, whatever the skill, including the default branch.
        switch (abilities[num])
        {
            case PlayerSkills.Skill.sheepThrow:
                int level = orange.GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.sheepThrow);
                List<SquareMovement> toFly = new List<SquareMovement>();
                foreach (SquareMovement sm in sheeps)
                {
                    // Only sheep within 3 world units of the player can be thrown.
                    if (sm && Vector2.Distance(transform.position, sm.transform.position) < 3f)
                    {
                        toFly.Add(sm);
                    }
                }
                // 2^(level-1) throws, capped at the number of sheep in range; for example, level 3
                // with two sheep nearby gives 2.
                int throwCount = (int)Mathf.Pow(2, level - 1);
                if (throwCount > toFly.Count)
                {
                    throwCount = toFly.Count;
                }
                print("sheeps to throw:" + throwCount);
                while (throwCount-- > 0)
                {

                    // Sheep are picked at random and removed from toFly, so no sheep is thrown
                    // twice in one call.
                    SquareMovement sheep = toFly[Random.Range(0, toFly.Count)];

                    toFly.Remove(sheep);
                    print("Fly me baby!!!");
                    sheep.GetComponent<EnemyPortal>().control.execs[2].SpecialAction();
                    sheep.GetComponent<EnemyPortal>().control.execs[2].dir = GetComponent<SquareMovement>().square.DirFromVector(dir);
                }
                break;
            case PlayerSkills.Skill.sheepFormationWall:
                orange.GetComponent<SheepFormation>().InitWallFormation(dir);
                break;
            default:
                break;
        }
        orange.GetComponent<LvlInfo>().activeSkillsUse++;
    }

    /// <summary>
    /// Clears the timer flag for this slot; for the circle formation, the formation also returns to
    /// default.
    /// </summary>
    public void ExeciuteSkillWithTimer(int num)
    {
        timersActive[num] = false;
        switch (abilities[num])
        {
            case PlayerSkills.Skill.sheepFormationCircle:
                orange.GetComponent<SheepFormation>().DefaultFormation();
                break;
            default:
                break;
        }
    }




    public void ExeciuteAllActiveSkills()
    {
        for (int i = 0; i < abilities.Count; i++)
        {
            if (active[i])
            {
                ExeciuteSkill(i);
            }
        }
    }


    // Use this for initialization
    void Start()
    {
        controls = GetComponent<ControlsSettings>();

        // The shared game-state object is found by name; every skill level, card and formation
        // lookup goes through it.
        orange = GameObject.Find("orange");

        sheepHold = transform.GetChild(2).GetComponent<PlayerSheepsHolder>();

        // Replaces any sheeps set in the inspector with an empty list.
        sheeps = new List<SquareMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        // The skill1 key both toggles the chosen card here and makes GetKey return Q, which
        // matches no case below, so that press never runs the directional skills.
        if (Input.GetMouseButtonDown(1) || Input.GetKeyDown(controls.skill1))
        {
            ActivateSkill(orange.GetComponent<SkillsBox>().chosenCardIndex);
        }

        switch (GetKey())
        {
            case KeyCode.UpArrow:
                dir = new Vector2(0f, 1f);
                ExeciuteAllActiveSkills();
                break;
            case KeyCode.DownArrow:
                dir = new Vector2(0f, -1f);
                ExeciuteAllActiveSkills();
                break;
            case KeyCode.RightArrow:
                dir = new Vector2(1f, 0f);
                ExeciuteAllActiveSkills();
                break;
            case KeyCode.LeftArrow:
                dir = new Vector2(-1f, 0f);
                ExeciuteAllActiveSkills();
                break;
        }
    }

    /// <summary>
    /// Returns only the first match in this order, so a skill input in the same frame hides a shot
    /// key. The skill3 and skill4 axis checks read the axis level rather than a press, so they keep
    /// matching while the axis is held.
    /// </summary>
    public KeyCode GetKey()
    {
        if (Input.GetKeyDown(controls.skill1) || Input.GetButtonDown(controls.skill1C))
        {
            return KeyCode.Q;
        }
        else if (Input.GetKeyDown(controls.skill2) || Input.GetButtonDown(controls.skill2C))
        {
            return KeyCode.E;
        }
        else if (Input.GetKeyDown(controls.skill3) || Input.GetAxis(controls.skill3C) > 0.1f)
        {
            return KeyCode.R;
        }
        else if (Input.GetKeyDown(controls.skill4) || Input.GetAxis(controls.skill4C) < -0.1f)
        {
            return KeyCode.F;
        }
        else if (Input.GetKeyDown(controls.skill5) || Input.GetButtonDown(controls.skill5C))
        {
            return KeyCode.F;
        }
        else if (Input.GetKeyDown(controls.shotUp) || Input.GetButtonDown(controls.shotUpC))
        {
            return KeyCode.UpArrow;
        }
        else if (Input.GetKeyDown(controls.shotLeft) || Input.GetButtonDown(controls.shotLeftC))
        {
            return KeyCode.LeftArrow;
        }
        else if (Input.GetKeyDown(controls.shotDown) || Input.GetButtonDown(controls.shotDownC))
        {
            return KeyCode.DownArrow;
        }
        else if (Input.GetKeyDown(controls.shotRight) || Input.GetButtonDown(controls.shotRightC))
        {
            return KeyCode.RightArrow;
        }
        return KeyCode.None;
    }
}
