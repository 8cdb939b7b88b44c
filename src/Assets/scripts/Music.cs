/*
 * Plays background clips through the AudioSource. ChangeClip either switches at once or, with
 * smoothing, stores a pending clip that Update fades into by lowering the volume in steps. When
 * nothing is playing, Update starts a random clip. Stop(true) halts playback and disables the
 * component, which stops Update and makes ChangeClip return early.
 */
using System.Collections.Generic;
using UnityEngine;

public class Music : MonoBehaviour
{
    public enum State
    {
        plaing,changing
    }
    State state;
    public List<AudioClip> clips;
    private AudioClip currentClip;
    private float timer;
    public float timerDuration;
    public void ChangeClip(int num, bool smoothing)
    {
        // While disabled, requests are dropped, not queued.
        if (!enabled)
            return;
        if (smoothing)
        {
            currentClip = clips[num];
            state = State.changing;
        }
        else
        {
            GetComponent<AudioSource>().clip = clips[num];
            GetComponent<AudioSource>().Play();
        }
    }
    public void ChangeClip(AudioClip clip, bool smoothing)
    {
        if (!enabled)
            return;
        if (smoothing)
        {
            currentClip = clip;
            state = State.changing;
        }
        else
        {
            GetComponent<AudioSource>().clip = clip;
            GetComponent<AudioSource>().Play();
        }
    }
    private void ChangeToRandom()
    {
        if (!enabled)
            return;
       
        GetComponent<AudioSource>().clip = clips[Random.Range(0, clips.Count)];
        GetComponent<AudioSource>().Play();

    }
    // Start is called before the first frame update
    void Start()
    {
        // clips must be non-empty; clip 0 starts at once.
        ChangeClip(0, false);
    }
    public void Stop(bool stop)
    {
        if (stop)
        {
            GetComponent<AudioSource>().Stop();
            enabled = false;
        }
        else
        {
            GetComponent<AudioSource>().Play();
            enabled = true;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Each step lowers the volume by 0.01 every timerDuration seconds, so a fade from 1 takes
        // about 100 steps; with timerDuration 0.02 that is about two seconds. Then the volume
        // returns to 1 and the pending clip starts.
        if (state == State.changing && timer < Time.time)
        {
            GetComponent<AudioSource>().volume -= 0.01f;
            timer = Time.time + timerDuration;
            if (GetComponent<AudioSource>().volume == 0)
            {
                state = State.plaing;
                GetComponent<AudioSource>().volume = 1;
                GetComponent<AudioSource>().clip = currentClip;
                GetComponent<AudioSource>().Play();
            }
        }
        // This check also runs during a fade: if the current clip ends early, a random clip starts
        // while the fade goes on.
        if (!GetComponent<AudioSource>().isPlaying)
            ChangeToRandom();
        // Space requests a smooth change to a random clip.
        if (Input.GetKeyDown(KeyCode.Space))
            ChangeClip(Random.Range(0, clips.Count), true);
    }
}
