/*
 * Keeps instantiated copies of the NPC prefabs, made in Start, and hands out a random one whose
 * lvlsOfAppearing x..y range includes the dungeon's current level.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCsHolder : MonoBehaviour {
    public List<NPC> NPCs;
    DungeonGen dung;
    public NPC GetRandomNPC() {
        NPC npc;
        do {
            npc = NPCs[Random.Range(0, NPCs.Count)];
        } while (npc.lvlsOfAppearing.x > dung.currnetLvl || npc.lvlsOfAppearing.y < dung.currnetLvl) ;
        print(npc.gameObject.name);
        return npc;
    }
    void CopyNPCs() {
        List<NPC> copy = new List<NPC>();
        foreach (NPC pref in NPCs) {
            copy.Add(Instantiate(pref, transform.position, Quaternion.identity));
        }
        NPCs = copy;
    }

    void Start() {
        CopyNPCs();
        dung = GameObject.Find("orange").GetComponent<MainGameLoop>().dungeonGen;
    }
}
