/*
 * Damps this object's Rigidbody2D velocity every frame and keeps a rolling history of its recent
 * positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class PseudoCollision : MonoBehaviour {

    float nextCheckTimer;
    List<Vector2> lastPositions = new List<Vector2>();
	// Use this for initialization
	void Start () {
        for (int i = 0; i < 20; i++)
        {
            lastPositions.Add(transform.position);
        }
	}

	// Update is called once per frame
	void Update () {

        if (nextCheckTimer < Time.time)
        {
            // Twenty samples taken 0.1 s apart cover about the last two seconds. Start pre-fills
            // them, so RemoveAt(0) always has an entry.
            lastPositions.RemoveAt(0);
            lastPositions.Add(transform.position);
            nextCheckTimer = Time.time + 0.1f;
        }


        GetComponent<Rigidbody2D>().velocity /= 1.2f + Time.deltaTime;

	}

    void OnCollisionEnter2D(Collision2D body)
    {
        if(body.gameObject.tag == "wall")
        {
        }
    }
}
