/*
 * Holds one buff's data and its lifetime in rooms for the Buffs component two levels up. Activate
 * resets the room countdown. UpIt counts it down and then removes the buff or makes it permanent.
 * Evoke adds a random linked positive or negative buff, records this buff as its inducer and
 * triggers three tutorial events. GiveMePreperedEvent builds a description event from des plus
 * generated lines about state, type, inducer, protections and induced buffs.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffPage : MonoBehaviour {
    public enum BuffState { notYetPermanent, notPermanent, permanent};
    public enum BuffType { neutral, possitive, negative };
    public bool curse;
    public Buffs.Name name;
    public string nameS;
    public Sprite sprite, spriteLight;
    public List<Buffs.Name> evokesPossitive, evokesNegative, blocks;
    public List<CollectableInfo.Name> modsNames;
    public List<int> modificators;
    public List<bool> modUpOrDown;
    public BuffState state;
    public BuffType type;
    public List<string> des;
    SingelEvent eve;
    public int roomNumTillDis, roomNumTillDisCur;
    Buffs buffs;
    public SkillsBox.Condition condOfDis;
    string evokesS, blocksS;
    public string inducer;
    public List<BuffEventMod> eventMods;

    void Start() {
        if (inducer == string.Empty) {
            inducer = "Nothing";
        }
        evokesS = string.Empty;
        blocksS = string.Empty;
        // The Buffs lookup goes through transform.parent.parent, so the page must sit two levels
        // below the object that holds Buffs.
        buffs = transform.parent.parent.GetComponent<Buffs>();
        eventMods = new List<BuffEventMod>();
        for(int i =0; i < transform.childCount; i++)
            eventMods.Add(transform.GetChild(i).GetComponent<BuffEventMod>());
    }
    public void Activate() {
        roomNumTillDisCur = roomNumTillDis;
    }
    public void Evoke(BuffType type) {
        bool addedBuff = false;
        // This initial value matters only if neither branch runs, and then addedBuff stays false,
        // so it is never used.
        Buffs.Name buffName = Buffs.Name.foodLess; ;
        if (type == BuffType.possitive && evokesPossitive.Count > 0) {
            buffName = evokesPossitive[Random.Range(0, evokesPossitive.Count)];
            // The page's type is set even when AddBuff returns false, so a buff that is already
            // present can be re-marked.
            addedBuff = buffs.AddBuff(buffName);
            buffs.GetBuffPage(buffName).type = BuffType.possitive;
        }
        else if (type == BuffType.negative && evokesNegative.Count > 0) {
            buffName = evokesNegative[Random.Range(0, evokesNegative.Count)];
            addedBuff = buffs.AddBuff(buffName);
            buffs.GetBuffPage(buffName).type = BuffType.negative;
        }
        if (addedBuff) {
            buffs.GetBuffPage(buffName).inducer = nameS;
            buffs.GetComponent<MainGameLoop>().tutorial.InitTut(Tutorial.EventName.onSpecialBuff);
            buffs.GetComponent<MainGameLoop>().tutorial.InitTut(Tutorial.EventName.onSpecialBuff2);
            buffs.GetComponent<MainGameLoop>().tutorial.InitTut(Tutorial.EventName.onSpecialBuff3);
        }
    }
    public void UpIt() {
        if (state == BuffState.permanent) {
            return;
        }
        switch (condOfDis) {
            case SkillsBox.Condition.numberOfRooms:
                // Example: with roomNumTillDis 3, the counter reaches 0 on the third UpIt after
                // Activate. A notPermanent buff is then removed, and a notYetPermanent one becomes
                // permanent, after which later calls return early.
                roomNumTillDisCur--;
                if (roomNumTillDisCur <= 0) {
                    if (state == BuffState.notPermanent) {
                        buffs.DeBuff(name);
                    }
                    else {
                        state = BuffState.permanent;
                    }
                }    
                break;
        }
    }
    public SingelEvent GiveMePreperedEvent() {
        print("I AM PREPERING IT!");
        List<string> desText = new List<string>();
        for (int i = 0; i < des.Count; i++)
            desText.Add(des[i]);
        eve = new SingelEvent(desText);
        bool first = true;
        // blocksS and evokesS are cached after the first build and cleared only in Start. An empty
        // list leaves just ".", which suppresses that line below.
        if (blocksS == string.Empty) {
            foreach (Buffs.Name bufN in blocks) {
                blocksS += (first ? string.Empty : ", ") + buffs.GetBuffPage(bufN).nameS;
                first = false;
            }
            blocksS += ".";
        }
        first = true;
        if (evokesS == string.Empty) {
            foreach (Buffs.Name bufN in evokesPossitive) {
                evokesS += (first ? string.Empty : ", ") + buffs.GetBuffPage(bufN).nameS;
                first = false;
            }
            foreach (Buffs.Name bufN in evokesNegative) {
                evokesS += (first ? string.Empty : ", ") + buffs.GetBuffPage(bufN).nameS;
                first = false;
            }
            evokesS += ".";
        }
        if (blocksS != ".") {
            eve.text.Add("Protects form: " + blocksS);
        }
        
        if (evokesS != ".") {
            eve.text.Add("Can induce: " + evokesS);
        }
        // The insertions at index 0 run in reverse, so the event reads: room status, polarity if
        // any, inducer, des, protections, then induced buffs.
        eve.text.Insert(0, "Induced by: " + inducer+".");
        if (type == BuffType.possitive) {
            eve.text.Insert(0, "This buff is possitive.");
        }
        else if (type == BuffType.negative)
            eve.text.Insert(0, "This buff is negative.");
        
        switch (condOfDis) {
            case SkillsBox.Condition.numberOfRooms:
                // A current count of 0 reads as permanent whatever the state; otherwise the
                // wording depends on whether the buff will be cured or will become permanent.
                eve.text.Insert(0, (roomNumTillDisCur == 0 ? "This buff is permanent." : (state == BuffState.notPermanent ? "Rooms till cure - " : "Rooms till it becomes permanent - ") + roomNumTillDisCur + "."));
                break;
        }
        return eve;
    }
}
