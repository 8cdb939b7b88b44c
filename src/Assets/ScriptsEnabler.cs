/*
 * Holds back a group of components until a random delay has passed, then switches them all on
 * together. Start hides the depth colouring and sprite renderers. The first Update after the delay
 * enables the executioners, depth colouring, renderers, animators and eye movement, and starts
 * each animator on its animation. It then removes itself, so this happens only once.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptsEnabler : MonoBehaviour {

    public List<DepthColoring> depths;
    public List<SpriteRenderer> renders;
    public List<Animator> animators;
    public List<string> animations;
    public List<EnemyExeciutioner> execs;
    public EveMidMovement eyeMov;

    float timer;
    public float timerDur;
// Use this for initialization
	void Start ()
    {
        // The delay is a random float from 0 up to timerDur. For example, with timerDur 2 at time
        // 5, the components switch on at some point between 5 and 7.
        timer = Time.time + Random.Range(0,timerDur);
        foreach (DepthColoring depth in depths)
        {
            depth.enabled = false;
        }
        foreach (SpriteRenderer render in renders)
        {
            render.enabled = false;
        }
	}
	
	// Update is called once per frame
	void Update () {
	    if (Time.time > timer)
        {
            foreach (EnemyExeciutioner exec in execs)
            {
                exec.enabled=true;
            }
            foreach (DepthColoring depth in depths)
            {
                depth.enabled = true;
            }
            foreach (SpriteRenderer render in renders)
            {
                render.enabled = true;
            }
            // The animators and animations lists are paired by index, so animations needs at least
            // as many entries as animators.
            for (int i = 0; i < animators.Count; i++)
            {
                animators[i].enabled = true;
                animators[i].Play(animations[i]);
            }
            eyeMov.enabled = true;
            Destroy(this);
        }
	}
}
