/*
 * Tracks time since the last meal and escalates from hungry to starving to a hunger death, while
 * pulsing a red shader value. Add advances the clock, and past 30 it also drains liveTakeTimer.
 * Eat resets the clock and timer and fades the red back to zero.
 */
using UnityEngine;

public class Hunger : MonoBehaviour {
    public float lastMealTime;
    public float liveTakeDuration;
    float liveTakeDurationStart;
    public float liveTakeTimer;
    HealthBar healthBar;
    public FlashingIcon hungerIcon;
    public float redShader;
    public float redShaderMax;
    int redShaderDir;
    float redShaderTimer;
    public float redShaderDuration;
    GameObject player;

    public void Add(float value)
    {
        lastMealTime += value;
        if (lastMealTime>30)
        {
            GetComponent<Buffs>().AddBuff(Buffs.Name.hungry);
            liveTakeTimer -= value;
            // Exactly zero only warns. Once the timer is below zero, every further Add raises the
            // red peak by 0.2 and calls the player's kill.
            if (liveTakeTimer == 0)
            {
                GetComponent<Buffs>().AddBuff(Buffs.Name.starving);
                GetComponent<Senity>().Add(-1);
            }
            else if (liveTakeTimer < 0)
            {
                GetComponent<Buffs>().AddBuff(Buffs.Name.starving);
                GetComponent<Senity>().Add(-1);
                redShaderMax += 0.2f;
                player.GetComponent<Death>().KillIt(Death.DeathType.hunger, gameObject);
            }
        }
    }
    public void Eat()
    {
        GetComponent<Buffs>().DeBuff(Buffs.Name.hungry);
        GetComponent<Buffs>().DeBuff(Buffs.Name.starving);
        GetComponent<Senity>().Add(1);
        redShaderDir = -1;
        redShaderMax = 0;
        lastMealTime = 0;
        if (liveTakeDuration < liveTakeDurationStart)
        {
            liveTakeDuration += 10;
        }
        liveTakeTimer = liveTakeDuration;
    }

        // Use this for initialization
        void Start () {
        redShader = 0;
        redShaderDir = 1;
        redShaderMax = 0;
        liveTakeTimer = liveTakeDuration;
        liveTakeDurationStart = liveTakeDuration;
        player = GameObject.Find("player");
    }
	
	// Update is called once per frame
	void Update () {
        if(redShaderMax>0||redShader>0)
            if (redShaderTimer < Time.time)
            {
                redShader += 0.01f * redShaderDir;
                if (redShader >= redShaderMax || redShader <= 0)
                {
                    if (redShaderMax > 0)
                    {
                        redShaderDir = redShader >= redShaderMax ? -1 : 1;
                    }
                }
                // Steps come faster when the value is far from the peak: duration 0.5, max 0.4 and
                // shader 0.1 give a 0.2 second delay. After Eat sets the max to 0, the value walks
                // down until it reaches 0 and the loop stops.
                redShaderTimer = Time.time + redShaderDuration - (redShaderMax - redShader);
            }
                
    }

}
