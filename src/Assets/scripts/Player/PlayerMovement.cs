/*
 * Moves the player one grid square per held direction key unless stunned, and controls when the
 * player may leave a room. A neighbouring undiscovered room stays closed until the room the player
 * is leaving is beaten. Stepping into a new room raises the roomChange need event, updates the
 * depth coloring and spawns that room's monsters. Destroying the player saves the score and
 * schedules game over.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public bool stun;
    float stunTimer;
    public float speed;
    public GameObject orange;
    public Square squareCur;
    public DungeonDepthColorignExec depthExec;

    private ControlsSettings control;

    public Gore goreRef;

    // Use this for initialization
    void Start()
    {
        orange = GameObject.Find("orange");
        control = GetComponent<ControlsSettings>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!stun)
        {
            // Horizontal and vertical keys are tested separately, so two held keys can trigger two
            // Move calls in one frame. Child 1 is turned 0 or 180 degrees about Y to face the
            // move.
            if (Input.GetKey(control.moveRight))
            {
                Move(Square.Dir.xP);
                transform.GetChild(1).rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
            else if (Input.GetKey(control.moveLeft))
            {
                Move(Square.Dir.xM);
                transform.GetChild(1).rotation = Quaternion.Euler(new Vector3(0, 180, 0));
            }

            if (Input.GetKey(control.moveUp))
            {
                Move(Square.Dir.yP);
            }
            else if (Input.GetKey(control.moveDown))
            {
                Move(Square.Dir.yM);
            }
        }
        else if (stunTimer < Time.time)
        {
            stun = false;
        }
    }

    void Move(Square.Dir dir)
    {
        // The current room is the last room recorded by the depth coloring, not the room of the
        // square the player stands on.
        Room currentRoom = depthExec.roomLast;
        Room nextRoom = GetComponent<SquareMovement>().square.GetNeighbour(dir).room;
        if (currentRoom != nextRoom && nextRoom.state == Room.State.undiscovered && currentRoom.state != Room.State.beaten)
        {
            return;
        }

        GetComponent<SquareMovement>().Move(dir);
        // squareNext is null-checked because the move may not have produced a next square, and
        // moves into an active room skip all of this.
        if (currentRoom != nextRoom && GetComponent<SquareMovement>().squareNext && GetComponent<SquareMovement>().squareNext.room.state != Room.State.active)
        {

            // Room-change effects fire only for rooms that are neither active nor beaten, so going
            // back into a beaten room costs no needs.
            if (GetComponent<SquareMovement>().squareNext.room.state != Room.State.active && GetComponent<SquareMovement>().squareNext.room.state != Room.State.beaten)
            {
                OnRoomChange(nextRoom);
                GetComponent<PlayerNeeds>().EventHandler(PlayerNeeds.Event.roomChange);

                depthExec.UpdateRoomStates(GetComponent<SquareMovement>().squareNext.room);
                depthExec.UpdateDeapthColoring(GetComponent<SquareMovement>().squareNext.room);
            }


            if (GetComponent<SquareMovement>().squareNext.room.state == Room.State.undiscovered)
            {
                GetComponent<SquareMovement>().squareNext.room.SpawnMonsters();
                // A room that spawns no monsters is marked beaten at once, so it never blocks the
                // way onward.
                GetComponent<SquareMovement>().squareNext.room.state = (GetComponent<SquareMovement>().squareNext.room.monsters.Count > 0) ? Room.State.active : Room.State.beaten;
                depthExec.UpdateDeapthColoring(GetComponent<SquareMovement>().squareNext.room);
            }
           
            else
            {
                // Any other state that is not active ends up beaten, including a room that was
                // already beaten.
                GetComponent<SquareMovement>().squareNext.room.state = Room.State.beaten;
            }

        }
    }

    void OnRoomChange(Room roomNext)
    {
        print("CHange room");
        // Clears the skill gain conditions met so far so that they count again in each room, then
        // calls UpPreparedSkills on the SkillsBox.
        orange.GetComponent<PlayerSkills>().currentFullFildConditions.Clear();
        orange.GetComponent<SkillsBox>().UpPreparedSkills();
    }

    public void Stun(float duration)
    {
        stun = true;
        // Stores an absolute end time, so a new stun replaces the old one even when it is shorter.
        stunTimer = duration + Time.time;
    }

    private void OnDestroy()
    {
        orange.GetComponent<ScoreBoard>().SaveScore();
        orange.GetComponent<Action>().SetTimerAction(Action.Name.GAMEOVER, 2f);
    }

}
