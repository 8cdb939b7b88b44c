/*
 * Sets each companion sheep's farmerShieldVec offset so the sheep arrange around the player. The
 * sheep come from the PlayerSheepsHolder on the player's third child. A wall is set once from a
 * direction. A circle is rebuilt every formationTImerDuration seconds and turns a little each
 * time. Pressing O starts the circle.
 */
using UnityEngine;
using System.Collections.Generic;

public class SheepFormation : MonoBehaviour
{
    public enum Formation
    {
        none, circle, wall
    }
    public Formation formation;
    PlayerSheepsHolder sheepHold;

    float circleStart = 0;
    float formationTimer;

    public float formationTImerDuration;
    List<Vector2> circle = new List<Vector2>();
    // Use this for initialization
    void Start ()
    {
        GameObject player = GameObject.Find("player");
        sheepHold = player.transform.GetChild(2).GetComponent<PlayerSheepsHolder>();
    }

    public void DefaultFormation()
    {
        formation = Formation.none;
    }
    public void InitCircleFormation()
    {
        // Starting a circle always resets the refresh interval to 0.3 seconds.
        formationTImerDuration = 0.3f;
        formation = Formation.circle;
        UpdateCircleFormation();
    }

    public void InitWallFormation(Vector2 dir)
    {
        formation = Formation.wall;
        for (int i = 0; i < sheepHold.sheeps.Count; i++)
        {
            // Each sheep sits 4 units along dir and is spread sideways along the other axis. Count
            // / 2 is integer division. For example, 3 sheep with dir (1,0) get (4,1), (4,0) and
            // (4,-1). With dir (0,1) the spread step is 1.25, giving x values 1, -0.25 and -1.5.
            sheepHold.sheeps[i].farmerShieldVec = dir*4 + new Vector2(Mathf.Abs(dir.y)*(sheepHold.sheeps.Count / 2 - i * 1.25f), Mathf.Abs(dir.x) *(sheepHold.sheeps.Count / 2- i));
        }
    }

    void UpdateCircleFormation()
    {
        circle.Clear();
        // With 4 sheep the step is π/2, so the sheep sit a quarter turn apart on a circle of
        // radius 3. With no sheep the loop does not run.
        float step = Mathf.PI * 2 / sheepHold.sheeps.Count;
        for (int i = 0; i < sheepHold.sheeps.Count; i++)
        {
            sheepHold.sheeps[i].farmerShieldVec = new Vector2(Mathf.Sin((circleStart + step * (i + 1))), Mathf.Cos(circleStart + step * (i + 1))) * 3;
            circle.Add(sheepHold.sheeps[i].farmerShieldVec);
        }
            // The circle turns 0.1 radians per refresh, which is about 0.33 radians per second at
            // the 0.3 second interval.
            circleStart += 0.1f;
    }
    // Update is called once per frame
    void Update ()
    {
        if (Input.GetKeyDown(KeyCode.O))
        {
            InitCircleFormation();
        }
        if (formationTimer < Time.time)
        {
            switch (formation)
            {
                case Formation.circle:
                    UpdateCircleFormation();
                    break;
            }
            // The timer is reset whatever the formation, so a switch to circle takes effect on the
            // next tick.
            formationTimer = Time.time + formationTImerDuration;
        }
    }
}
