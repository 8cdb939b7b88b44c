/*
 * When the Player enters this trigger and the parent has the charge skill, launches the parent
 * toward the player and plays a jump animation, writing the launch into the parent's
 * MovementProperties and velocity.
 */
using UnityEngine;

public class DrawToThings : MonoBehaviour
{
    public string jumpAnimName;
    public bool active;
    public float speed;
    FollowMovement follow;
    MovementProperties prop;
    GameObject orange;

    void Start()
    {
        follow = transform.parent.GetComponent<FollowMovement>();
        prop = transform.parent.GetComponent<MovementProperties>();
        orange = GameObject.Find("orange");
    }

    void OnTriggerEnter2D(Collider2D body)
    {
        if (body.tag == "Player")
        {
            if (transform.parent.GetComponent<Skills>().DoesItHaveSkill(Skills.SkillName.charge))
            {
                // The offset is not normalized, so launch speed grows with distance: offset (2,0),
                // prop.speed 3 and speed 1.5 give (9,0).
                prop.moveDirection = (body.transform.position - transform.parent.position) * prop.speed * speed;
                prop.nextMoveChange = Time.time + 0.5f;
                transform.parent.GetComponent<Rigidbody2D>().velocity = prop.moveDirection;
                transform.parent.GetChild(1).GetComponent<Animator>().Play(jumpAnimName);
            }
        }
    }
}
