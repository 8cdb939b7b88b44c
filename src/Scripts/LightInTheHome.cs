/*
 * Flickers a sprite's brightness by stepping darkValue by speed at random intervals and painting
 * the sprite the matching grey.
 */
using UnityEngine;

public class LightInTheHome : MonoBehaviour {
    SpriteRenderer rend;
    public float darkValue;
    float nextValueChange;
    public Vector2 nextValueDuration;
    float nextDirectionChange;
    public Vector2 nextDirectionChangeDuration;
    int changeDiretion;
    public float speed;
    // Use this for initialization
    void Start () {
        rend = GetComponent<SpriteRenderer>();
        darkValue = 0.3f;
        changeDiretion = 1;
    }
	
	// Update is called once per frame
	void Update () {
        if (nextValueChange<Time.time)
        {
            darkValue += changeDiretion * speed;
            rend.color = new Color(1 - darkValue, 1 - darkValue, 1 - darkValue, 1);
            nextValueChange = Time.time + Random.Range(nextValueDuration.x, nextValueDuration.y);
        }
        // Leaving the 0 to 0.3 range flips the direction and steps back once, and the colour
        // catches up at the next timed change.
        if (darkValue > 0.3f||darkValue<0)
        {
            changeDiretion = -changeDiretion;
            darkValue += changeDiretion * speed;
        }
    }
}
