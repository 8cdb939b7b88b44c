/*
 * Runs a two-step timed swap. SwapEventInit arms it, Update fires a first swap 0.2 seconds later,
 * then fires a second swap after the stored duration and goes idle. Each swap starts a Glitch,
 * calls SpriteSwapControler.Swap and calls GamePhase.SwapPhase on the same object.
 */
using UnityEngine;

public class MindChangeEvent : MonoBehaviour
{
    private float nextCheckTimer;
    private float duration;

    private State state;
    private void Start()
    {
        state = State.notActive;
    }

    // Update is called once per frame
    void Update()
    {
        // nextCheckTimer holds an absolute Time.time deadline; in the notActive state the switch
        // matches no case and nothing happens.
        if (nextCheckTimer < Time.time)
        {
            switch (state)
            {
                case State.waiting:
                    SwapEvent(duration);
                    break;
                case State.active:
                    ForceSwap(0.2f);
                    state = State.notActive;
                    break;
            }
        }
    }
    public void SwapEventInit(float duration)
    {
        this.duration = duration;
        state = State.waiting;
        nextCheckTimer = Time.time + 0.2f;

    }
    /// <summary>
    /// Update calls this with the stored duration; for example, duration 5 at time 10 schedules the
    /// second swap for time 15.
    /// </summary>
    public void SwapEvent(float duration)
    {
        state = State.active;
        ForceSwap(0.2f);
        nextCheckTimer = Time.time + duration;
    }
    public void ForceSwap(float glitchDur)
    {
        GetComponent<Glitch>().GlitchStart(glitchDur);
        GetComponent<SpriteSwapControler>().Swap();
        GetComponent<GamePhase>().SwapPhase();
    }

    private enum State
    {
        notActive,waiting,active
    }
   
}
