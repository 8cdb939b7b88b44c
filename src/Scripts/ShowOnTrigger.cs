/*
 * Turns this object's SpriteRenderer on while a collider tagged Player is inside its trigger, and
 * off again when that collider leaves.
 */
using UnityEngine;

public class ShowOnTrigger : MonoBehaviour
{
    private SpriteRenderer rend;

    private void Start()
    {
        rend = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D body)
    {
        if (body.tag == "Player")
        {
            rend.enabled = true;
        }
    }

    private void OnTriggerExit2D(Collider2D body)
    {
        if (body.tag == "Player")
        {
            rend.enabled = false;
        }
    }
}
