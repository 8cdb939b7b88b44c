/*
 * Recruits sheep as player companions on contact while active is set. A friendly, unclaimed sheep
 * that still has fur joins only while the holder is under a cap set by the sheepCompanion skill.
 * If the holder is full and no text is on screen, a noMoreHire event is raised instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class SheepCompanionsTaker : MonoBehaviour
{
    public bool active;
    GameObject orange;
    // Use this for initialization
    void Start ()
    {
        orange = GameObject.Find("orange");
    }

    // Update is called once per frame
    void Update () {
	
	}

    void OnCollisionEnter2D(Collision2D body)
    {
        if (active)
        {
            if (body.gameObject.tag == "sheep" && body.gameObject.GetComponent<SheepMovement>().playerFriendly && !body.gameObject.GetComponent<SheepMovement>().taken && body.gameObject.GetComponent<SheepMovement>().fur)
            {
                // The cap is 2 to the power of (level − 1). Level 1 allows 1 sheep and level 3
                // allows 4. At level 0 the cap is 0.5, so one sheep can still join while the
                // holder is empty.
                if (GetComponent<PlayerSheepsHolder>().sheeps.Count < Mathf.Pow(2, orange.GetComponent<PlayerSkills>().GetSkillLevel( PlayerSkills.Skill.sheepCompanion) - 1))
                {
                    // The sheep leaves the monster list and loses its Monster and Thing
                    // components, so it is no longer handled as an enemy.
                    orange.GetComponent<MonstersHolder>().monsters.Remove(body.gameObject);
                    Destroy(body.gameObject.GetComponent<Monster>());
                    body.gameObject.GetComponent<SheepMovement>().TakeSheep(gameObject);
                    body.gameObject.GetComponent<SheepMovement>().team = Bullet.Team.player;
                    body.gameObject.GetComponent<Death>().livePoints = 10;
                    body.gameObject.GetComponent<SheepMovement>().fur = false;
                    Destroy(body.gameObject.GetComponent<Thing>());
                    Destroy(body.gameObject.GetComponent<Monster>());
                    // Setting taken stops a later collision from recruiting the same sheep again.
                    body.gameObject.GetComponent<SheepMovement>().taken = true;
                    GetComponent<PlayerSheepsHolder>().sheeps.Add(body.gameObject.GetComponent<SheepMovement>());
                    // This expects the sheep's second child to carry a DepthColoring, and tints it
                    // blue to mark a companion.
                    body.transform.GetChild(1).GetComponent<DepthColoring>().baseColor = new Color(0, 0.05F, 1, 0);
                    // The integer range gives 0, 1 or 2, so the sheep collectable drops by one
                    // with a 1-in-3 chance.
                    if (UnityEngine.Random.Range(0, 3) < 1)
                    {
                        orange.GetComponent<CollectableInfo>().Add(CollectableInfo.Name.sheep, -1);
                    }
                }
                else
                 if (orange.GetComponent<MainGameLoop>().texts.state==Texts.State.invisible)
                {
                    orange.GetComponent<EventsHolder>().EventInit(SingelEvent.Name.noMoreHire);
                }
            }
        }
    }
}
