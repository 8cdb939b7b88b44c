/*
 * Makes an object flicker. Its sprite colour shifts at random on a fixed interval, and at random
 * intervals it triggers the Glitch on "orange". After Activate, the first glitch check past the
 * seven-second end restores white and removes the component.
 */
using UnityEngine;

public class ObjectGlitch : MonoBehaviour
{
    private Glitch glitch;
    private float nextColorChangeTimer;
    public float colorChangeInensity;
    private float nextGlitchTimer;
    private float endTimer;
    // Start is called before the first frame update
    void Start()
    {
        glitch = GameObject.Find("orange").GetComponent<Glitch>();
    }

    // Update is called once per frame
    void Update()
    {
        // Without Activate, both timers are 0, so the first Update fires a glitch and at once
        // removes the component.
        if (nextGlitchTimer < Time.time)
        {
            glitch.GlitchStart(Random.Range(0.1f, 0.5f));
            nextGlitchTimer = Time.time + Random.Range(0.5f, 6);
            if (endTimer < Time.time)
            {
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                Destroy(this);
            }

        }
        if (nextColorChangeTimer < Time.time)
        {
            // The random offsets add up over time; alpha stays unchanged.
            GetComponent<SpriteRenderer>().color += new Color(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), 0);
            nextColorChangeTimer = Time.time + colorChangeInensity;
        }
    }
    public void Activate()
    {
        glitch.GlitchStart(0.25f);
        endTimer = Time.time + 7;
        nextGlitchTimer = Time.time + 2;
    }

}
