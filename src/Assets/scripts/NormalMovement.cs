/*
 * Moves a Rigidbody2D in random directions through the shared MovementProperties. While active, it
 * picks a new direction at random intervals and resets the speed; hitting a wall forces a new
 * pick.
 */
using UnityEngine;

public class NormalMovement : MonoBehaviour
{
    private MovementProperties prop;
    public Vector2 minMaxMoveChangeDuration;
    public bool active;
    // Start is called before the first frame update
    void Start()
    {
        prop = GetComponent<MovementProperties>();
        // A zero upper bound means no range of its own was set, so the range from
        // MovementProperties is used.
        if (minMaxMoveChangeDuration.y == 0)
            minMaxMoveChangeDuration = prop.minMaxMoveChangeDuration;
    }

    // Update is called once per frame
    void Update()
    {
        if (active && prop.nextMoveChange < Time.time)
        {
            RandomizeMoveDirection();
            prop.nextMoveChange = Time.time + Random.Range(minMaxMoveChangeDuration.x, minMaxMoveChangeDuration.y);
            prop.speed = prop.startSpeed;
        }
        // Velocity is set every frame even when inactive, so it follows whatever moveDirection and
        // speed hold.
        GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
        // The normalized vector still includes the z of -5 before the Vector2 conversion drops it,
        // so the planar speed is a bit under speed; for a direction of (0,10,-5) it is about 0.89
        // of speed.
        GetComponent<Rigidbody2D>().velocity = prop.moveDirection.normalized * prop.speed;
    }
    public void RandomizeMoveDirection()
    {
        prop.moveDirection = new Vector3(Random.Range(-100, 100), Random.Range(-100, 100), -5.0f);
    }
    private void OnCollisionEnter2D(Collision2D body)
    {
        if (body.gameObject.tag == "wall")
            prop.nextMoveChange = 0;
    }



}
