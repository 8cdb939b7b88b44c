/*
 * Reveals a sheep hidden in a bush. Trigger shows it, plays the appear animation and enables this
 * component for a set duration. While enabled, Update nudges the object upward, then hands control
 * to SheepMovement and disables itself.
 */
using UnityEngine;

public class SheepBush : MonoBehaviour {
    public GameObject sheep;
    public float duration;
    public float speed;
    float timer;
    float moveTimer;
    public void Trigger()
    {
        sheep.GetComponent<SpriteRenderer>().enabled = true;
        sheep.GetComponent<DepthColoring>().enabled = true;
        sheep.GetComponent<Animator>().Play("sheep bush appear");
        timer = Time.time + duration;
        this.enabled = true;
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (moveTimer < Time.time)
        {
            // The object rises by speed units in steps taken every 0.3 seconds, rather than
            // smoothly each frame.
            transform.position+= new Vector3(0, 1, 0) * speed;
            moveTimer = Time.time + 0.3f;
        }
       if (timer < Time.time)
        {
            GetComponent<SheepMovement>().enabled = true;
            // Assigning only FreezeRotation replaces any other constraints, which frees the body's
            // position for SheepMovement.
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
            this.enabled = false;
        }
	}
}
