/*
 * Holds the level's grid of Block cells, spaced 2 units apart from (-15.5,9.5), with x growing
 * rightward and rows stepping down. ResetMap replaces the grid and mapSize together, and the
 * random pickers draw from mapSize, so they follow the latest reset.
 */
using UnityEngine;

public class MapHolder : MonoBehaviour
{
    public Vector2 mapSize;

    public Block[,] blocks;
    public Block[,] blocksSecond;
    [System.Serializable]
    public struct Block
    {
        public int x;
        public int y;
        public Vector2 position;
        public BlockType type;
        public MainGameLoop.GenType genType;
        public GameObject body;
        public GameObject ground;
    }
    public enum BlockType
    {
        free,
        wall,
        box,
        playerSpawn,
        farm,
        forest
    }
    /// <summary>
    /// The position a block at index mapSize would have, with y negated: for (3,2), (-9.5,-5.5),
    /// one step past the last column and row; roomPose is not added.
    /// </summary>
    public Vector2 GetMapSize()
    {
        return new Vector2(-15.5f + (mapSize.x * 2), -9.5f + (mapSize.y * 2));
    }
    public Block GetBlockOfIndex(int x, int y)
    {
        return blocks[x, y];
    }
    // Start is called before the first frame update
    void Start()
    {
        blocks = new Block[(int)mapSize.x, (int)mapSize.y];
        for (int i = 0; i < mapSize.x; i++)
        {
            for (int j = 0; j < mapSize.y; j++)
            {
                blocks[i, j].x = i;
                blocks[i, j].y = j;
                blocks[i, j].position = new Vector2(-15.5f + (i * 2), 9.5f - (j * 2));
            }
        }
    }

    /// <summary>
    /// Marks blocks free but keeps their body and ground objects.
    /// </summary>
    public void ClearMapData()
    {
        for (int i = 0; i < mapSize.x; i++)
        {
            for (int j = 0; j < mapSize.y; j++)
            {
                blocks[i, j].type = BlockType.free;
            }
        }
    }
    public Vector2 roomPose;
    public void ResetMap(Vector2 downLeftCorner, Vector2 upRightCorner)
    {
        roomPose = downLeftCorner;
        mapSize = upRightCorner;
        // Old blocks' objects are left untouched when the array is replaced.
        Block[,] newBlocs = new Block[(int)mapSize.x, (int)mapSize.y];
        for (int i = 0; i < mapSize.x; i++)
        {
            for (int j = 0; j < mapSize.y; j++)
            {
                newBlocs[i, j].x = i;
                newBlocs[i, j].y = j;
                newBlocs[i, j].position = new Vector2(-15.5f + (i * 2), 9.5f - (j * 2)) + roomPose;
                newBlocs[i, j].type = BlockType.free;
            }
        }
        blocks = newBlocs;
    }

    public Block GetRandomBlockThatIsNotBox()
    {
        // The float draw is truncated to an index, so index 0 on either axis is never picked.
        return blocks[(int)Random.Range(1, mapSize.x), (int)Random.Range(1, mapSize.y)];
    }
    //x и y уже попадают в индексы существующих блоков по этому +-1
    public Block GetRandomBlockWithReserve(int indexes)
    {
        return blocks[(int)Random.Range(1 + indexes, mapSize.x - indexes), (int)Random.Range(1 + indexes, mapSize.y - indexes)];
    }
    /// <summary>
    /// Scans row by row for the first block within 1.3 units, else returns blocks[0,0]; a point 1
    /// unit from two neighbours gets the one earlier in the scan. Exceptions from a lookup are
    /// ignored.
    /// </summary>
    public Block GetBlockNearPosition(Vector2 pose)
    {
        for (int i = 0; i < mapSize.y; i++)
        {
            for (int j = 0; j < mapSize.x; j++)
            {
                try
                {
                    if (Vector2.Distance(pose, blocks[j, i].position) < 1.3f)
                        return blocks[j, i];
                }
                catch { }
            }
        }
        return blocks[0, 0];
    }
    // Update is called once per frame
    void Update()
    {

    }
}
