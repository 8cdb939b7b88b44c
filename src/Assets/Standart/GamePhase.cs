/*
 * Holds a two-state phase, sweet or bloody, that other components can read, set or toggle.
 */
using UnityEngine;

public class GamePhase : MonoBehaviour {

    public Phase phase;

    public enum Phase { sweet, bloody };

    public Phase GetPhase() {
        return phase;
    }

    public void SetPhase(Phase phase) {
        this.phase = phase;
    }

    /// <summary>
    /// Any other value is left unchanged, since only the two named states are handled.
    /// </summary>
    public void SwapPhase() {
        if(phase == Phase.sweet) {
            phase = Phase.bloody;
        }else if(phase == Phase.bloody) {
            phase = Phase.sweet;
        }
    }
    
    // Use this for initialization
    void Start () {
		
	}


}
