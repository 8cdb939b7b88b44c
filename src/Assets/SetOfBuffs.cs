/*
 * Gives the player one randomly chosen buff from a configured list and makes it permanent. On
 * Start this happens only if addOnStart is set and the "gold" preference equals 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetOfBuffs : MonoBehaviour
{
    public List<Buffs.Name> buffs;
    public bool addOnStart = false;
	// Use this for initialization
	void Start ()
    {
        if (addOnStart&&PlayerPrefs.GetInt("gold")==1)
        {
            AddRandomBuff();
        }
	}

    public BuffPage AddRandomBuff()
    {
        // The integer Random.Range excludes its upper bound, so the index always lies within the
        // list. The list must not be empty.
        int index = Random.Range(0, buffs.Count);
        Buffs bufs = GameObject.Find("orange").GetComponent<Buffs>();
        bufs.AddBuff(buffs[index]);
        BuffPage page = bufs.GetBuffPage(buffs[index]);
        page.roomNumTillDisCur = 0;
        page.state = BuffPage.BuffState.permanent;
        return page;
    }
}
