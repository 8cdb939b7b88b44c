/*
 * Holds inspector-set data fields on a Unity component; nothing in this class reads or changes
 * them.
 */
using UnityEngine;

public class BuffEventMod : MonoBehaviour {
    public PlayerNeeds.Event eve;
    public CollectableInfo.Name stat;
    public bool condEve;
    public bool doNotHasBuff;
    public Buffs.Name cond;
    public int value;
    public bool evoker;
    public int chanceOfEvoking;
    
}
