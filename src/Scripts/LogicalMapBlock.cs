/*
 * At Start, registers each block with the LogicalMap on the object named orange and takes the next
 * sequential index from its counter.
 */
using UnityEngine;
using System.Collections.Generic;

public class LogicalMapBlock : MonoBehaviour {
    LogicalMap map;

    public int index;
    public MainGameLoop.GenType type;
    public List<LogicalMapBlock> neighbours = new List<LogicalMapBlock>();

    // Use this for initialization
    void Start () {
        map = GameObject.Find("orange").GetComponent<LogicalMap>();
        map.logicalBlocks.Add(this);
        index = map.currentIndex++;
    }
}
