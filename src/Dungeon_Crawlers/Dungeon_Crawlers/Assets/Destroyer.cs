/*
 * Destroys any object that collides with this one, leaving this object in place.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D body)
    {
        Destroy(body.gameObject);
    }


}
