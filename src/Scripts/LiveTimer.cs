/*
 * Keeps an object for liveTime seconds, then removes its DepthColoring and fades its sprite alpha
 * each frame. It destroys the object once alpha reaches 0.1, or at once if there is no
 * SpriteRenderer.
 */
using UnityEngine;

public class LiveTimer : MonoBehaviour {
    public float liveTime;
    public float disapearSpeed;
    bool startDisapiring;
	// Use this for initialization
	void Start () {
        // Turns the duration into an absolute deadline, so after Start liveTime holds a time
        // stamp.
        liveTime = Time.time + liveTime;
    }
	
	// Update is called once per frame
	void Update () {
        if (!startDisapiring)
        {
            if (liveTime < Time.time)
            {
                startDisapiring = true;
                Destroy(GetComponent<DepthColoring>());
            }
                
        }
        else
        {
            if (GetComponent<SpriteRenderer>())
            {
                Color c = GetComponent<SpriteRenderer>().color;
                if (c.a <= 0.1f)
                    Destroy(gameObject);
                // The fade rate is at least 0.1 alpha per second, even when disapearSpeed is zero.
                GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, c.a - Time.deltaTime *(0.1f+disapearSpeed));
            }
            else
                Destroy(gameObject);
        }
	}
}
