/*
 * Represents one cell of a room's grid: four direction links (xP, xM, yP, yM) plus a flat
 * neighbours list, an occupant in objOnIt and a type that Update resets to empty once the occupant
 * is gone. Range queries start at one square and recurse through ReturnSquareWithStep into its
 * neighbours. Each visited square then writes, through ActionOnSquare, into the starting square's
 * objetsList or squaresList, so those lists serve as result buffers owned by the caller. Direction
 * helpers convert between Dir values, unit vectors and neighbour references.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Square : MonoBehaviour
{
    /// <summary>
    /// Result buffer that other squares append to during ActionOnSquaresInRange; it is created in
    /// Start, so a range query before Start finds it null.
    /// </summary>
    public List<GameObject> objetsList;

    /// <summary>
    /// Result buffer for ActionOnSquaresInSquareRange, replaced with a new list at the start of
    /// each such query.
    /// </summary>
    public List<Square> squaresList;

    public GameObject objOnIt;

    public Room room;

    // for doors only
    public Room neighbourRoom;

    public Type type;
    public Square xP;
    public Square xM;
    public Square yP;
    public Square yM;

    public Explosion explosion;

    public List<Square> neighbours = new List<Square>();


    /// <summary>
    /// Appends to neighbours on every call, so setting one direction twice leaves both squares in
    /// neighbours while the field keeps only the latest.
    /// </summary>
    public void AddNeighbour(Square square, Dir dir)
    {
        switch (dir)
        {
            case Dir.yP:
                yP = square;
                break;
            case Dir.xP:
                xP = square;
                break;
            case Dir.yM:
                yM = square;
                break;
            case Dir.xM:
                xM = square;
                break;
        }

        neighbours.Add(square);
    }

    public GameObject SpawnMonster(GameObject monsterSpawnerPref)
    {
        // The spawner is placed one unit lower on z than the square, bound to this square and
        // prepared before the square is marked as holding a creature.
        objOnIt = Instantiate(monsterSpawnerPref, transform.position - new Vector3(0f, 0f, 1f), Quaternion.identity);
        objOnIt.GetComponent<SquareMovement>().squareCur = this;
        objOnIt.GetComponent<EnemyPortal>().control.Prepare();
        type = Type.creature;
        room.monsters.Add(objOnIt.GetComponent<Monster>());
        // The last entry of room.monsters is the monster just added; its second child's
        // DepthColoring is registered with the holder on the room's square [0, 0].
        room.squares[0, 0].GetComponent<DepthColoringPackHolder>().depths.Add(room.monsters[room.monsters.Count - 1].transform.GetChild(1).GetComponent<DepthColoring>());
        return objOnIt;
    }

    /// <summary>
    /// Points every missing direction at the same square, so one call can fill all four links, but
    /// adds it to neighbours only once.
    /// </summary>
    public void FillGap(Square square)
    {
        if (!yP)
        {
            yP = square;
        }

        if (!xP)
        {
            xP = square;
        }

        if (!yM)
        {
            yM = square;
        }

        if (!xM)
        {
            xM = square;
        }

        neighbours.Add(square);
    }

    public Square GetNeighbour(Dir dir)
    {
        switch (dir)
        {
            case Dir.yP:
                return yP;
            case Dir.xP:
                return xP;
            case Dir.yM:
                return yM;
            case Dir.xM:
                return xM;
            default:
                return null;
        }
    }

    public Vector2 VectorFromDir(Dir dir)
    {
        switch (dir)
        {
            case Dir.yP:
                return new Vector2(0f, 1f);
            case Dir.xP:
                return new Vector2(1f, 0f);
            case Dir.yM:
                return new Vector2(0f, -1f);
            case Dir.xM:
                return new Vector2(-1f, 0f);
            default:
                return new Vector2(0f, 0f);
        }
    }

    public Dir DirFromRawVector(Vector2 vec)
    {
        // Picks the dominant axis: for (0.6, -0.8) |y| wins and y is negative, giving yM. Ties go
        // to the y axis, and the zero vector yields yM.
        if (Mathf.Abs(vec.x) > Mathf.Abs(vec.y))
        {
            if (vec.x > 0f)
            {
                return Dir.xP;
            }
            else
            {
                return Dir.xM;
            }
        }
        else
        {
            if (vec.y > 0f)
            {
                return Dir.yP;
            }
            else
            {
                return Dir.yM;
            }
        }
    }

    public Dir DirFromVector(Vector2 vec)
    {
        if (vec == new Vector2(0f, 1f))
        {
            return Dir.yP;
        }
        else if (vec == new Vector2(1f, 0f))
        {
            return Dir.xP;
        }
        else if (vec == new Vector2(0f, -1f))
        {
            return Dir.yM;
        }
        // Only the four exact unit vectors are matched; any other vector, such as (0, 0) or (2,
        // 0), ends here as xM.
        return Dir.xM;
    }

    // Start is called before the first frame update
    void Start()
    {
        objetsList = new List<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {
        // Doors and action squares keep their type when empty; any other square whose occupant is
        // gone or destroyed reverts to empty each frame.
        if (!objOnIt && type != Type.door && type != Type.action)
        {
            type = Type.empty;
        }
    }

    // is used to return what direction does given neighbour have
    public Dir ReturnDirOfNeighbour(Square square)
    {
        if (square == xP)
        {
            return Dir.xP;
        }
        if (square == xM)
        {
            return Dir.xM;
        }
        if (square == yP)
        {
            return Dir.yP;
        }
        if (square == yM)
        {
            return Dir.yM;
        }
        // A square not linked in any direction also yields xM, so the result alone cannot tell it
        // from a real xM neighbour.
        return Dir.xM;
    }

    // does this square have given square as neighbour
    public bool IsThisSquareNeighbour(Square square)
    {
        if (square == xP)
        {
            return true;
        }
        if (square == xM)
        {
            return true;
        }
        if (square == yP)
        {
            return true;
        }
        if (square == yM)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Starts one walk per existing neighbour, each allowed to go on in its own direction and one
    /// side direction (xP with yM, xM with yP, yP with xP, yM with xM), so the walks fan into the
    /// four quadrants. With count 2 the xP walk acts on xP, then on xP's own xP and yM neighbours.
    /// The square itself is not visited, and objetsList is not cleared here.
    /// </summary>
    public List<GameObject> ActionOnSquaresInRange(int count, SquareAction action)
    {
        if (xP)
        {
            xP.ReturnSquareWithStep(count, ListFromDirs(Dir.xP, Dir.yM), action, this);
        }
        if (xM)
        {
            xM.ReturnSquareWithStep(count, ListFromDirs(Dir.xM, Dir.yP), action, this);
        }
        if (yP)
        {
            yP.ReturnSquareWithStep(count, ListFromDirs(Dir.yP, Dir.xP), action, this);
        }
        if (yM)
        {
            yM.ReturnSquareWithStep(count, ListFromDirs(Dir.yM, Dir.xM), action, this);
        }
        return objetsList;
    }

    /// <summary>
    /// Collects squares up to count steps away on each axis: vertical walks up and down from this
    /// square, then count steps left and right along the row with vertical walks from each of
    /// those. The origin is never added. With count 1 the result is the four direct neighbours plus
    /// the four diagonals reached through the row squares.
    /// </summary>
    public List<Square> ActionOnSquaresInSquareRange(int count, SquareAction action)
    {
        squaresList = new List<Square>();
        if (yP)
        {
            yP.ReturnSquareWithStep(count, ListFromDirs(Dir.yP), SquareAction.addToSquareList, this);
        }
        if (yM)
        {
            yM.ReturnSquareWithStep(count, ListFromDirs(Dir.yM), SquareAction.addToSquareList, this);
        }
        Square sqaureX = this;
        Square sqaureXOpposite = this;
        // When a side has no further x link its cursor stays put and that side adds nothing more
        // in later passes.
        for (int i = 0; i < count; i++)
        {
            if (sqaureX.xP)
            {
                sqaureX = sqaureX.xP;
                squaresList.Add(sqaureX);
                if (sqaureX.yP)
                {
                    sqaureX.yP.ReturnSquareWithStep(count, ListFromDirs(Dir.yP), SquareAction.addToSquareList, this);
                }
                if (sqaureX.yM)
                {
                    sqaureX.yM.ReturnSquareWithStep(count, ListFromDirs(Dir.yM), SquareAction.addToSquareList, this);
                }
            }
            if (sqaureXOpposite.xM)
            {
                sqaureXOpposite = sqaureXOpposite.xM;
                squaresList.Add(sqaureXOpposite);
                if (sqaureXOpposite.yP)
                {
                    sqaureXOpposite.yP.ReturnSquareWithStep(count, ListFromDirs(Dir.yP), SquareAction.addToSquareList, this);
                }
                if (sqaureXOpposite.yM)
                {
                    sqaureXOpposite.yM.ReturnSquareWithStep(count, ListFromDirs(Dir.yM), SquareAction.addToSquareList, this);
                }
            }
        }
        return squaresList;
    }

    List<Square.Dir> ListFromDirs(Square.Dir dir1, Square.Dir dir2)
    {
        List<Square.Dir> list = new List<Square.Dir>();
        list.Add(dir1);
        list.Add(dir2);
        return list;
    }

    List<Square.Dir> ListFromDirs(Square.Dir dir1)
    {
        List<Square.Dir> list = new List<Square.Dir>();
        list.Add(dir1);
        return list;
    }

    /// <summary>
    /// Acts on this square, then, unless steps is 1, recurses with one step less into the neighbour
    /// for each listed direction and once more into the dir[0] neighbour, whose result is returned.
    /// Depth stops only at exactly 1, so steps must start at 1 or more; a missing neighbour just
    /// ends that branch.
    /// </summary>
    Square ReturnSquareWithStep(int steps, List<Square.Dir> dir, Square.SquareAction action, Square triggerSquare)
    {
        ActionOnSquare(action, triggerSquare);
        if (steps == 1)
        {
            return this;
        }
        foreach (Square.Dir item in dir)
        {
            if (GetNeighbour(item))
            {
                GetNeighbour(item).ReturnSquareWithStep(steps - 1, dir, action, triggerSquare);
            }
        }
        if (GetNeighbour(dir[0]))
        {
            return GetNeighbour(dir[0]).ReturnSquareWithStep(steps - 1, dir, action, triggerSquare);
        }
        return this;
    }

    /// <summary>
    /// triggerSquare is the square that started the walk; addToSquareList needs its squaresList to
    /// exist already, which ActionOnSquaresInSquareRange ensures.
    /// </summary>
    void ActionOnSquare(SquareAction action, Square triggerSquare)
    {
        switch (action)
        {
            case SquareAction.addToList:
                if (objOnIt)
                {
                    triggerSquare.objetsList.Add(objOnIt);
                }
                break;
            case SquareAction.addToSquareList:
                triggerSquare.squaresList.Add(this);
                break;
        }
    }

    /// <summary>
    /// Rebuilds objetsList with occupants in range, keeps those whose CreatureType matches type and
    /// returns one at random, or null when none match.
    /// </summary>
    public GameObject ReturnCreatureInRangeOfType(CreatureType.Type type, int range)
    {
        objetsList.Clear();
        ActionOnSquaresInRange(range, SquareAction.addToList);
        print("Square0 - " + objetsList.Count);
        List<GameObject> newList = new List<GameObject>();
        // Iterates over a copy so destroyed occupants and ones without CreatureType can be removed
        // from objetsList inside the loop.
        foreach (GameObject item in new List<GameObject>(objetsList))
        {
            if (item && item.GetComponent<CreatureType>())
            {
                if (item.GetComponent<CreatureType>().type == type)
                {
                    newList.Add(item);
                }
            }
            else
            {
                objetsList.Remove(item);
                continue;
            }
        }
        if (newList.Count > 0)
        {
            return newList[Random.Range(0, newList.Count)];
        }
        return null;
    }

    private void OnDestroy()
    {
        // The occupant goes down with the square, except an object tagged Player or a mover
        // flagged teleportIfLoseTheGround.
        if (objOnIt)
        {
            if (objOnIt.tag != "Player")
            {
                if (!objOnIt.GetComponent<SquareMovement>() || !objOnIt.GetComponent<SquareMovement>().teleportIfLoseTheGround)
                {
                    Destroy(objOnIt);
                }
            }
        }
    }

    public enum SquareAction
    {
        addToList = 0,
        addToSquareList = 1
    }

    public enum Dir
    {
        yP = 0,
        xP = 1,
        yM = 2,
        xM = 3,
    }

    public enum Type
    {
        empty,
        wall,
        door,
        creature,
        spawn,
        bullet,
        player,
        action
    }
}
