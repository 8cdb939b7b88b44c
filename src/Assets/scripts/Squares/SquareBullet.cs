/*
 * Moves a bullet one square at a time in a fixed direction and destroys it, with its first child's
 * Gore effect, once it has taken more than 3 + range steps or entered a wall, an enemy bullet's
 * square, or a room that is undiscovered or only discovered.
 */
using UnityEngine;

public class SquareBullet : MonoBehaviour
{
    public Square.Dir dir;
    public CreatureType.Team team;
    public int pircingCounter;
    public float speed;
    public int range;
    GameObject orange;

    public void StartSetUp(int piercingCounter, float speed, int range)
    {
        pircingCounter = piercingCounter;
        this.speed = speed;
        this.range = range;
    }

    // Start is called before the first frame update
    void Start()
    {
        // StartSetUp runs right after Instantiate, before Start, so speed is already set: speed 2
        // gives a start speed of 16 + 6 = 22.
        GetComponent<SquareMovement>().SetStartSpeed(16 + 3 * speed);
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<SquareMovement>().countSteps > 3 + range)
        {
            transform.GetChild(0).GetComponent<Gore>().Activate(new Vector2(0f, 0f), true, false);
            Destroy(gameObject);
            return;
        }
        GetComponent<SquareMovement>().Move(dir);
        if (GetComponent<SquareMovement>().square.type == Square.Type.wall || (GetComponent<SquareMovement>().square.type == Square.Type.bullet && GetComponent<SquareMovement>().square.objOnIt.GetComponent<SquareBullet>().team != team) || GetComponent<SquareMovement>().square.room.state == Room.State.undiscovered || GetComponent<SquareMovement>().square.room.state == Room.State.discovered)
        {
            Destroy(gameObject);
            if (transform.GetChild(0).GetComponent<Gore>())
            {
                transform.GetChild(0).GetComponent<Gore>().Activate(new Vector2(0f, 0f), true, false);
            }
        }
    }
}
