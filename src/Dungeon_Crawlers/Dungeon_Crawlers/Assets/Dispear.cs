/*
 * Lowers the sprite's alpha by one per second until it is no longer above zero, so an opaque
 * sprite fades in about a second.
 */
using UnityEngine;

public class Dispear : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        if (GetComponent<SpriteRenderer>().color.a > 0)
        {
            Color c = GetComponent<SpriteRenderer>().color;
            GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, c.a - Time.deltaTime * 1);
        }
    }
}
