/*
 * Keeps a list of sheep that are heading for this object's parent and whose "sheepColl" trigger
 * overlaps this object's trigger. Once the parent's sheepThrow skill is above zero, it launches
 * one of those sheep at random along the parent's last shot direction, then waits a random delay
 * before the next throw. The trigger callbacks fill and empty the list, and Update picks sheep
 * from it.
 */
using System.Collections.Generic;
using UnityEngine;

public class FarmerSheepThrow : MonoBehaviour {

    public List<GameObject> nearSheeps;
    float nextThrow;
    Skills skills;

    // Use this for initialization
    void Start () {
        nearSheeps = new List<GameObject>();
        // The first throw can happen no sooner than three seconds after Start.
        nextThrow = Time.time + 3;
        skills = transform.parent.GetComponent<Skills>();
    }

    // Update is called once per frame
    void Update () {
        if (skills.GetLevelOfSkill(Skills.SkillName.sheepThrow) > 0 && nearSheeps.Count>0 && nextThrow < Time.time) {
            // If a listed sheep was destroyed or lost its SheepMovement, the catch removes every
            // such entry so a later frame can throw again.
            try {
                int index = Random.Range(0, nearSheeps.Count);
                nearSheeps[index].GetComponent<SheepMovement>().Fly(transform.parent.GetComponent<FarmerShooting>().lastShotDir);
                nearSheeps.Remove(nearSheeps[index]);
                // The delay shrinks as the skill rises: at level 1 it is random between 0 and 2
                // seconds, and at level 3 the range becomes 0 to 0.
                nextThrow = Time.time + Random.Range(0f, 3f-skills.GetLevelOfSkill(Skills.SkillName.sheepThrow));
            } catch { nearSheeps.RemoveAll(sheep => !sheep || !sheep.GetComponent<SheepMovement>()); }
        }
    }

    void OnTriggerEnter2D(Collider2D body) {
        if (body.tag == "sheepColl") {
            // Only sheep whose target is the parent are tracked, and the exit handler uses the
            // same check so additions and removals match.
            if (body.transform.parent.GetComponent<SheepMovement>().target == transform.parent.gameObject) {
                nearSheeps.Add(body.gameObject.transform.parent.gameObject);
            }
        }
    }

    void OnTriggerExit2D(Collider2D body) {
        if (body.tag == "sheepColl") {
            if (body.transform.parent.GetComponent<SheepMovement>().target == transform.parent.gameObject) {
                nearSheeps.Remove(body.gameObject.transform.parent.gameObject);
            }
        }
    }
}
