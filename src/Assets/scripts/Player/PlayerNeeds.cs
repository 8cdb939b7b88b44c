/*
 * Keeps the player's fullness, sanity and stamina on 0–100 scales, with bars and text labels. All
 * changes go through Add, which applies stored modifiers and buff penalties, then halves and
 * clamps the value. Add also turns the hungry, starving, sleepy, sad, depressed and insane buffs
 * on and off, with a gap between the on and off thresholds. The hearth name turns into damage or
 * healing on Death, and food is passed on to CollectableInfo. EventHandler applies the data-driven
 * BuffEventMod entries for an event, then the built-in effects for roomChange, sleep and eat.
 * Start must run before either, because it caches the buffs, animation and day counter from the
 * "orange" object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerNeeds : MonoBehaviour
{
    public enum Event
    {
        roomChange,
        sleep,
        eat,
        npcInteractEnd,
        playerDamaged,
        monsterKilled,
        lvlFinish,
        sheepSpawn,
        sheepDeath,
        skillPrepare,
        skillUsed
    }

    public int fullnes;
    public int senity;
    public int stamina;

    public HealthBar fullnesBar;
    public HealthBar senityBar;
    public HealthBar staminaBar;

    public TextMesh fullnesText;
    public TextMesh senityText;
    public TextMesh staminaText;

    private GetItemIconAnim anim;
    private Buffs buffs;
    private DayTimeCounter day;
    private Hunger hunger;

    private GameObject orange;

    /// <summary>
    /// Parallel to modificatorsPlus and modificatorsMinus: the entry at each index is the stat
    /// named at the same index.
    /// </summary>
    public List<CollectableInfo.Name> names;
    public List<int> modificatorsPlus;
    public List<int> modificatorsMinus;

    public List<BuffEventMod> eventMods;

    public delegate void OnRoomChange();
    public OnRoomChange onRoomChange;

    /// <summary>
    /// A name that is not in names leaves k at 0, so the first entry's modifier changes. growing
    /// picks the gain list, and reverse subtracts mod, which undoes an earlier add.
    /// </summary>
    public void AddModyficator(CollectableInfo.Name name, int mod, bool growing, bool reverse)
    {
        int k = 0;
        for (int i = 0; i < names.Count; i++)
        {
            if (name == names[i])
            {
                k = i;
                break;
            }
        }
        List<int> list = (growing) ? modificatorsPlus : modificatorsMinus;
        list[k] += mod * (reverse ? -1 : 1);
    }

    private int GetModyficator(CollectableInfo.Name name, bool plus)
    {
        for (int i = 0; i < names.Count; i++)
        {
            if (names[i] == name)
            {
                // The stored value is doubled because Add halves afterwards, so a stored modifier
                // of 3 changes the stat by a net 3.
                return 2 * ((plus) ? modificatorsPlus[i] : modificatorsMinus[i]);
            }
        }
        return 0;
    }

    public void EventHandler(Event eve)
    {
        for (int i = 0; i < eventMods.Count; i++)
        {

            BuffEventMod buff = eventMods[i];
            if (buff.eve == eve)
            {
                // An entry applies when it has no buff condition, or when the player's having cond
                // matches doNotHasBuff; the value is doubled to offset the halving in Add.
                if (!buff.condEve || (!buff.doNotHasBuff && buffs.DoesItHasBuff(buff.cond)) || (buff.doNotHasBuff && !buffs.DoesItHasBuff(buff.cond)))
                {
                    Add(buff.stat, buff.value * 2);
                    // Range(0, 100) yields 0–99, so chanceOfEvoking is a percentage; a negative
                    // value swaps a positive sanity buff for a negative one, and zero or more does
                    // the opposite.
                    if (buff.evoker && UnityEngine.Random.Range(0, 100) < buff.chanceOfEvoking)
                    {
                        if (buff.value < 0)
                        {
                            orange.GetComponent<Buffs>().AddRandomSenityBuff(BuffPage.BuffType.negative);
                            orange.GetComponent<Buffs>().RemoveRandomSenityBuff(BuffPage.BuffType.possitive);
                        }
                        else
                        {
                            orange.GetComponent<Buffs>().AddRandomSenityBuff(BuffPage.BuffType.possitive);
                            orange.GetComponent<Buffs>().RemoveRandomSenityBuff(BuffPage.BuffType.negative);
                        }
                    }
                }
            }
        }

        switch (eve)
        {
            case Event.roomChange:

                buffs.UpBuffs();

                orange.GetComponent<MainGameLoop>().camera.GetComponent<AudioSourcer>().Play(24);
                orange.GetComponent<MainGameLoop>().tutorial.HandleEvent(Tutorial.EventName.RoomChange);
                // Sanity on a room change: fear of the dark gives -10, being neither sleepy nor
                // hungry gives +10, and sleepy adds another -10, so sleepy with fear gives -20,
                // which is -10 after halving.
                if (buffs.DoesItHasBuff(Buffs.Name.feerOfTheDark))
                {
                    Add(CollectableInfo.Name.senity, -10);
                }
                else if (!buffs.DoesItHasBuff(Buffs.Name.sleepy) && !buffs.DoesItHasBuff(Buffs.Name.hungry))
                {
                    Add(CollectableInfo.Name.senity, 10);
                }
                if (buffs.DoesItHasBuff(Buffs.Name.sleepy))
                {
                    Add(CollectableInfo.Name.senity, -10);
                }
                if (buffs.DoesItHasBuff(Buffs.Name.starving))
                {
                    GetComponent<Death>().DemagePlayer();
                }
                Add(CollectableInfo.Name.fullnes, -10);
                Add(CollectableInfo.Name.stamina, -10);
                // The day counter and subscribers run after all the stat changes above, so they
                // see the new values; with no subscriber the delegate is null and is skipped.
                day.UpdateDayTime();

                onRoomChange?.Invoke();
                break;
            case Event.sleep:
                buffs.DeBuff(Buffs.Name.sleepy);
                Add(CollectableInfo.Name.stamina, 100);
                Add(CollectableInfo.Name.fullnes, -30);
                GetComponent<Death>().Heal(5);
                break;
            case Event.eat:
                // With bulimia, eating raises sanity instead of fullness and does not clear
                // starving; the +20 hearth heals one point through Death.Heal(1).
                if (buffs.DoesItHasBuff(Buffs.Name.bulimia))
                {
                    Add(CollectableInfo.Name.senity, 30);
                }
                else
                {
                    buffs.DeBuff(Buffs.Name.starving);
                    Add(CollectableInfo.Name.fullnes, 100);
                }
                Add(CollectableInfo.Name.hearth, 20);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Needs strictly more than count; for hearth, count is divided by 10 against livePoints, so 20
    /// needs at least 3 live points, and unknown names return true.
    /// </summary>
    public bool DoesItHasThatMuchOf(CollectableInfo.Name name, int count)
    {
        switch (name)
        {
            case CollectableInfo.Name.fullnes:
                return (count < fullnes);
            case CollectableInfo.Name.stamina:
                return (count < stamina);
            case CollectableInfo.Name.senity:
                return (count < senity);
            case CollectableInfo.Name.hearth:
                return (count / 10f < GetComponent<Death>().livePoints);
            default:
                return true;
        }
    }

    public void Add(CollectableInfo.Name name, int count)
    {
        // The modifier is taken from the gain list for positive amounts and from the loss list for
        // zero or negative ones; one icon plays per full 10, so 25 shows 2.
        count += GetModyficator(name, count > 0);
        if (name != CollectableInfo.Name.hearth)
        {
            for (int i = 0; i < Mathf.Abs(count) / 10; i++)
            {
                anim.Play(name, (count > 0), gameObject);
            }
        }
        switch (name)
        {
            case CollectableInfo.Name.fullnes:
                if (count < 0)
                {
                    if (buffs.DoesItHasBuff(Buffs.Name.hungry))
                    {
                        orange.GetComponent<PlayerSkills>().FullfillCondition(SkillBookPage.GainCondition.fullnessLose);
                    }
                    // Each stomachStrengh level cuts a loss by 2, and a high enough level can turn
                    // a small loss into a gain.
                    count += orange.GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.stomachStrengh) * 2;
                }
                else
                {
                    if (buffs.DoesItHasBuff(Buffs.Name.sad))
                    {
                        // The penalties stack only in order: depressed counts only when sad is
                        // present, and insane only when depressed is present, for at most -15.
                        if (buffs.DoesItHasBuff(Buffs.Name.depressed))
                        {
                            if (buffs.DoesItHasBuff(Buffs.Name.insain))
                            {
                                count -= 5;
                            }
                            count -= 5;
                        }
                        count -= 5;
                    }
                }
                // Integer division rounds toward zero: fullness 60 with Add(fullnes, -30) and no
                // modifiers gives -15, so it becomes 45 and the hungry buff is added.
                count /= 2;
                fullnes += count;
                if (fullnes > 100)
                {
                    fullnes = 100;
                }
                else if (fullnes < 0)
                {
                    fullnes = 0;
                }

                // Hungry is added at 50 or below and removed above 70; between those values the
                // current state is kept, so the buff does not flicker.
                if (fullnes <= 50)
                {
                    buffs.AddBuff(Buffs.Name.hungry);
                }
                else if (fullnes > 70)
                {
                    buffs.DeBuff(Buffs.Name.hungry);
                }
                if (fullnes <= 20)
                {
                    buffs.AddBuff(Buffs.Name.starving);
                }
                else if (fullnes > 30)
                {
                    buffs.DeBuff(Buffs.Name.starving);
                }
                fullnesBar.UpIt(fullnes);
                fullnesText.text = "" + fullnes;
                break;
            case CollectableInfo.Name.stamina:
                // Unlike fullness, the sad penalties come before the sign check here, so they also
                // make stamina losses larger.
                if (buffs.DoesItHasBuff(Buffs.Name.sad))
                {
                    if (buffs.DoesItHasBuff(Buffs.Name.depressed))
                    {
                        if (buffs.DoesItHasBuff(Buffs.Name.insain))
                        {
                            count -= 5;
                        }
                        count -= 5;
                    }
                    count -= 5;
                }
                if (count < 0)
                {
                    if (buffs.DoesItHasBuff(Buffs.Name.sleepy))
                    {
                        orange.GetComponent<PlayerSkills>().FullfillCondition(SkillBookPage.GainCondition.staminaLose);
                    }
                    count += orange.GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.bodyStrengh) * 2;
                }
                count /= 2;
                stamina += count;
                if (stamina > 100)
                {
                    stamina = 100;
                }
                else if (stamina < 0)
                {
                    stamina = 0;
                }
                if (stamina <= 30)
                {
                    buffs.AddBuff(Buffs.Name.sleepy);
                }
                else if (stamina > 50)
                {
                    buffs.DeBuff(Buffs.Name.sleepy);
                }
                staminaBar.UpIt(stamina);
                staminaText.text = "" + stamina;
                break;
            case CollectableInfo.Name.senity:
                if (count < 0)
                {
                    if (buffs.DoesItHasBuff(Buffs.Name.sad))
                    {
                        orange.GetComponent<PlayerSkills>().FullfillCondition(SkillBookPage.GainCondition.senityLose);
                    }
                    count += orange.GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.mindStrengh) * 2;
                }
                count /= 2;
                senity += count;
                // The buff thresholds are tested before clamping, which gives the same result
                // because out-of-range values fall on the same side of every threshold.
                if (senity < 70)
                {
                    buffs.AddBuff(Buffs.Name.sad);
                    if (senity < 40)
                    {
                        buffs.AddBuff(Buffs.Name.depressed);
                        if (senity < 10)
                        {
                            buffs.AddBuff(Buffs.Name.insain);
                        }
                        else if (senity > 20)
                        {
                            buffs.DeBuff(Buffs.Name.insain);
                        }
                    }
                    else if (senity > 50)
                    {
                        buffs.DeBuff(Buffs.Name.depressed);
                    }
                }
                else if (senity > 80)
                {
                    buffs.DeBuff(Buffs.Name.sad);
                }
                // These repeat the removals outside the nested branches, so depressed and insane
                // are also cleared when sanity jumps straight above 80.
                if (senity > 50)
                    buffs.DeBuff(Buffs.Name.depressed);
                if (senity > 20)
                    buffs.DeBuff(Buffs.Name.insain);
                if (senity > 100)
                {
                    senity = 100;
                }
                else if (senity < 0)
                {
                    senity = 0;
                }
                senityBar.UpIt(senity);
                senityText.text = "" + senity;
                break;
            case CollectableInfo.Name.hearth:
                count /= 2;
                // After halving, any result from -9 to 9 becomes -10 with a 49% chance, since only
                // 51–99 pass, so a small heal can turn into one hit of damage.
                if (count > -10 && count < 10 && UnityEngine.Random.Range(0, 100) > 50) count = -10;
                print("Health " + count);
                if (count < 0)
                {
                    // Rounds the hit count up: -15 gives 1.5, so the loop runs at 0 and 1 and
                    // deals two hits, while a heal of 15 truncates to Heal(1).
                    for (int i = 0; i < -count / 10f; i++)
                    {
                        GetComponent<Death>().DemagePlayer();
                    }
                }
                else
                {
                    GetComponent<Death>().Heal((int)(count / 10f));
                }
                break;
            case CollectableInfo.Name.food:
                count /= 2;
                orange.GetComponent<CollectableInfo>().Add(CollectableInfo.Name.food, count);
                break;
            default:
                break;
        }
    }

    // Use this for initialization
    void Start()
    {
        orange = GameObject.Find("orange");
        buffs = orange.GetComponent<Buffs>();
        anim = orange.GetComponent<GetItemIconAnim>();
        day = orange.GetComponent<DayTimeCounter>();
        hunger = orange.GetComponent<Hunger>();
        // Pushes the starting values from the inspector to the bars and labels, since nothing else
        // updates them until Add first runs.
        staminaBar.UpIt(stamina);
        fullnesBar.UpIt(fullnes);
        senityBar.UpIt(senity);
        staminaText.text = "" + stamina;
        fullnesText.text = "" + fullnes;
        senityText.text = "" + senity;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
