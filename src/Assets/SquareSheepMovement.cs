/*
 * Moves a sheep one grid square at a time at random intervals, and only while SquareMovement has a
 * current square. The sheep may step only onto empty neighbouring squares. Half the time it heads
 * toward the room's shepherd if one exists; otherwise it heads toward a sheep within range 3. With
 * no target it steps to a random free neighbour.
 */
using UnityEngine;
using System.Collections.Generic;

public class SquareSheepMovement : MonoBehaviour
{

    public GameObject testObj;

    float timer;
    public float timerDur;

    public GameObject shapheard;
    public bool imAlone;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (timer < Time.time && GetComponent<SquareMovement>().squareCur)
        {
            Square square = GetComponent<SquareMovement>().square;
            List<Square> freeNeighbours = new List<Square>();
            for (int i = 0; i < square.neighbours.Count; i++)
            {
                if (square.neighbours[i].type == Square.Type.empty)
                {
                    freeNeighbours.Add(square.neighbours[i]);
                }
            }
            if (freeNeighbours.Count > 0)
            {
                // The room is searched for a shepherd only until one is found or imAlone is set.
                // Setting imAlone when none exists stops the search from running on every tick.
                if (!imAlone && !shapheard)
                {
                    shapheard = GetComponent<SquareMovement>().square.room.GetMonsterOfType(CreatureType.Type.shapheard); if (shapheard == null)
                    {
                        imAlone = true;
                    }
                }
                GameObject target = null;
                // Random.Range(0, 100) returns 0 to 99, so values below 50 give a 50% chance of
                // following the shepherd.
                if (shapheard && Random.Range(0, 100) < 50)
                {
                    target = shapheard;
                }
                else
                {
                    target = square.ReturnCreatureInRangeOfType(CreatureType.Type.sheep, 3);
                }
                if (target)
                {
                    // Only free neighbours that bring the sheep closer to the target's square are
                    // kept. If none qualify, the sheep stays put this tick.
                    List<Square> squaresCloser = new List<Square>(); squaresCloser = GetComponent<SquareMovement>().ReturnSquaresCloserToFrom(target.GetComponent<SquareMovement>().square, freeNeighbours);
                    if (squaresCloser.Count > 0)
                    {
                        GetComponent<SquareMovement>().Move(squaresCloser[Random.Range(0, squaresCloser.Count)]);
                    }
                }
                else
                {
                    GetComponent<SquareMovement>().Move(freeNeighbours[Random.Range(0, freeNeighbours.Count)]);
                }
            }

            // The next move time is reset even when there was no free neighbour. A blocked sheep
            // therefore waits a random 0 to timerDur seconds before it tries again.
            timer = Time.time + Random.Range(0, timerDur);
        }
    }
}
