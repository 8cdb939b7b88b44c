/*
 * Toggles an entrance between a visible sprite and an active trigger, and opens the blocking
 * collider coll only while the player is inside that trigger.
 */
using UnityEngine;

public class PlayGroundEntrance : MonoBehaviour {
    public SpriteRenderer enter;
    public BoxCollider2D coll;

    public void TurnIt(bool on)
    {
        enter.enabled = !on;
        enter.GetComponent<DepthColoring>().enabled = !on;
        // Re-arms coll on every toggle.
        coll.enabled = true;
        GetComponent<BoxCollider2D>().enabled = on;
    }

    void OnTriggerEnter2D(Collider2D body)
    {
        if (body.tag == "Player")
        {
            coll.enabled = false;
        }
    }

    void OnTriggerExit2D(Collider2D body)
    {
        if (body.tag == "Player")
        {
            coll.enabled = true;
        }
    }
}
