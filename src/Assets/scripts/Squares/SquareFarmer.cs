/*
 * Drives a farmer creature on a timer: each time it acts it either keeps walking in a committed
 * direction or steps to an empty neighbour, preferring squares that
 * SquareMovement.ReturnSquaresCloserToFrom picks toward the player's square. One farmer per room
 * carries the shapheard type; Start claims it when the room has none, and OnDestroy hands it to
 * another farmer in the room.
 */
using System.Collections.Generic;
using UnityEngine;

public class SquareFarmer : MonoBehaviour
{
    public Square.Dir dirCommit;
    public State state;
    float timer;
    public float timerDur;
    GameObject player;

    public enum State
    {
        normal,
        commitment
    }

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("player");
        if (!GetComponent<SquareMovement>().square.room.IsThereMonsterOfType(CreatureType.Type.shapheard))
        {
            GetComponent<CreatureType>().type = CreatureType.Type.shapheard;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // timer holds the next time the creature may act; each act sets it a random 0 to timerDur
        // seconds ahead.
        if (Time.time <= timer)
        {
            return;
        }
        Square square = GetComponent<SquareMovement>().square;
        if (state == State.commitment)
        {
            Square neighbourInDir = square.GetNeighbour(dirCommit);
            // Commitment lasts only while the square in dirCommit is empty; otherwise the farmer
            // falls back to normal movement in the same frame.
            if (neighbourInDir.type == Square.Type.empty)
            {
                GetComponent<SquareMovement>().Move(neighbourInDir);
                timer = Time.time + Random.Range(0f, timerDur);
                return;
            }
            state = State.normal;
        }
        List<Square> emptyNeigbours = new List<Square>();
        for (int i = 0; i < square.neighbours.Count; i++)
        {
            if (square.neighbours[i].type == Square.Type.empty)
            {
                emptyNeigbours.Add(square.neighbours[i]);
            }
        }
        if (emptyNeigbours.Count > 0)
        {
            List<Square> closeSquares = new List<Square>();
            closeSquares = GetComponent<SquareMovement>().ReturnSquaresCloserToFrom(player.GetComponent<SquareMovement>().square, emptyNeigbours);
            if (closeSquares.Count > 0)
            {
                GetComponent<SquareMovement>().Move(closeSquares[Random.Range(0, closeSquares.Count)]);
            }
            else
            {
                Square randomNeighbour = emptyNeigbours[Random.Range(0, emptyNeigbours.Count)];
                // Random.Range(0, 100) gives 0 to 99, so 30 of 100 values start a commitment to
                // the random direction just chosen.
                if (Random.Range(0, 100) < 30)
                {
                    dirCommit = square.ReturnDirOfNeighbour(randomNeighbour);
                    state = State.commitment;
                }
                GetComponent<SquareMovement>().Move(randomNeighbour);
            }
        }
        timer = Time.time + Random.Range(0f, timerDur);
    }

    private void OnDestroy()
    {
        if (GetComponent<CreatureType>().type == CreatureType.Type.shapheard)
        {
            GameObject newSheph = GetComponent<SquareMovement>().square.room.GetMonsterOfType(CreatureType.Type.farmer);
            if (newSheph)
            {
                newSheph.GetComponent<CreatureType>().type = CreatureType.Type.shapheard;
            }
        }
    }
}
