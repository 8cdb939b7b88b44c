/*
 * Drives an eye sprite that slides around its parent's position, normally toward the point at
 * distance radius facing the player. Every distraction seconds it may drift to a random point on
 * that circle, or close the eyelid instead. Activate re-enables it and pulls it to the parent's
 * centre for 0.6 s. Update also switches the parent's animation between moving and still states,
 * and reveals the eye once the parent shows sprite "4".
 */
using UnityEngine;

public class EveMidMovement : MonoBehaviour
{
    public float radius;
    public float speed;
    float baseSpeed;
    GameObject player;
    Vector2 basePose;
    Vector2 lastPose;

    float timer;
    public float distraction;


    public float chance;
    bool distracted;
    Vector2 target;

    bool enableReinbowChange;
    public GameObject eyelid;
    bool fast;

    void Start()
    {
        enableReinbowChange = true;
        player = GameObject.Find("player");
        basePose = transform.position;
        baseSpeed = speed;
    }
    public void Activate()
    {
        enabled = true;
        // For 0.6 s the eye heads to the parent's centre; once the timer check in Update runs,
        // distracted is cleared.
        timer = Time.time + 0.6f;
        distracted = true;

        target = transform.parent.position;

        GetComponent<DepthColoringActivateor>().Activate(2f);
        transform.parent.GetChild(1).GetComponent<DepthColoringActivateor>().Activate(2f);
    }
    void Update()
    {
        // Recorded before moving so the speed check below compares this frame's start and end
        // positions.
        lastPose = transform.position;

        if (distracted)
        {
            transform.position = Vector2.MoveTowards(transform.position, target, speed * Time.deltaTime);
        }
        else
        {
            // Example: parent at (0,0), player at (3,4), radius 0.5 gives target (0.3,0.4); if the
            // player sits on the parent, the normalized zero vector makes the target the centre.
            transform.position = Vector2.MoveTowards(transform.position, (Vector2)transform.parent.position + ((Vector2)player.transform.position - (Vector2)transform.parent.position).normalized * radius, speed * Time.deltaTime);
        }

        if (GetComponent<SpriteRenderer>().enabled)
        {
            // The fast flag makes each animation play only once per change, not every frame.
            if (!fast)
            {
                if (Vector2.Distance(transform.position, lastPose) > 0.001f)
                {
                    transform.parent.GetComponent<Animator>().Play("eye slow fast");
                    fast = true;
                }
            }
            else
            {
                if (Vector2.Distance(transform.position, lastPose) < 0.001f)
                {
                    transform.parent.GetComponent<Animator>().Play("eye slow 0");
                    fast = false;
                }
            }
        }





        if (timer < Time.time)
        {
            distracted = false;

            timer = Time.time + distraction;
            speed = baseSpeed;
            // Random.Range(int,int) gives 0..99, so chance is a percentage, then Random.Range(0,2)
            // splits the hit 50/50.
            if (Random.Range(0, 100) < chance)
            {
                if (Random.Range(0, 2) < 1)
                {
                    float angle = Random.Range(0, 2 * Mathf.PI);
                    // Angle is in radians; Sin for x and Cos for y still land on the circle.
                    target = (Vector2)transform.parent.position + new Vector2(Mathf.Sin(angle), Mathf.Cos(angle)) * radius;
                    distracted = true;
                }
                else
                {
                    eyelid.GetComponent<SpriteRenderer>().enabled = true;
                    eyelid.GetComponent<Animator>().Play("eye closing");
                    // Postpones the next decision by one extra second while the eyelid closes.
                    timer += 1;
                }
            }
        }


        // enableReinbowChange makes this a one-shot switch.
        if (enableReinbowChange && transform.parent.GetComponent<SpriteRenderer>().sprite.name == "4")
        {
            GetComponent<SpriteRenderer>().enabled = true;
            GetComponent<Animator>().Play("eye mid");
            enableReinbowChange = false;
        }

        // Assigning Vector2 positions above zeroes z, so z is restored to one below the parent's
        // every frame.
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.parent.position.z - 1);
    }
}
