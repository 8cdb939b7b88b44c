/*
 * Moves this object one 2-unit grid step at a time: MoveInit takes a direction only while waiting
 * and past waitTimer, Update steps toward the target, and on arrival the position is stored and
 * MainGameLoop.Swap runs on the orange object.
 */
using UnityEngine;

public class MapMovement : MonoBehaviour
{
    GameObject orange;
    public float speed;
    public Vector2 currentPose, moveVec;
    public State state;
    public float waitTimer;//жди поки за камерой не побегут мобы
    public enum State
    {
        waiting,
        moveing
    }
    void Start()
    {
        orange = GameObject.Find("orange");
        currentPose = transform.position;
    }
    
    // Update is called once per frame
    void Update()
    {
        if(waitTimer<Time.time)
        switch (state)
        {
            case State.moveing:
                Move(moveVec);
                break;
        }
    }
    public void MoveInit(Vector2 dir)
    {
        if (waitTimer < Time.time)
            if (state == State.waiting)
            {
                state = State.moveing;
                moveVec = dir;
            }
    }
    void Move(Vector2 dir)
    {
        transform.position = Vector2.MoveTowards(transform.position, currentPose + dir * 2, speed * Time.deltaTime);
        // The exact comparison works because MoveTowards returns the target itself once it is
        // within one step.
        if ((Vector2)transform.position == currentPose + dir * 2)
        {
            currentPose = transform.position;
            state = State.waiting;
            moveVec = new Vector2(0, 0);
            orange.GetComponent<MainGameLoop>().Swap();
        }
    }
}
