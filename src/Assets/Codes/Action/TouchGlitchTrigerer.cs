/*
 * While active is true, destroys any object that collides with this one; Start caches the Glitch
 * component on "orange".
 */
using UnityEngine;

public class TouchGlitchTrigerer : MonoBehaviour {

    Glitch glitch;

    public bool active;
	// Use this for initialization
	void Start () {
        glitch = GameObject.Find("orange").GetComponent<Glitch>();
	}


    void OnCollisionEnter2D(Collision2D body)
    {
        if (active)
        {
            Destroy(body.gameObject);
        }
    }
}
