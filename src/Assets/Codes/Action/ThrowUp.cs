/*
 * Lets a wolf keep eaten sheep in sheepsInBelly, newest last, and spit them back out. While the
 * wolf has the throwUp skill and the player is within 12 units, it throws up the newest sheep at
 * random intervals. To do so it faces the player, freezes for 0.3 s and launches that sheep's Gore
 * toward the player. The thrown body follows the wolf's head until its Gore turns inactive; it is
 * then destroyed and dropped from the list. EatIt and Damage add and remove entries, and each
 * change updates the health bar.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThrowUp : MonoBehaviour {

    public float power;

    public bool active;

    float nextThrowUpTimer;

    float freezeWaitTimer;


    public List<GameObject> sheepsInBelly;

    GameObject player;

    GameObject lastTrowUpHolder;

    public HealthBar healthBar;
	// Use this for initialization
	void Start () {
        healthBar = transform.GetChild(1).GetChild(0).GetComponent<HealthBar>();

        player = GameObject.Find("player");
        // The interval shrinks as the belly fills: with 2 sheep the delay is between 0.5 and 5
        // seconds.
        nextThrowUpTimer = Time.time + Random.Range(0.5f, 7 - sheepsInBelly.Count);
        active = true;
	}
	
	// Update is called once per frame
	void Update () {
        
        if (GetComponent<Skills>().DoesItHaveSkill(Skills.SkillName.throwUp))
        {
            if (active && nextThrowUpTimer < Time.time)
            {
                // If anything inside throws, the catch still reschedules the next attempt, so the
                // timer keeps running.
                try
                {
                    // A sheep whose Gore is still active is already in flight and is not thrown
                    // again.
                    if (sheepsInBelly.Count >= 1 && !sheepsInBelly[sheepsInBelly.Count - 1].GetComponent<Gore>().active && Vector2.Distance(transform.position, player.transform.position) < 12)
                    {
                        //throw up
                        ThrowUpNow(sheepsInBelly.Count - 1);
                    }

                    nextThrowUpTimer = Time.time + Random.Range(0.5f, 7 - sheepsInBelly.Count);
                }
                catch{ nextThrowUpTimer = Time.time + Random.Range(0.5f, 7 - sheepsInBelly.Count); }
            }

            // While frozen, velocity is zeroed every frame; FollowMovement is turned back on only
            // after the 0.3 s freeze.
            if (freezeWaitTimer < Time.time)
            {
                GetComponent<FollowMovement>().enabled = true;
            }
            else
            {
                GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
            }

            //go with head
            if (sheepsInBelly.Count > 0 && lastTrowUpHolder)
            {

                // Rotation y is 0 after turning toward a player on the left, which puts the body
                // one unit to the left, at mouth height.
                lastTrowUpHolder.transform.position = transform.position + new Vector3(transform.rotation.y == 0 ? -1 : 1, 0.3f, 0);

                if (!lastTrowUpHolder.GetComponent<Gore>().active)
                {
                    Destroy(lastTrowUpHolder);
                    sheepsInBelly.Remove(lastTrowUpHolder);

                    transform.GetChild(1).GetComponent<Animator>().Play("wolf anim");
                }
            }
        }
	}

    public void EatIt(GameObject food) {
        // Only a dead non-player body is stored, and it is stored as its first child.
        if (food.tag != "Player" && food.GetComponent<Death>().livePoints <= 0)
        {
            sheepsInBelly.Add(food.transform.GetChild(0).gameObject);
        }
        
        // The player is always killed; sheep are killed only with the eatSheeps skill.
        if (food.tag == "Player" || GetComponent<Skills>().DoesItHaveSkill(Skills.SkillName.eatSheeps))
        {
            food.GetComponent<Death>().KillIt(Death.DeathType.wolf, gameObject);
        }

        healthBar.UpHealthBarWolf();
    }

    void ThrowUpNow(int index) {

        if (player.transform.position.x < transform.position.x)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        transform.GetChild(1).GetComponent<Animator>().Play("throw up anim");
        Freeze();
        SpownGore(index, true, (player.transform.position - transform.position));
        lastTrowUpHolder = sheepsInBelly[index];

        healthBar.UpHealthBarWolf();
    }

    /// <summary>
    /// The body is moved to the wolf and launched with power as its force along dir. It becomes the
    /// new held body, so Update keeps it at the head.
    /// </summary>
    void SpownGore(int index, bool destoryGore, Vector2 dir) {

        try {         
            sheepsInBelly[index].transform.position = transform.position;
            sheepsInBelly[index].GetComponent<Gore>().force = power;
            sheepsInBelly[index].GetComponent<Gore>().TurnBlue();

            sheepsInBelly[index].GetComponent<Gore>().stainsCounter = 0;

            sheepsInBelly[index].GetComponent<Gore>().nextSplitDuration = 0.05f;
            sheepsInBelly[index].GetComponent<Gore>().Activate(dir.normalized, true, destoryGore);
            sheepsInBelly[index].GetComponent<Gore>().TurnRed();

            lastTrowUpHolder = sheepsInBelly[index];
        }
        catch { }
    }

    public void Damage() {
        if (GetComponent<Skills>().DoesItHaveSkill(Skills.SkillName.explode)) {
            // With the explode skill the two newest bodies burst with a zero direction; an index
            // below 0 is swallowed by the catch in SpownGore.
            SpownGore(sheepsInBelly.Count - 1, false, new Vector2(0, 0));
            SpownGore(sheepsInBelly.Count - 2, false, new Vector2(0, 0));
        }


            //activate Gora if has skill

        if (sheepsInBelly.Count > 0)
        {
            // Each hit removes the newest sheep from the list, whether it was launched or not.
            sheepsInBelly.RemoveAt(sheepsInBelly.Count - 1);
        }
    }

    public void Freeze() {

        GetComponent<FollowMovement>().enabled = false;
        // Movement stays off for 0.3 s; Update turns FollowMovement back on after that.
        freezeWaitTimer = Time.time + 0.3f;
    }
}
