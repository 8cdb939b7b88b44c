/*
 * Sets its own z from its y, then moves each solid body in its trigger just below or above that z,
 * depending on which side of the tree it stands.
 */
using UnityEngine;

public class Tree : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // z = -9 + y/100, so y = 200 gives z = -7.
        transform.position = new Vector3(transform.position.x, transform.position.y, -9 + transform.position.y / 100);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnTriggerStay2D(Collider2D body)
    {
        // Only non-trigger colliders are reordered, and each needs an Ordering component.
        if (!body.isTrigger)
        {
            if (body.transform.position.y < transform.position.y)
            {
                body.gameObject.GetComponent<Ordering>().currentZ = transform.position.z - 0.001f;
            }
            else
            {
                body.gameObject.GetComponent<Ordering>().currentZ = transform.position.z + 0.001f;
            }
        }
    }

    void OnTriggerExit2D(Collider2D body)
    {
    }
}
