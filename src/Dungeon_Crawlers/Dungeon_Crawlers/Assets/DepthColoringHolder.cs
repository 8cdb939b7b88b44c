/*
 * Drives glitch effects across a list of DepthColoring entries from the player's senity value and
 * the current phase. Each Update, once senity is below 70 and the timer has passed, it rolls
 * either to glitch random entries through SenityGlitch or to wait longer. It then runs the phase:
 * glitch randomly glitches entries each frame, and party waits for its timer, sets every entry to
 * fade dark and returns to normal.
 */
using System.Collections.Generic;
using UnityEngine;

public class DepthColoringHolder : MonoBehaviour

{
    public enum Phase
    {
        normal,
        glitch,
        party,
    }




    public Color glitchColoring;
    public Phase phase;

    public List<DepthColoring> dc;

    float glitchDuration;
    float partyTimer;
    float senityGlitchTimer;
    public bool dark;

    GameObject player;






    private void Start()
    {
        player = GameObject.Find("player");
    }
    public void FadeIntoDark()
    {
        for (int i = 0; i < dc.Count; i++)
        {
            // Negating the shader speed reverses each entry's fade, and dark toggles with it, so
            // two calls restore the start.
            dc[i].startUpShaderSpeed = -dc[i].startUpShaderSpeed;
        }
        dark = !dark;
    }


    public void Glitch(float duration)
    {
        phase = Phase.glitch;
        // Not a countdown; it scales the per-frame chance in the glitch phase.
        glitchDuration = duration;
        // Each channel is in [-1,1] divided by 4, so the tint stays within ±0.25 with zero alpha.
        glitchColoring = new Color(Random.Range(-1,1f), Random.Range(-1, 1f), Random.Range(-1, 1f), 0) / 4f;
    }
    public void UnGlitch()
    {
        phase = Phase.normal;
        for (int i = 0; i < dc.Count; i++)
        {
            dc[i].UnGlitch();
        }
        glitchColoring = new Color(0, 0, 0, 0);
    }

    public void PartyTime(float duration)
    {
        for (int x = 0; x < dc.Count; x++)
        {
            dc[x].Glitch(1000);
        }
        partyTimer = Time.time + duration;
        phase = Phase.party;
    }

    public void SenityGlitch()
    {
        // Glitch length runs from 0.2 to 5 plus a tenth of the missing senity: senity 40 gives an
        // upper bound of 11.
        dc[Random.Range(0, dc.Count)].Glitch(Random.Range(0.2f, 5 + (100 - player.GetComponent<PlayerNeeds>().senity) / 10));

        if (player.GetComponent<PlayerNeeds>().senity < 10)
        {
            if (Random.Range(0, 1000) < 1 )
            {
                glitchColoring = new Color(Random.Range(-1, 1f), Random.Range(-1, 1f), Random.Range(-1, 1f), 0) / 4f;
            }
        }
        else
        {
            glitchColoring = new Color(0, 0, 0, 0) / 4f;
        }
    }



    void Update()
    {
        if (player)
        {
            if (player.GetComponent<PlayerNeeds>().senity < 70)
            {
                if (senityGlitchTimer < Time.time)
                {
                    // senity is halved before subtracting: senity 40 gives 80, an 80-in-100
                    // chance.
                    if (Random.Range(0, 100) < (100 - player.GetComponent<PlayerNeeds>().senity / 2))
                    {
                        // With senity 40 and 339 entries: 80 / 10 = 8, then 8 * 339 / 339 = 8
                        // calls.
                        for (int x = 0; x < ((100 - player.GetComponent<PlayerNeeds>().senity / 2) / 10) * dc.Count / 339; x++)
                        {
                            SenityGlitch();

                        }
                        senityGlitchTimer = Time.time + Random.Range(0, 1f);
                    }
                    else
                    {
                        senityGlitchTimer = Time.time + Random.Range(player.GetComponent<PlayerNeeds>().senity / 80 / 5, player.GetComponent<PlayerNeeds>().senity / 80 * 10 + 30);
                        if (player.GetComponent<PlayerNeeds>().senity < 30)
                        {
                            // Below 30 senity, a failed roll also clears all glitches and starts
                            // the Glitch component for 0.5.
                            UnGlitch();
                            GetComponent<Glitch>().GlitchStart(0.5f);
                        }
                    }
                }
            }
        }
        switch (phase)
        {
            case Phase.normal:

                break;
            case Phase.glitch:

                for (int x = 0; x < dc.Count; x++)
                {
                    // Each entry has about a 1-in-(glitchDuration * 70) chance per frame: duration
                    // 2 gives roughly 1 in 140.
                    if (Random.RandomRange(0, glitchDuration * 70) < 1)
                    {
                        dc[x].Glitch(1000);
                    }
                }

                break;
            case Phase.party:
                if (partyTimer < Time.time)
                {
                    for (int i = 0; i < dc.Count; i++)
                    {
                        dc[i].action = DepthColoring.Action.fadeDark;
                    }
                    phase = Phase.normal;
                }
                break;
        }

    }
}
