/*
 * Chooses an NPC and one of its possible lines, sets this object's animator controller, and hands
 * the line to the SingleEventConverter here; Start picks the NPC from NPCs Holder.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCActivator : MonoBehaviour {
    public NPC nothingToDoNpc;
    public bool notRandomNPC;
    public int npcIndex;
    NPC chosenNPC;

    public void ActivateNPC() {
        ActivateNPC(chosenNPC);
    }
    void ActivateNPC(NPC npc) {
        PrepareNPC(npc);
        // Uses chosenNPC rather than npc because PrepareNPC may have switched to the fallback NPC.
        GetComponent<SingleEventConverter>().ActivateLine(chosenNPC.choosenLine);
    }
    public void PrepareNPC(NPC npc) {
        chosenNPC = npc;
        if (npc.anim) {
            GetComponent<Animator>().enabled = true;
            GetComponent<Animator>().runtimeAnimatorController = npc.anim;
        }
        List<Line> possibleLines = GetComponent<SingleEventConverter>().CreateListOfPossibleLines(npc.gameObject);
        // The fallback NPC needs at least one possible line, or this recursion never ends.
        if (possibleLines.Count == 0) {
            chosenNPC = nothingToDoNpc;
            PrepareNPC(chosenNPC);
            return;
        }
        // A stored line is reused only when keepChoosenLine is set and a line is already stored.
        if (!npc.keepChoosenLine || !npc.choosenLine) {
            npc.choosenLine = possibleLines[Random.Range(0, possibleLines.Count)];
        }
    }
    public void PrepareNPC() {
        PrepareNPC(nothingToDoNpc);
    }
	void Start () {
        NPCsHolder NPCsHold = GameObject.Find("NPCs Holder").GetComponent<NPCsHolder>();
        if (!notRandomNPC)
            PrepareNPC(NPCsHold.GetRandomNPC());
        else
            PrepareNPC(NPCsHold.NPCs[npcIndex]);
	}
}
