/*
 * Shows the sprites of colliders entering this trigger and hides them on exit, so only objects
 * inside its area are drawn.
 */
using UnityEngine;

public class RenderOptimalization : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D body)
    {
        // Colliders without a SpriteRenderer are ignored.
        if (body.GetComponent<SpriteRenderer>())
        {
            body.GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    void OnTriggerExit2D(Collider2D body)
    {
        if (body.GetComponent<SpriteRenderer>())
        {
            body.GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
