/*
 * Keeps a sanity value and reports it as a percentage for display. It also reacts to game events,
 * and fills the SpecialItems component from parallel lists that are filtered by generation type.
 * SetSpecial clears SpecialItems first and then appends every matching entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class Senity : MonoBehaviour
{
    public float glitchPower;
    public float senity;
    public int dangerBuff;
    public HealthBar senityBar;
    public List<GameObject> items;
    public List<float> chances;
    public List<int> maxStuck;
    public List<int> senityGate;
    public List<MainGameLoop.GenType> types;
    Buffs buffs;

    public enum Event
    {
        roomChange, sleep
    }

    public void SenityChange(Event eve)
    {
        // Only roomChange has an effect, and only when the fear-of-the-dark buff is present. A
        // sleep event changes nothing.
        switch (eve) {
            case Event.roomChange:
                if (GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.feerOfTheDark))
                {
                  Add(-10);
                }
                break;
                
        }
    }

    public void SetSpecial(MainGameLoop.GenType type)
    {
        GetComponent<SpecialItems>().ClearIt();
        // The items, chances and maxStuck lists are read at the same index as types, so each must
        // be at least as long as types. An entry whose type is empty is added for every generation
        // type.
        for (int i = 0; i < types.Count; i++)
        {
            if (types[i] == MainGameLoop.GenType.empty ||types[i] == type)
            {
                GetComponent<SpecialItems>().items.Add(items[i]);
                GetComponent<SpecialItems>().chances.Add(chances[i]);
                GetComponent<SpecialItems>().maxStuck.Add(maxStuck[i]);
            }
        }
    }

    public float GetPercent()
    {
        // The scale treats 120 as full, and the result is not clamped. A sanity of 60 gives 50,
        // and 150 gives 125.
        return senity *100/ 120;
    }
    public void Add(float value)
    {
       

    }

    // Use this for initialization
    void Start()
    {
        buffs = GetComponent<Buffs>();
    }
}
