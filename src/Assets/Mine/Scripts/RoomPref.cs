/*
 * Fills one generated room with content from inspector settings. GenerateInside copies the
 * tutorial flags onto the Room, then optionally places one multi-square special object, then
 * monster spawners, then scattered obstacles. Each placement writes square types and objOnIt on
 * the room's grid, so later steps see the squares already taken. Spawners and obstacles only go on
 * squares still typed empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomPref : MonoBehaviour
{
    public int minCount;
    public int maxCount;
    public float chance;
    public Vector2 sizeX;
    public Vector2 sizeY;
    public bool mazeRand;
    public bool maze;
    public Vector2 mazeSize;


    public GameObject special;
    public Vector2 specialSize;

    public bool monsters;
    public Vector2 monstersCount;

    public bool obstacleRand;
    public int obstaclesSmoother;
    public GameObject obstacle;
    private SquareMonsterSpawnGenerator spawnerGen;
    public bool activateEventOnStart = false;

    public Tutorial.EventName tutName;
    public void GenerateInside(Room room)
    {
        room.activateEventOnStart = activateEventOnStart;
        room.tutName = tutName;
        if (special) SpawnSpecial(room);
        // Random.Range on floats includes its max, so (2,5) truncates to 2–4 and gives 5 only when
        // exactly 5.0 is drawn.
        if (monsters) room.PleaceSpawners((int)Random.Range(monstersCount.x, monstersCount.y));
        if (obstacle) {
            // With obstacleRand set, obstacles appear in half the rooms, since Range(0,100) draws
            // 0 to 99.
            if (!obstacleRand || Random.Range(0, 100) < 50)SpawnObstacles(room);
        }
    }

    public void SpawnSpecial(Room room)
    {
        // Keeps a five-square margin: with wight 20 and specialSize.x 4, x falls from 5 to 11, so
        // the footprint ends by column 14.
        int x = (int)Random.Range(5, room.wight - 5 - specialSize.x);
        int y = (int)Random.Range(5, room.hight - 5 - specialSize.y);
        Square s = room.squares[x, y];
        GameObject clone = Instantiate(special, s.transform.position, Quaternion.identity);
        room.actionerRef = clone;

        // Every square under the footprint becomes a wall that points at the same clone.
        for (int i = 0; i < specialSize.x; i++)
        {
            for(int j = 0; j < specialSize.y; j++)
            {
                room.squares[x + i, y + j].type = Square.Type.wall;
                room.squares[x + i, y + j].objOnIt = clone;
            }
        }
         
        clone.GetComponent<ActionerPleacer>().square = s;
        clone.GetComponent<ActionerPleacer>().PleaceActioners();
    }

    public void SpawnObstacles(Room room)
    {
        List<Square> squares = new List<Square>();

        for(int j = 0; j < room.hight; j++)
        {
            for(int i = 0; i < room.wight; i++)
            {
                squares.Add(room.squares[i, j]);
            }
        }

        // Squares are drawn in random order without repetition, and walls placed earlier count as
        // walls in later checks, so the layout depends on this order.
        while(squares.Count > 0)
        {
            Square randSquare = squares[UnityEngine.Random.Range(0, squares.Count)];
            squares.Remove(randSquare);
            if (randSquare.type == Square.Type.empty && Random.Range(0, 100) < 50)
            {
                randSquare.ActionOnSquaresInSquareRange(1, Square.SquareAction.addToSquareList);
                List<Square> neigboursInSquare = new List<Square>();
                bool make = true;
                foreach (Square sq in randSquare.squaresList)
                {
                    if (sq.type == Square.Type.wall) neigboursInSquare.Add(sq);
                }
                // Walks from the first wall neighbour to an adjacent one at each step. If a step
                // finds none, the surrounding walls don't form one chain and the obstacle is
                // skipped.
                if (neigboursInSquare.Count > 1)
                {
                    Square last = neigboursInSquare[0];
                    Square lastOneNeigbour = null;
                    neigboursInSquare.Remove(last);
                    while (neigboursInSquare.Count > 0)
                    {
                        if (last == lastOneNeigbour)
                        {
                            make = false;
                            break;
                        }
                        lastOneNeigbour = last;
                        foreach (Square n in neigboursInSquare)
                        {
                            if (last.IsThisSquareNeighbour(n))
                            {
                                last = n;
                                neigboursInSquare.Remove(last);
                                break;
                            }
                        }


                    }
                }
                // A square that passes gets an obstacle with a chance of 100 - obstaclesSmoother
                // percent, e.g. a smoother of 30 gives 70%.
                if (make && UnityEngine.Random.Range(0, 100) < 100 - obstaclesSmoother)
                {
                    GameObject clone = Instantiate(obstacle, randSquare.transform.position + new Vector3(0, 0, -1), Quaternion.identity);
                    randSquare.type = Square.Type.wall;
                    randSquare.objOnIt = clone;
                }
            }
        }

    }

    private void Start()
    {
    }
}
