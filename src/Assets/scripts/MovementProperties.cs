/*
 * Holds the movement state (speed, direction, next change time) that movement scripts such as
 * NormalMovement read and write. Each frame it turns the object to face the horizontal move
 * direction.
 */
using UnityEngine;

public class MovementProperties : MonoBehaviour
{
    private GameObject orange;
    public float speed;
    public Vector2 minMaxMoveChangeDuration;
    public float startSpeed;
    public float nextMoveChange;
    public Vector3 moveDirection;
    public GameObject target;

    // Start is called before the first frame update
    void Start()
    {
        orange = GameObject.Find("ornage");
        // startSpeed keeps the initial speed so other scripts can restore it, as NormalMovement
        // does.
        startSpeed = speed;
    }

    // Update is called once per frame
    void Update()
    {
        // The test reduces to moveDirection.x > 0: moving right gives a 180 degree Y rotation, and
        // anything else, including x of 0, gives none.
        if (transform.position.x + moveDirection.x > transform.position.x)
            transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        else
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }
    void TryNotToRapeWalls()
    {

    }
}
