/*
 * Moves an object across a grid one neighbouring square at a time. A Move call picks a target
 * through MoveToSquare, which sets squareNext and the moveing state. Update then slides the
 * transform toward that target each frame, hands square occupancy (type and objOnIt) over once
 * past the halfway point, fires action-square enter and exit hooks, and returns to waiting on
 * arrival. Each direction is also forwarded to controlled movers within range. Every frame
 * CheckCollision looks at the current square for an explosion or an enemy occupant and damages
 * both sides, and a lost or disabled square can trigger placement on a random square.
 */
using UnityEngine;
using System.Collections.Generic;

public class SquareMovement : MonoBehaviour
{
    /// <summary>
    /// Square type written onto each square this object occupies; Update compares it with the
    /// square being left to decide whether to clear that square.
    /// </summary>
    public Square.Type type;
    public bool lightSource = false;
    public float speed;
    public float startSpeed;

    /// <summary>
    /// Types IsThisTypeWalkable accepts; with an empty list no square is walkable.
    /// </summary>
    public List<Square.Type> walkableTypes;

    /// <summary>
    /// waiting accepts a fresh move, moveing slides toward squareNext, and pushed slides like
    /// moveing but restores startSpeed on arrival.
    /// </summary>
    public State state;
    /// <summary>
    /// Kept equal to squareCur by Pleace and the Update handover; collision checks and the
    /// same-room walkability rule read this one.
    /// </summary>
    public Square square;
    public Square squareLast;
    public Square squareCur;
    public Square squareNext;
    public Square squareInterupt;

    public string walkAnimName;
    public string standAnimName;

    /// <summary>
    /// Incremented once per square handover in Update.
    /// </summary>
    public int countSteps;

    public bool allowToLeaveRoom = false;
    public bool teleportIfLoseTheGround;
    /// <summary>
    /// When the square is lost, also teleport if no move is in progress, even without
    /// teleportIfLoseTheGround.
    /// </summary>
    public bool glitchMove;

    /// <summary>
    /// Start replaces this with a new empty list, so movers added before Start are dropped.
    /// </summary>
    public List<SquareMovement> controledSquareMovements;
    public float rangeControled;
    /// <summary>
    /// Copied into each controlled mover's startSpeed before a forwarded move, so their next
    /// StartSpeed call adopts it.
    /// </summary>
    public int sheepControledSpeed;

    /// <summary>
    /// Sets both speed and startSpeed on each controlled mover; null entries are skipped here and
    /// only pruned by MoveControled.
    /// </summary>
    public void ChangeControledSheepsSpeed(int value)
    {
        sheepControledSpeed = value;

        foreach (SquareMovement squareMovement in controledSquareMovements)
        {
            if (squareMovement != null)
            {
                squareMovement.speed = sheepControledSpeed;
                squareMovement.startSpeed = sheepControledSpeed;
            }
        }
    }

    /// <summary>
    /// Frees the previous square by marking it empty, then snaps to the new square keeping this
    /// object's z. The new square's type is not set and state and squareNext are left unchanged.
    /// </summary>
    public void Pleace(Square square)
    {
        if (this.square)
        {
            this.square.type = Square.Type.empty;
            this.square.objOnIt = null;
        }
        transform.position = new Vector3(square.transform.position.x, square.transform.position.y, transform.position.z);
        squareCur = square;
        squareLast = squareCur;
        this.square = squareCur;
        square.objOnIt = gameObject;
    }

    /// <summary>
    /// Push skips the walkability check; the handover in Update checks it later and sends the
    /// object back to its square if needed. Setting state after MoveToSquare overrides the moveing
    /// it assigns.
    /// </summary>
    public void Push(Square.Dir dir)
    {
        speed = 20;
        MoveToSquare(square.GetNeighbour(dir));
        state = State.pushed;
    }

