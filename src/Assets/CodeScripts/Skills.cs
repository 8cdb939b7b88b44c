/*
 * Tracks a monster's queue of pending skills and two index-matched lists of learned skill names
 * and levels. On Start it takes skills from the front of the queue, once per point of the Bestiary
 * count for this object's tag plus Senity's dangerBuff. After that, each Evolve call adds one
 * pending evolution. On each Update frame where an evolution is pending and the player is within 8
 * units, one queued skill is granted, the music clip changes and the glitch effect on child 1
 * fires. GiveNewSkill is the only place that consumes the queue.
 */
using System.Collections.Generic;
using UnityEngine;

public class Skills : MonoBehaviour {

    public enum SkillName
    {
        charge, throwUp, explode, eatSheeps, farmerCompanion, bulletSpeed, shootingSpeed, shootingRange, sheepThrow,
        sheepShield, unfirenldy
    }
    private enum State
    {
        normal, readyToEvolve
    }
    private GameObject orange;
    public List<SkillName> skillsLearnedNames = new List<SkillName>();
    public List< int> skillsLearnedLevel;
    public List<SkillName> skillsAvaiable = new List<SkillName>();
    /// <summary>
    /// Number of evolutions still owed; each qualifying Update frame uses one.
    /// </summary>
    private int evolvesCounter;

    private State state;
    private GameObject player;
    // Use this for initialization
    void Start () {
        player = GameObject.Find("player");
        orange = GameObject.Find("orange");
        // The loop bound is re-evaluated on every pass, and the Count check stops it from reading
        // an empty queue when the bound is larger than the queue.
        for (int i = 0; i < orange.GetComponent<Bestiary>().GetSkillsLeranedOfName(this.tag) + orange.GetComponent<Senity>().dangerBuff; i++)
        {
            if (skillsAvaiable.Count > 0)
            {
                GiveNewSkill();
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
        // The distance test means evolutions wait until the player comes within 8 units.
        if (state == State.readyToEvolve && Vector2.Distance(transform.position, player.transform.position) < 8)
        {
            if (skillsAvaiable.Count > 0)
            {
                GiveNewSkill();
            }
            // The music and glitch effect still run when the queue is empty, so an evolution with
            // nothing left to learn is still visible.
            orange.GetComponent<Music>().ChangeClip(Random.Range(2, 4), false);
            transform.GetChild(1).GetComponent<ObjectGlitch>().enabled = true;
            transform.GetChild(1).GetComponent<ObjectGlitch>().Activate();

            // Prefix decrement: two Evolve calls set the counter to 2, so two in-range frames
            // apply two evolutions before the state returns to normal.
            if(--evolvesCounter == 0)
            {
                state = State.normal;
            }
        }
	}
    public void Evolve()
    {
        state = State.readyToEvolve;
        evolvesCounter++;
    }
    /// <summary>
    /// Precondition: skillsAvaiable must not be empty, because index 0 is read without a check;
    /// both callers test Count first.
    /// </summary>
    public void GiveNewSkill()
    {
        // An unfirenldy entry flags the Monster as dangerous and is then still recorded like any
        // other skill.
        if(skillsAvaiable[0] == SkillName.unfirenldy)
        {
            GetComponent<Monster>().dangerous = true;
        }
        if(DoesItHaveSkill(skillsAvaiable[0]))
        {
            LevelUpSkillOfName(skillsAvaiable[0]);
        }
        else
        {
            skillsLearnedNames.Add(skillsAvaiable[0]);
            // Names and levels stay index-matched because this is the only place that appends to
            // either list.
            skillsLearnedLevel.Add(1);
        }
        skillsAvaiable.RemoveAt(0);
    }
    private void LevelUpSkillOfName(SkillName name)
    {
        // GiveNewSkill never adds a name twice, so in practice only one index matches.
        for(int i = 0; i < skillsLearnedNames.Count; i ++)
        {
            if(skillsLearnedNames[i] == name)
            {
                skillsLearnedLevel[i] ++;
            }
        }
    }
    public bool DoesItHaveSkill(SkillName skill)
    {
        for (int i = 0; i < skillsLearnedNames.Count; i++)
        {
            if (skillsLearnedNames[i] == skill)
            {
                return true;
            }
        }
        return false;
    }
    public int GetLevelOfSkill(SkillName skill)
    {
        for (int i = 0; i < skillsLearnedNames.Count; i++)
        {
            if (skillsLearnedNames[i] == skill)
            {
                return skillsLearnedLevel[i];
            }
        }
        // Unlearned skills report level 0.
        return 0;
    }
}
