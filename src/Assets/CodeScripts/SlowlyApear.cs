/*
 * Fades a sprite in by raising its SpriteRenderer alpha by speed per second each frame, stopping
 * once alpha reaches 1.
 */
using UnityEngine;

public class SlowlyApear : MonoBehaviour {
    public float speed;
    void Update()
    {
        if(GetComponent<SpriteRenderer>().color.a < 1)
        {
            // Only alpha changes and RGB is kept; speed 0.5 takes alpha 0 to 1 in two seconds.
            GetComponent<SpriteRenderer>().color = new Color(
                GetComponent<SpriteRenderer>().color.r,
                GetComponent<SpriteRenderer>().color.g,
                GetComponent<SpriteRenderer>().color.b,
                GetComponent<SpriteRenderer>().color.a + speed * Time.deltaTime);
        }
    }
}