    /// <summary>
    /// Flips the second child's sprite with a 180 degree y rotation when the target lies left, only
    /// if there is more than one child. No walkability check happens here.
    /// </summary>
    public void MoveToSquare(Square square)
    {
        if(transform.childCount>1)
        {
        if (square.transform.position.x < transform.position.x)
        {
            transform.GetChild(1).rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
        else
        {
            transform.GetChild(1).rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }

        }
        squareNext = square;
        state = State.moveing;
        
    }

    public void AddSingleControled(SquareMovement movement)
    {
        controledSquareMovements.Add(movement);
    }
    /// <summary>
    /// Adds every monster of the given type in the current square's room; calling it twice adds
    /// them twice.
    /// </summary>
    public void AddControled(Monster.MonsterType type)
    {
        foreach(Monster monster in square.room.monsters)
        {
            if (monster.type == type)
            {
                AddSingleControled(monster.gameObject.GetComponent<SquareMovement>());
            }
        }
    }

    /// <summary>
    /// Iterates a copy because entries are removed inside the loop, which would break enumeration
    /// of the live list. Destroyed entries and this mover itself are removed; the rest move only
    /// within rangeControled.
    /// </summary>
    void MoveControled(Square.Dir dir)
    {
        foreach (SquareMovement movement in new List<SquareMovement>(controledSquareMovements))
        {
            if (movement  && movement != this)
            {
                if (Vector2.Distance(movement.transform.position, transform.position) < rangeControled)
                {
                    movement.startSpeed = sheepControledSpeed;
                    movement.Move(dir);
                }
            }
            else
            {
                controledSquareMovements.Remove(movement);
            }
        }
    }

    /// <summary>
    /// StartSpeed here undoes any push speed before a new step.
    /// </summary>
    public void Move(Square.Dir dir)
    {
        MoveControled(dir);
        StartSpeed();
        if (state == State.waiting)
        {
            // From rest the step starts at squareCur's neighbour in that direction.
            Square futureSquare = squareCur.GetNeighbour(dir);
        if (futureSquare && IsThisTypeWalkable(futureSquare))
        {
            if (this.walkAnimName != string.Empty)
            {
                {
                    transform.GetChild(1).GetComponent<Animator>().Play(walkAnimName);
                }
            }
            MoveToSquare(futureSquare);
        }
        }
        else if (squareNext && squareNext.GetNeighbour(dir) && state == State.moveing&& Vector2.Distance(transform.position, squareNext.GetNeighbour(dir).transform.position) < 3)
        {

            if (transform.childCount > 1)
            {
                if (transform.GetChild(1).GetComponent<Animator>())
                {
                    transform.GetChild(1).GetComponent<Animator>().Play(walkAnimName);
                }
            }
            // Steps into another room are refused here regardless of allowToLeaveRoom.
            if (squareNext.GetNeighbour(dir).room != squareCur.room)
            {
                return;
            }
            Square futureSquare = squareNext.GetNeighbour(dir);
            if (futureSquare && IsThisTypeWalkable(futureSquare))
            {
                MoveToSquare(futureSquare);
            }
            
        }
    }

    /// <summary>
    /// The direction forwarded to controlled movers comes from this.square to the target; unlike
    /// Move(dir), speed is not reset.
    /// </summary>
    public void Move(Square square)
    {
        MoveControled(this.square.ReturnDirOfNeighbour(square));
        if (state == State.waiting)
        {
            if (this.walkAnimName != string.Empty)
            {
                {
                    transform.GetChild(1).GetComponent<Animator>().Play(walkAnimName);
                }
            }
            Square futureSquare = square;
            if (futureSquare && IsThisTypeWalkable(futureSquare))
            {
                MoveToSquare(futureSquare);
            }
        }
        else if (state == State.moveing && Vector2.Distance(transform.position, square.transform.position) < 1)
        {
            {
                transform.GetChild(1).GetComponent<Animator>().Play(walkAnimName);
            }
            Square futureSquare = square;
            if (futureSquare && IsThisTypeWalkable(futureSquare))
            {
                MoveToSquare(futureSquare);
            }
        }
    }

    public void SetStartSpeed(float speed)
    {
        this.speed = speed;
        startSpeed = speed;
    }

    public void StartSpeed()
    {
        speed = startSpeed;
    }

    // Use this for initialization
    void Start()
    {
        // An inspector-assigned squareCur becomes the starting square, and the inspector speed
        // becomes the value StartSpeed restores.
        square = squareCur;
        startSpeed = speed;
        controledSquareMovements = new List<SquareMovement>();
    }

    /// <summary>
    /// A square passes when its type is listed and either leaving the room is allowed or it shares
    /// this.square's room, so this.square must be set.
    /// </summary>
    public bool IsThisTypeWalkable(Square square)
    {
        foreach(Square.Type type in walkableTypes)
        {
            if (type == square.type)
            {
                if (allowToLeaveRoom || this.square.room == square.room)
                {
                    return true;
                }
            }
        }
        return false;
    }

    // Update is called once per frame
    void Update()
    {
        // Collision runs before movement, so it sees the square held at the start of the frame.
        CheckCollision();
        if (!square || square.enabled==false)
        {
            if (teleportIfLoseTheGround||( !squareNext && glitchMove))
            {
                // The object named player is placed in the first generated room; any other object
                // goes to a random square in the player's current room. squareNext is not cleared.
                if (gameObject.name == "player")
                {
                    Pleace(GameObject.Find("orange").GetComponent<MainGameLoop>().dungeonGen.rooms[0].GetComponent<Room>().GetRandomSquare());
                }
                else
                {
                    Pleace(GameObject.Find("player").GetComponent<SquareMovement>().square.room.GetRandomSquare());
                }
                state = State.waiting;
                gameObject.transform.GetChild(1).GetComponent<DepthColoring>().SmoothApear();
            }

        }
        else
        {
            if (squareNext)
            {
                if (state == State.moveing || state == State.pushed)
                {
                    // Moves in the plane only; GetVecWithReplacedZ keeps this object's depth.
                    transform.position = Vector3.MoveTowards(transform.position, GetVecWithReplacedZ(squareNext.transform.position), speed * Time.deltaTime);
                    float distTostand = Vector2.Distance(transform.position, squareNext.transform.position);
                    if (square != squareNext)
                    {
                        // Handover happens within 1 unit of the target or once nearer the target
                        // than the old square, i.e. past the midpoint; halfway between squares 2
                        // units apart, 0.9 from the target passes.
                        if (distTostand < 1f || distTostand < Vector2.Distance(transform.position, square.transform.position))
                        {
                            // Rechecked because the target may have been taken since the move
                            // began; if not walkable the object heads back to its old square.
                            if (IsThisTypeWalkable(squareNext))
                            {
                                // Clears the old square only if it still holds this object, so
                                // another occupant's mark is kept.
                                if (square.type == type && square.objOnIt == this.gameObject)
                                {
                                    square.objOnIt = null;
                                    square.type = Square.Type.empty;
                                }
                                // Enter on the new square runs before exit on the old one.
                                if (squareNext.type == Square.Type.action)
                                {
                                    squareNext.GetComponent<SquareAction>().ActionOnEnter(this.gameObject);
                                }
                                if (square.type == Square.Type.action)
                                {
                                    square.GetComponent<SquareAction>().ActionOnExit(this.gameObject);
                                }

                                Step(); countSteps++;
                                squareLast = square;
                                square = squareNext;
                                squareCur = squareNext;
                                squareInterupt = null;
                                // An occupied square is not claimed, so the other occupant stays
                                // in objOnIt and CheckCollision meets it next frame.
                                if (square.type == Square.Type.empty)
                                {
                                    square.objOnIt = gameObject;
                                    square.type = type;
                                }
                            }
                            else
                            {
                                MoveToSquare(square);
                            }
                        }

                    }
                    // Arrival within 0.1 units clears squareNext and returns to waiting.
                    if (distTostand < 0.1f)
                    {
                        if (this.standAnimName != string.Empty)
                        {
                            {
                                transform.GetChild(1).GetComponent<Animator>().Play(standAnimName);
                            }
                        }
                        if (state == State.pushed)
                        {
                            StartSpeed();
                        }
                        state = State.waiting;
                        square = squareNext;
                        squareCur = squareNext;
                        squareNext = null;
                        squareInterupt = null;
                    }
                }
            }
            
        }
    }

    void Step()
    {
        if (GetComponent<AudioSourcer>())
        {
            GetComponent<AudioSourcer>().Play();
        }
    }

    void CheckCollision()
    {

        // While the current square holds an explosion this damages every frame and sets
        // saveExplosion.
        if (square && square.explosion)
        {
            square.explosion.Demage();
            square.explosion.saveExplosion = true;
        }
        if (square)
        {
            if (square.objOnIt)
            {
                if (square.objOnIt.GetComponent<CreatureType>())
                {
                    // && binds tighter than ||: damage applies when a creature, bullet or player
                    // occupant is on another team, or when a bullet occupant's own team differs.
                    // When the occupant is this object the teams match and nothing happens. This
                    // object needs a CreatureType.
                    if ((square.type == Square.Type.creature || square.type == Square.Type.bullet || square.type == Square.Type.player) &&
                        square.objOnIt.GetComponent<CreatureType>().team != GetComponent<CreatureType>().team ||
                        square.type == Square.Type.bullet && square.objOnIt.GetComponent<SquareBullet>().team != GetComponent<CreatureType>().team)
                    {
                        // GetComponent<SquareMovement>() is this mover; position, speed and
                        // squares are read from the occupant's mover and passed to both damage
                        // calls.
                        SquareMovement squareMov = GetComponent<SquareMovement>().square.objOnIt.GetComponent<SquareMovement>();
                        Square colSquare = squareMov.square;
                        Square colSquareLast = squareMov.squareLast;
                        float speedCol = squareMov.speed;
                        Vector3 colPose = squareMov.transform.position;

                        ApplyDamage(GetComponent<CreatureType>(), GetComponent<SquareMovement>().square.objOnIt.GetComponent<CreatureType>(),
                            colPose, speedCol, colSquare, colSquareLast);

                        ApplyDamage(GetComponent<SquareMovement>().square.objOnIt.GetComponent<CreatureType>(), GetComponent<CreatureType>(),
                            colPose, speedCol, colSquare, colSquareLast);
                    }
                }
            }
        }

    }

    /// <summary>
    /// The final Demage flag reflects this mover's own type, not creature1's. When creature1 is
    /// immortal to creature2's team it gains a live point unless either is a ghost, and blinks red,
    /// or a transparent colour for ghosts.
    /// </summary>
    void ApplyDamage(CreatureType creature1, CreatureType creature2, Vector3 poseCol, float speedCol, Square squareCol, Square squareLastCol)
    {
        if (creature1.GetComponent<Monster>())
        {
            creature1.GetComponent<Monster>().lastDamageType = creature2.type;
        }
        if (!creature1.IsItImmortalTo(creature2.team))
        {
            creature1.Demage(poseCol, speedCol, squareCol, squareLastCol, type == Square.Type.creature || type == Square.Type.player);
        }
        else
        {
            if (creature1.team != CreatureType.Team.ghost && creature2.team!=CreatureType.Team.ghost){
            creature1.GetComponent<Death>().livePoints++;
            }
            if (creature1.transform.GetChild(1).GetComponent<DepthColoring>())
            {
                if (creature1.team != CreatureType.Team.ghost)
                {
                    creature1.transform.GetChild(1).GetComponent<DepthColoring>().Blink(Color.red);
                }
                else
                {
                    creature1.transform.GetChild(1).GetComponent<DepthColoring>().Blink(new Color(0,0,0,0));
                }
            }
        }
    }

    Vector3 GetVecWithReplacedZ(Vector3 vec)
    {
        return new Vector3(vec.x, vec.y, transform.position.z);
    }

    /// <summary>
    /// Keeps squares strictly nearer the target than this object's square; equally distant squares
    /// appear in neither this nor the farther list.
    /// </summary>
    public List<Square> ReturnSquaresCloserToFrom(Square target, List<Square> squares)
    {
        List<Square> closerList = new List<Square>();
        foreach (Square square in squares)
        {
            if (Vector2.Distance(square.transform.position, target.transform.position) < Vector2.Distance(GetComponent<SquareMovement>().square.transform.position, target.transform.position))
            {
                closerList.Add(square);
            }
        }
        return closerList;
    }

    public List<Square> ReturnSquaresFarerToFrom(Square target, List<Square> squares)
    {
        List<Square> farrerList = new List<Square>();
        foreach (Square square in squares)
        {
            if (Vector2.Distance(square.transform.position, target.transform.position) > Vector2.Distance(GetComponent<SquareMovement>().square.transform.position, target.transform.position))
            {
                farrerList.Add(square);
            }
        }
        return farrerList;
    }

    /// <summary>
    /// Any value outside the four listed directions returns xP.
    /// </summary>
    public Square.Dir GetOppositeDir(Square.Dir dir)
    {
        switch (dir)
        {
            case Square.Dir.xM:
                return Square.Dir.xP;
            case Square.Dir.yM:
                return Square.Dir.yP;
            case Square.Dir.xP:
                return Square.Dir.xM;
            case Square.Dir.yP:
                return Square.Dir.yM;
        }
        return Square.Dir.xP;
    }

    void OnDestroy()
    {
    }

    public enum State
    {
        waiting, moveing, pushed
    }
}
