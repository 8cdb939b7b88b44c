/*
 * Makes this object take as its MovementProperties target any tagged collider staying in its
 * trigger, choosing among the listed bait tags by their order in the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class FollowMovement : MonoBehaviour {

    MovementProperties prop;
    public List<float> speed;
    public List<string> baits;

    // Use this for initialization
    void Start () {
        prop = GetComponent<MovementProperties>();
	}
	
	// Update is called once per frame
	void Update () {
        if (prop.target && Vector2.Distance(transform.position, prop.target.transform.position) > 10) {
        }
	}

    void OnTriggerStay2D(Collider2D body) {
        // This runs every physics step while the collider stays inside, so a better bait entering
        // later can still take over the target.
        if (IsABait(body.gameObject.tag)) {
            prop.target = body.gameObject;
        }
    }

    /// <summary>
    /// baits and speed are parallel lists. Earlier entries win: with baits [a, b], a current target
    /// tagged a blocks b, but one tagged b gives way to a. A match also sets prop.speed as a side
    /// effect.
    /// </summary>
    public bool IsABait(string bait) {
        for (int i = 0; i < baits.Count; i++) {
            if (prop.target && baits[i] == prop.target.tag) {
                return false;
            }
            if (bait == baits[i]) {
                prop.speed = speed[i];
                return true;
            }
        }
        return false;
    }
}
