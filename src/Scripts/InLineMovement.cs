/*
 * Moves a Rigidbody2D along one direction and sometimes switches to the complementary direction,
 * with a MovementProperties component as shared state. Its nextMoveChange decides when the next
 * decision is made. Its target picks between chasing and wandering, its speed scales the velocity,
 * and moveDirection receives the result. A line change is a short burst sped up by
 * changeLineSpeed, and the next decision undoes it. Hitting a wall-tagged object reverses
 * direction at once.
 */
using UnityEngine;

public class InLineMovement : MonoBehaviour {
    public Vector2 lineVec;
    public Vector2 currentLineVec;
    public float speed;
    public float currentSpeed;
    public float changeLineSpeed;
    MovementProperties prop;
    public float changeLineIntensity;
    float lineChangeTimer;
    public enum State{normal,lineChange}
    public State state;

    void Start () {
        prop = GetComponent<MovementProperties>();
        // A MovementProperties component is needed on the same object, and the first decision
        // comes 0.1 s after Start.
        prop.nextMoveChange = Time.time + 0.1f;
        currentSpeed = speed;
        currentLineVec = lineVec;
    }

	// Update is called once per frame
	void Update () {
        if (prop.nextMoveChange < Time.time)
        {
            if (state == State.lineChange)
            { 
                // Divides out the changeLineSpeed boost applied when the burst began, then returns
                // to lineVec.
                currentSpeed /= changeLineSpeed;
                currentLineVec = lineVec;
                state = State.normal;
            }
            if (prop.target)
            {
                if (lineChangeTimer < Time.time)
                {
                    // Complementary line: lineVec (1,0) gives (0,1), so horizontal travel becomes
                    // vertical.
                    currentLineVec = new Vector2(1 - lineVec.x, 1 - lineVec.y);
                    if (prop.target.transform.position.y < transform.position.y)
                        currentSpeed = -speed;
                    else
                        currentSpeed = speed;
                    // Burst length is 1.5/changeLineSpeed/prop.speed seconds, e.g. 1.5/3/0.5 = 1
                    // s.
                    prop.nextMoveChange = Time.time + 1.5f / changeLineSpeed / prop.speed;
                    currentSpeed *= changeLineSpeed;
                    state = State.lineChange;
                    // The next chase line change falls randomly within the vertical gap divided by
                    // changeLineIntensity, e.g. a gap of 4 with intensity 2 gives 0–2 s. A zero
                    // gap makes it due at once.
                    lineChangeTimer = Time.time + 
                    UnityEngine.Random.Range(0,Mathf.Abs(transform.position.y - prop.target.transform.position.y)/changeLineIntensity);
                    
                }
                else
                {
                    // Between line changes, the sign of the speed points toward the target's x.
                    if (prop.target.transform.position.x < transform.position.x)
                        currentSpeed = -speed;
                    else
                        currentSpeed = speed;
                }
            }
            else
            {
                // The integer Range(0, 2) yields 0 or 1, so reversing and starting a burst each
                // have independent even odds.
                if (UnityEngine.Random.Range(0, 2) < 1)
                {
                    currentSpeed = -currentSpeed;
                }
                if (UnityEngine.Random.Range(0, 2) < 1)
                {
                    currentLineVec = new Vector2(1 - lineVec.x, 1 - lineVec.y);
                    state = State.lineChange;
                    currentSpeed *= changeLineSpeed;
                    prop.nextMoveChange = Time.time + 0.3f / changeLineSpeed;
                    
                }
                
            }
            prop.moveDirection = currentLineVec * prop.speed * currentSpeed;
            GetComponent<Rigidbody2D>().velocity = prop.moveDirection;
            
            // A later time set above is kept; otherwise the next decision comes within a random
            // 0–1 s.
            if(prop.nextMoveChange<Time.time)
                prop.nextMoveChange = Time.time + UnityEngine.Random.Range(0, 1f);
        }
    }
    void OnCollisionEnter2D(Collision2D body) {
    if (body.gameObject.tag=="wall")
        {
            // Reverses along the current line and applies the new velocity right away, without
            // waiting for the next decision.
            currentSpeed = -currentSpeed;
            prop.moveDirection = currentLineVec * prop.speed * currentSpeed;
            GetComponent<Rigidbody2D>().velocity = prop.moveDirection;
        }
    }
}
