/*
 * Keeps an abstract graph of map regions as LogicalMapBlock components on the "Logical Map"
 * object. It holds a home block and tracks the current and previous region by index. Start builds
 * home with three linked neighbours and turns the inspector lists into per-type NeighbourInfo
 * tables. NewBlock uses those tables to pick the type of a newly added neighbour at random.
 */
using UnityEngine;
using System.Collections.Generic;

public class LogicalMap : MonoBehaviour {
    /// <summary>
    /// Holds the possible neighbour types for one region type, with their chances at the same
    /// positions, compared against a roll from 0 to 99.
    /// </summary>
    public struct NeighbourInfo
    {
        public MainGameLoop.GenType type;
        public List<MainGameLoop.GenType> neighbours;
        public List<float> chances;
    }
    public List<LogicalMapBlock> logicalBlocks;
    public int currentIndex;
    GameObject LogicalMapHolder;
    public int current;
    public int last;
    public LogicalMapBlock home;
    public List<MainGameLoop.GenType> types;
    public List<MainGameLoop.GenType>  neighbours;
    public List<float>  chances;
    public List<NeighbourInfo> neighboursInfo = new List<NeighbourInfo>();
    /// <summary>
    /// Like GetCurrentLogical and GetLastLogical, this is a linear search by index. An unknown
    /// index falls back to the first block, so the list must not be empty.
    /// </summary>
    public LogicalMapBlock GetLogicalBlockOfIndex(int index)
    {
        for (int i = 0; i < logicalBlocks.Count; i++)
        {
            if (logicalBlocks[i].index == index)
            {
                return logicalBlocks[i];
            }
        }
        return logicalBlocks[0];

    }
    public LogicalMapBlock GetCurrentLogical()
    {
        for (int i = 0; i < logicalBlocks.Count; i++)
        {
            if (logicalBlocks[i].index == current)
            {
                return logicalBlocks[i];
            }
        }
        return logicalBlocks[0];
    }
    public LogicalMapBlock GetLastLogical()
    {
        for (int i = 0; i < logicalBlocks.Count; i++)
        {
            if (logicalBlocks[i].index == last)
            {
                return logicalBlocks[i];
            }
        }
        return logicalBlocks[0];
    }
    /// <summary>
    /// The previous index is kept in last so GetLastLogical can return to it, and the parameterless
    /// overload moves to home.
    /// </summary>
    public void ChangCurrentTo(LogicalMapBlock biom)
    {
        last = current;
        current = biom.index;
    }
    public void ChangCurrentTo()
    {
        last = current;
        current = home.index;
    }
    public void NewBlock(LogicalMapBlock block)
    {
        NeighbourInfo info = GetNeighbourInfo(block.type);

            float c = 0; 

            // The loop runs once, with i = 1. The new block is appended and then read back at
            // index 1, which is the new block only when block had exactly one neighbour before.
            for (int i = 1; i < 2; i++)
            {
                LogicalMapBlock g = LogicalMapHolder.AddComponent<LogicalMapBlock>();
                block.neighbours.Add(g);
                block.neighbours[i].neighbours.Add(block);
                // This is the integer overload, so r is a whole number from 0 to 99.
                float r = Random.Range(0, 100);

                for (int j = 0; j < info.neighbours.Count; j++)
                {
                    c = 0;
                    // c is the running total of chances up to j, and the first type whose total
                    // exceeds r wins. With chances 30 and 70, r = 45 fails at 30 and passes at
                    // 100, picking the second type. If the totals never exceed r, the type is left
                    // unchanged.
                    for (int k = 0; k < j+1; k++)
                    {
                        c += info.chances[k];
                    }
                    MonoBehaviour.print("current - " + c + " rand - " + r);
                    if (r < c)
                    {
                        
                        block.neighbours[i].type = info.neighbours[j];

                        break;
                    }
                }
            }
        
    }
    public NeighbourInfo GetNeighbourInfo(MainGameLoop.GenType type)
    {
        for (int i = 0; i < neighboursInfo.Count; i++)
        {
            if (neighboursInfo[i].type == type)
            {
                return neighboursInfo[i];

            }
        }
        // Unknown types fall back to the first entry.
        return neighboursInfo[0];
    }
    void Start () {
        LogicalMapHolder = GameObject.Find("Logical Map");

        home = LogicalMapHolder.AddComponent<LogicalMapBlock>();
        home.type = MainGameLoop.GenType.blank;
        home.neighbours.Add(LogicalMapHolder.AddComponent<LogicalMapBlock>());
        home.neighbours.Add(LogicalMapHolder.AddComponent<LogicalMapBlock>());
        home.neighbours.Add(LogicalMapHolder.AddComponent<LogicalMapBlock>());
        home.neighbours[0].type = MainGameLoop.GenType.myFarm;
        home.neighbours[1].type = MainGameLoop.GenType.farm;
        home.neighbours[2].type = MainGameLoop.GenType.forest;
        for(int i = 0; i < 3; i++)
        {
            home.neighbours[i].neighbours.Add(home);
        }
        int j = 0;

        for (int i = 0; i < types.Count; i++)
        {
            NeighbourInfo info;
            info = new NeighbourInfo();
            info.type = types[i];
            info.neighbours = new List<MainGameLoop.GenType>();
            info.chances = new List<float>();
            // The flat neighbours list holds each type's entries in the order of types, each run
            // ended by an alpha marker, with chances at matching positions. For types farm and
            // forest with neighbours forest, farm, alpha, farm, alpha, farm gets two entries and
            // forest gets one.
            for (int k = j; neighbours[k] != MainGameLoop.GenType.alpha; k++)
            {
                info.neighbours.Add(neighbours[k]);
                info.chances.Add(chances[k]);
                j++;
            }
            // This skips the alpha marker so j points at the next type's first entry.
            j++;
            neighboursInfo.Add(info);
        }
        current = 0;
        last = 0;
    }
    void Update () {
	
	}
}
