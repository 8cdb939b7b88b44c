/*
 * Stores in hover the object whose 2D collider lies under the mouse, or null, and re-checks at
 * most once per timerDur seconds.
 */
using UnityEngine;

public class HoverObjHolder : MonoBehaviour {
    public GameObject hover;
    float timer;
    public float timerDur;
    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    if(timer<Time.time)
        {
            // A zero direction makes the raycast a point test at the cursor.
            RaycastHit2D hit =  Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit) {
                hover = hit.collider.gameObject;
            } else {
                hover = null;
            }
            timer = Time.time + timerDur;
        }
	}
}
