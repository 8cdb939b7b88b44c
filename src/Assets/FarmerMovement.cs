/*
 * Moves an enemy farmer in a random direction that is re-chosen every 0.6 seconds, and makes it
 * run from player bullets that enter its trigger. Update checks the nextAction deadline; when it
 * passes, Update picks a new direction and resets speed, state and bullet, then builds velocity
 * from the current direction. OnTriggerStay2D records a player-team bullet in the normal state and
 * calls Dodge. Dodge picks a diagonal escape, doubles speed once and pulls the deadline to 0.2
 * seconds away, so wandering resumes soon after.
 */
using UnityEngine;

public class FarmerMovement : MonoBehaviour
{

    enum Horizontal
    {
        right, none, left, 
    }
    enum Vertical
    {
        up, none, down, 
    }
    enum State
    {
        normal, run,
    }

    /// <summary>
    /// When false, the farmer moves only while bullet is set, and the stand/walk animation is left
    /// alone.
    /// </summary>
    public bool nomralMove;
    GameObject player;
    public float speed;
    /// <summary>
    /// Inspector speed, restored at every deadline so the doubling in Dodge lasts only until then.
    /// </summary>
    float startSpeed;
    /// <summary>
    /// Time.time at which the current direction expires; Dodge moves it closer.
    /// </summary>
    float nextAction;

    /// <summary>
    /// Bullet being dodged; a non-null value also lets a farmer with nomralMove false move. Cleared
    /// at each deadline.
    /// </summary>
    public GameObject bullet;

    Horizontal horizontal;
    State state;
    Vertical vertical;


    void Start()
    {
        player = GameObject.Find("player");
        startSpeed = speed;
    }

    void Update()
    {
        if (nextAction < Time.time)
        {
            SetNewMoveDir();
            speed = startSpeed;
            state = State.normal;
            nextAction = Time.time + 0.6f;
            bullet = null;
        }

        // Zeroed every frame because Move adds to velocity; the vertical and horizontal steps
        // below then sum into a diagonal when both are set.
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        if (bullet || nomralMove)
        {
            if (vertical == Vertical.up)
            {
                Move(new Vector3(0, speed, 0));
            }
            else if (vertical == Vertical.down)
            {
                Move(-new Vector3(0, speed, 0));
            }

            if (horizontal == Horizontal.right)
            {
                Move(new Vector3(speed, 0, 0));
                // Y rotation 0 faces right; 180 mirrors the sprite to face left.
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
            else if (horizontal == Horizontal.left)
            {
                Move(-new Vector3(speed, 0, 0));

                transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
            }
        }

        if (nomralMove)
        {
            if (horizontal == Horizontal.none && vertical == Vertical.none)
            {
                // Expects the Animator on the second child.
                transform.GetChild(1).GetComponent<Animator>().Play("farmer stand");
            }
            else
            {
                transform.GetChild(1).GetComponent<Animator>().Play("farmer walk");
            }
        }

        GetComponent<Ordering>().OrderIt();
    }

    void SetNewMoveDir()
    {
        // Each axis is chosen on its own: first a 50% chance to head toward zero on that axis,
        // e.g. y = 3 gives down.
        vertical = Vertical.none;
        horizontal = Horizontal.none;

        if (Random.Range(0, 2) < 1)
        {
            if (transform.position.y > 0)
            {
                vertical = Vertical.down;
            }
            else
            {
                vertical = Vertical.up;
            }
        }

        // Rolls 0 and 1 keep an earlier choice or fill in up/down when none was chosen; rolls 2
        // and 3 clear it, so vertical ends as none half the time.
        switch (Random.Range(0, 4))
        {
            case 0:
                if (vertical == Vertical.none)
                {
                    vertical = Vertical.up;
                }
                break;
            case 1:
                if (vertical == Vertical.none)
                {
                    vertical = Vertical.down;
                }
                break;
            default:
                vertical = Vertical.none;
                break;
        }

        if (Random.Range(0, 2) < 1)
        {
            if (transform.position.x > 0)
            {
                horizontal = Horizontal.left;
            }
            else
            {
                horizontal = Horizontal.right;
            }
        }

        // Here rolls 1 and 2 keep or fill the choice, while 0 and 3 clear it.
        switch (Random.Range(0, 4))
        {
            case 1:
                if (horizontal == Horizontal.none)
                {
                    horizontal = Horizontal.right;
                }
                break;
            case 2:
                if (horizontal == Horizontal.none)
                {
                    horizontal = Horizontal.left;
                }
                break;
            default:
                horizontal = Horizontal.none;
                break;
        }
    }

    public void Move(Vector3 dir)
    {
        // Adds rather than sets, so calls in one frame sum; Update zeroes velocity first.
        GetComponent<Rigidbody2D>().velocity += (Vector2)dir;
    }
    void OnTriggerStay2D(Collider2D body)
    {
        switch (body.gameObject.tag)
        {
            case "bullet":
                if (body.gameObject.GetComponent<Bullet>().GetState() == Bullet.State.normal)
                {
                    // Comparing with the stored bullet keeps one bullet from re-triggering Dodge
                    // every physics step until the deadline clears it.
                    if (bullet != body.gameObject)
                    {
                        if (body.gameObject.GetComponent<Bullet>().team == Bullet.Team.player)
                        {
                            bullet = body.gameObject;
                            Dodge(bullet.transform.position);
                        }
                    }
                }

                break;

        }
    }

    public void Dodge(Vector2 pos)
    {
        // The sign of the product tells which diagonal quadrant the bullet sits in, measured from
        // 0.6 above the farmer. Example: farmer at (0,0), bullet at (-1,2) gives -1 * 1.4 < 0, and
        // pos.x < 0 then picks up-right for a vertical bullet.
        if ((pos.x - transform.position.x) * (pos.y - transform.position.y - 0.6f) < 0)
        {
            if (pos.x < transform.position.x)
            {
                if (bullet.GetComponent<Bullet>().GetDir() == Bullet.Dir.vertical)
                {
                    vertical = Vertical.up;
                    horizontal = Horizontal.right;
                }
                else
                {
                    vertical = Vertical.down;
                    horizontal = Horizontal.left;
                }
            }
            else
            {
                if (bullet.GetComponent<Bullet>().GetDir() == Bullet.Dir.vertical)
                {
                    vertical = Vertical.down;
                    horizontal = Horizontal.left;
                }
                else
                {
                    vertical = Vertical.up;
                    horizontal = Horizontal.right;
                }
            }
        }
        else
        {
            if (pos.x < transform.position.x)
            {
                if (bullet.GetComponent<Bullet>().GetDir() == Bullet.Dir.vertical)
                {
                    vertical = Vertical.down;
                    horizontal = Horizontal.right;
                }
                else
                {
                    vertical = Vertical.up;
                    horizontal = Horizontal.left;
                }
            }
            else
            {
                if (bullet.GetComponent<Bullet>().GetDir() == Bullet.Dir.vertical)
                {
                    vertical = Vertical.up;
                    horizontal = Horizontal.left;
                }
                else
                {
                    vertical = Vertical.down;
                    horizontal = Horizontal.right;
                }
            }
        }

        // Only the first dodge after a deadline doubles speed; the state flag stops repeated
        // dodges from compounding, and Update resets both.
        if (state == State.normal)
        {
            speed *= 2;
            state = State.run;
        }
        // The escape lasts about 0.2 s, then Update picks a new random direction and clears
        // bullet.
        nextAction = Time.time + 0.2f;
    }

    void OnCollisionEnter2D(Collision2D body)
    {
    }
}
