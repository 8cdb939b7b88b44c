/*
 * Blinks a sprite by flipping its renderer every `speed` seconds while the component is enabled;
 * Activate shows or hides the sprite and starts or stops the blinking together.
 */
using UnityEngine;

public class FlashingIcon : MonoBehaviour {

    float nextChangeTimer;
    public float speed;
    SpriteRenderer render;

    public void Activate(bool active) {
        GetComponent<SpriteRenderer>().enabled = active;
        enabled = active;
    }

    // Use this for initialization
    void Start () {
        render = GetComponent<SpriteRenderer>();
    }
	
	// Update is called once per frame
	void Update () {
        // nextChangeTimer starts at 0, so the first Update toggles straight away.
        if (nextChangeTimer < Time.time) {
            render.enabled = !render.enabled;
            nextChangeTimer = Time.time + speed;
        }
	}
}
