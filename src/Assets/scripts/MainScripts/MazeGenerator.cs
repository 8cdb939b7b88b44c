/*
 * Builds random L-shaped walls on the MapHolder grid found three parents up. Generate clears the
 * map and, for each wall, picks two interior blocks and a corner block. WallInstantiation walks
 * each straight leg, marks blocks as wall in both MapHolder and the ground Square, and
 * instantiates a wall prefab there. A block gets a wall only if it and both blocks beside the leg
 * are free, so walls never run side by side. ConectFances rescans walls and swaps bodies for
 * junction prefabs matching their wall neighbours.
 */
using UnityEngine;

public class MazeGenerator : MonoBehaviour
{
    public int wallNumber;
    public GameObject wallPref;
    public GameObject wallPrefHalf;
    public GameObject wallPrefUp, wallPrefDown;
    public GameObject wallPrefVertical;
        public GameObject wallPrefVerticalHalf;
    MapHolder map;
    // Start is called before the first frame update
    void Start()
    {
        // Expects both MapHolder and MainGameLoop on the great-grandparent, so the hierarchy depth
        // must not change; registering here lets the game loop reach this generator.
        map = transform.parent.parent.parent.GetComponent<MapHolder>();
        transform.parent.parent.parent.GetComponent<MainGameLoop>().mazeGens.Add(gameObject);
    }
    GameObject CreateIt(GameObject pref, Vector2 pose, float rot)
    {
        return Instantiate(pref, pose, Quaternion.Euler(0, rot, 0));
    }
    public void Generate(int num)
    {
        map.ClearMapData();
        // Counts down from num, so num walls are attempted; zero or a negative num leaves the
        // cleared map without walls.
        for (int i = num; 0 < i; i--)
        {
            MakeRandomWall();
        }
    }
    void MakeRandomWall()
    {
        MapHolder.Block first = GetRandomBlockThatIsNotBox();
        MapHolder.Block second = GetRandomBlockThatIsNotBox();
        // Even odds between the two possible corners.
        MakeWall(first, second, Random.Range(0, 2) < 1);
    }
    MapHolder.Block GetRandomBlockThatIsNotBox()
    {
        bool QorW = Random.Range(-1f, 1f) < 0;
        // Both indices start at 1 and are capped near mapSize-1 before truncating to int, keeping
        // picks away from the grid border.
        return map.blocks[(int)Random.Range(1, map.mapSize.x - 1), (int)Random.Range(1, map.mapSize.y - 1)];
    }
    /// <summary>
    /// The corner shares one coordinate with each endpoint. For block1 (2,3), block2 (5,7) and
    /// verticalFirst, middle is (2,7): the first leg runs along y from (2,3) to (2,7), and the
    /// second along x from (2,7) to (5,7).
    /// </summary>
    void MakeWall(MapHolder.Block block1, MapHolder.Block block2, bool verticalFirst)
    {
        MapHolder.Block middle;
        if (verticalFirst)
            middle = map.blocks[block1.x, block2.y];
        else
            middle = map.blocks[block2.x, block1.y];
        MakeWallHalf(block1, middle);
        MakeWallHalf(middle, block2);
    }
    void MakeWallHalf(MapHolder.Block block1, MapHolder.Block block2)
    {
        // Orders the endpoints so WallInstantiation steps forward from the smaller coordinate;
        // equal x means the leg runs along y, and identical blocks give a one-block leg.
        if (block1.x == block2.x)
        {
            if (block1.y < block2.y)
                WallInstantiation(block1, block2, 0, 1);
            else
                WallInstantiation(block2, block1, 0, 1);
        }
        else
        if (block1.x < block2.x)
            WallInstantiation(block1, block2, 1, 0);
        else
            WallInstantiation(block2, block1, 1, 0);
    }
    /// <summary>
    /// Walks from block1 one step at a time by (xStep, yStep) until next reaches block2's position;
    /// index counts the steps taken.
    /// </summary>
    void WallInstantiation(MapHolder.Block block1, MapHolder.Block block2, int xStep, int yStep)
    {
        MapHolder.Block next = block1;
        MapHolder.Block past = next;
        int index = 0;
        do
        {
            past = next;
            // Any out-of-range index, from the step itself or from a side check at the grid edge,
            // ends the leg instead of throwing.
            try
            {
                next = map.blocks[block1.x + xStep * index, block1.y + yStep * index];
                // The side check swaps the steps: for a leg along x it tests the blocks at y+1 and
                // y-1, and for a leg along y the blocks at x+1 and x-1.
                if (next.type == MapHolder.BlockType.free && map.blocks[next.x + yStep, next.y + xStep].type == MapHolder.BlockType.free && map.blocks[next.x - yStep, next.y - xStep].type == MapHolder.BlockType.free)
                {
                    GameObject wall;
                    if (yStep > 0) wall = CreateIt(wallPrefVertical, next.position, 0);
                    else wall = CreateIt(wallPref, next.position, 0);
                    if (!wall) break;
                    // Turns the wall 0 or 180 degrees about y at even odds.
                    wall.transform.rotation = Quaternion.Euler(new Vector3(0, Random.Range(0, 2) < 1 ? 0 : 180, 0));
                    map.blocks[next.x, next.y].ground.GetComponent<Square>().type = Square.Type.wall;
                    map.blocks[next.x, next.y].ground.GetComponent<Square>().objOnIt = wall;

                    map.blocks[next.x, next.y].type = MapHolder.BlockType.wall;
                    map.blocks[next.x, next.y].body = wall;
                }
                else
                if (index > 0 && past.type == MapHolder.BlockType.free)
                {
                    // When a later block on the leg is rejected, the previous block is reset to
                    // free on both the map and its Square and its body is destroyed, provided past
                    // still reads free.
                    map.blocks[past.x, past.y].ground.GetComponent<Square>().type = Square.Type.empty;
                    map.blocks[past.x, past.y].type = MapHolder.BlockType.free;
                    Destroy(map.blocks[past.x, past.y].body);
                }
            }
            catch (System.IndexOutOfRangeException) { break; }
            index++;
        } while (next.position != block2.position);
    }
    /// <summary>
    /// Visits every block and reads the four neighbours of each wall. For cross, T and corner
    /// shapes it destroys the body and builds the matching prefab. Straight runs, isolated walls
    /// and walls with only side neighbours keep their body.
    /// </summary>
    void ConectFances()
    {
        for (int i = 0; i < map.mapSize.x; i++)
        {
            for (int j = 0; j < map.mapSize.y; j++)
            {

                if (map.blocks[i, j].type == MapHolder.BlockType.wall)
                {
                    bool up, down, right, left;
                    try
                    {
                        // Up means j-1 here; an out-of-range neighbour throws and counts as not a
                        // wall, as in the three checks below.
                        up = map.blocks[i, j - 1].type == MapHolder.BlockType.wall;
                    }
                    catch
                    {
                        up = false;
                    }
                    try
                    {
                        down = map.blocks[i, j + 1].type == MapHolder.BlockType.wall;
                    }
                    catch
                    {
                        down = false;
                    }
                    try
                    {
                        right = map.blocks[i + 1, j].type == MapHolder.BlockType.wall;
                    }
                    catch
                    {
                        right = false;
                    }
                    try
                    {
                        left = map.blocks[i - 1, j].type == MapHolder.BlockType.wall;
                    }
                    catch
                    {
                        left = false;
                    }
                    // With both up and down, a full cross gets a horizontal body plus an extra
                    // vertical piece. One side neighbour gets a vertical body plus a half piece,
                    // at 180/0 degrees for right and 0/180 for left.
                    if (up && down)
                    {
                        if (right && left)
                        {
                            Destroy(map.blocks[i, j].body);
                            map.blocks[i, j].body = CreateIt(wallPref, map.blocks[i, j].position, Random.Range(0, 2) < 1 ? 180 : 0);
                            CreateIt(wallPrefVertical, map.blocks[i, j].position, Random.Range(0, 2) < 1 ? 180 : 0);
                        }
                        else
                        if (right)
                        {
                            Destroy(map.blocks[i, j].body);
                            map.blocks[i, j].body = CreateIt(wallPrefVertical, map.blocks[i, j].position, 180);
                            CreateIt(wallPrefHalf, map.blocks[i, j].position, 0);
                        }
                        else
                       if (left)
                        {
                            Destroy(map.blocks[i, j].body);
                            map.blocks[i, j].body = CreateIt(wallPrefVertical, map.blocks[i, j].position, 0);
                            CreateIt(wallPrefHalf, map.blocks[i, j].position, 180);
                        }
                    }
                    else
                    if (up)
                    {
                        if (right)
                        {
                            Destroy(map.blocks[i, j].body);
                            map.blocks[i, j].body = CreateIt(wallPrefUp, map.blocks[i, j].position, 180);
                        }
                        else
                       if (left)
                        {
                            Destroy(map.blocks[i, j].body);
                            map.blocks[i, j].body = CreateIt(wallPrefUp, map.blocks[i, j].position, 0);
                        }
                    }
                    else
                    if (down)
                    {
                        if (right)
                        {
                            Destroy(map.blocks[i, j].body);
                            map.blocks[i, j].body = CreateIt(wallPrefDown, map.blocks[i, j].position, 180);
                            // Also turns the wall body below (j+1): to 0 degrees here, and to 180
                            // in the left case.
                            map.blocks[i, j + 1].body.transform.rotation = Quaternion.Euler(0, 0, 0);
                        }
                        else
                       if (left)
                        {
                            Destroy(map.blocks[i, j].body);
                            map.blocks[i, j].body = CreateIt(wallPrefDown, map.blocks[i, j].position, 0);
                            map.blocks[i, j + 1].body.transform.rotation = Quaternion.Euler(0, 180, 0);
                        }

                    }
                    // Runs for every wall block, keeping the Square's object in step with any
                    // replaced body.
                    map.blocks[i, j].ground.GetComponent<Square>().objOnIt = map.blocks[i, j].body;


                }

            }

        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
