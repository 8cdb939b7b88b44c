/*
 * Plays a timed glitch. GlitchStart plays sound 26 on the camera's AudioSourcer, glitches
 * DepthColoringHolder and fills the view with a grid of boxes. While glitched, Update runs every
 * 0.1 s, scattering boxes across columns and punching holes in the grid; after the duration it
 * removes the glitch and destroys every box. ScreenGlich separately shifts every holder thing
 * sideways by rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class Glitch : MonoBehaviour {

    public enum State { normal, glitched };
    public State state;
    public GameObject[] glitchBoxesPrefs;
    

    public List<GameObject> glitchBoxes;
    Color color;
    public float nextTime;
    public GameObject camera;

    // Use this for initialization
    void Start () {
        state = State.normal;
        glitchBoxes = new List<GameObject>();
        // Opaque black is the starting tint, and it drifts as rows are spawned.
        color = new Color(0, 0, 0, 1);
	}
	
	// Update is called once per frame
	void Update () {
		// glicthTimer limits the glitch work to once every 0.1 seconds.
		if(glicthTimer < Time.time) {
            if (state == State.glitched) {
                if (nextTime < Time.time) {
                    GetComponent<DepthColoringHolder>().UnGlitch();
                    state = State.normal;
                    GlitchBoxesDestroy();
                } else {
                    GLitchBoxesTransform();
                    GlitchBoxesBreak(Random.Range(0, glitchBoxes.Count));
                }
            }
            glicthTimer = Time.time + 0.1f; 
        }
	}
    float glicthTimer;
    float glitchDuration;

    public void GlitchStart(float duration) {
        GetComponent<MainGameLoop>().camera.GetComponent<AudioSourcer>().Play(26);
        GetComponent<DepthColoringHolder>().Glitch(duration);
        state = State.glitched;
        nextTime = Time.time + duration;
        glitchDuration = duration;
        GlitchBoxesSpawn();
    }

    void ScreenGlich(bool start) {
        EverythingHolder holder = GameObject.Find("orange").GetComponent<EverythingHolder>();
        for (int i = 0; i < holder.things.Count; i++) {
            try {
                // Rows are picked by rounded y: with start true, rows whose value is divisible by
                // 4 move +4 in x and the others −4; false applies the opposite shift and undoes
                // it.
                int roundedY = (int)(holder.things[i].transform.position.y + 0.5f);
                float xshift = 4;
                if (roundedY % 4 == 0) {
                    holder.things[i].transform.position += new Vector3((start) ? xshift : -xshift, 0);
                } else {
                    holder.things[i].transform.position -= new Vector3((start) ? xshift : -xshift, 0);
                }
            }catch {
                
            }
        }

        if (start) {
            GlitchBoxesSpawn();
        }

    }

    void GLitchBoxesTransform() {
        for (int i = 0; i < glitchBoxes.Count; i++) {
            // Each box snaps to the camera's x minus 15.5 plus an even offset from 0 to 32, so it
            // lands in one of the 17 grid columns and keeps its y.
            glitchBoxes[i].transform.position = new Vector3(camera.transform.position.x - 15.5f+Random.Range(0,17)*2, glitchBoxes[i].transform.position.y, glitchBoxes[i].transform.position.z);
        }
    }

    void GlitchBoxesSpawn() {
        for (int j = 0; j < 25; j++) {
            for (int i = 0; i < 17; i++) {
                // 25 rows by 17 columns makes 425 boxes, spaced 2 apart from 15.5 left of the
                // camera. Rows sit 1 apart from 11.5 above it, each dropped by up to 0.9, at z
                // +17.
                GameObject box = GameObject.Instantiate(glitchBoxesPrefs[0], camera.transform.position + new Vector3(-15.5f + i * 2, 11.5f - j - Random.Range(0f, 0.9f), 17), Quaternion.identity);
                // Odd rows take the current tint, and even rows keep the prefab's colour.
                if (j % 2 != 0) {
                    box.GetComponent<SpriteRenderer>().color = color;
                }
                glitchBoxes.Add(box);
            }
            // Each row has a 1 in 100 chance to reset the tint to black, and then each channel
            // drifts by up to ±0.1.
            if (Random.Range(0, 100) == 1) {
                color = new Color(0, 0, 0, 1);
            }
            color += new Color(Random.Range(-10f, 10f) / 100, Random.Range(-10f, 10f) / 100, Random.Range(-10f, 10f) / 100, 0);
        }
        for (int i = 0; i < 5; i++) {
            GlitchBoxesBreak(Random.Range(0, glitchBoxes.Count));
        }
    }

    void GlitchBoxesDestroy() {
        for (int i = 0; i < glitchBoxes.Count; i++) {
            Destroy(glitchBoxes[i]);
        }
        glitchBoxes.Clear();
    }

    void GlitchBoxesBreak(int index) {
        try {
            // Each call removes one box and then may recurse to a random neighbour 1 or 30 entries
            // away. Because RemoveAt shifts the list, index + 1 reaches the box that was two past
            // the removed one. The chain stops when an index falls out of range and the catch ends
            // it.
            Destroy(glitchBoxes[index]);
            glitchBoxes.RemoveAt(index);
            switch (Random.Range(0, 4)) {
                case 0: GlitchBoxesBreak(index + 1); break;
                case 1: GlitchBoxesBreak(index - 1); break;
                case 2: GlitchBoxesBreak(index + 30); break;
                case 3: GlitchBoxesBreak(index - 30); break;
            }
        }
        catch {
            
        }
    }
}
