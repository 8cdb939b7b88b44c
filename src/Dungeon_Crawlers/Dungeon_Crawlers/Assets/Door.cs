/*
 * Marks a doorway with one of four directions. When the Player enters it while MainGameLoop on the
 * object named orange is in the room phase, the door hands its direction over as
 * walkingIntoMapDirection.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public enum Dir
    {
        up, down, right, left
    }
    public Dir dir;


    GameObject orange;


    public Vector2 GetDirection()
    {
        switch (dir)
        {
            case Dir.up:
                return new Vector2(0, 1);
            case Dir.down:
                return new Vector2(0, -1);
            case Dir.right:
                return new Vector2(1, 0);
            case Dir.left:
                return new Vector2(-1, 0);
        }
        // Reached only if dir holds a value outside the four named members.
        return new Vector2(0, 0);
    }

    void Start()
    {
        orange = GameObject.Find("orange");
    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D body)
    {
        if (body.tag == "Player")
        {
            if (orange.GetComponent<MainGameLoop>().phase == MainGameLoop.Phase.room)
            {
                orange.GetComponent<MainGameLoop>().walkingIntoMapDirection = dir;
            }
        }
    }
}
