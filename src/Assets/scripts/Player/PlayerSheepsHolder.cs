/*
 * Tracks which of the player's own sheep are inside this object's 2D trigger, and can move every
 * sheep in the sheeps list onto the player. A sheep enters sheepsNear only when it is tagged
 * "sheep" and its SheepMovement is both taken and playerFriendly; enter and exit handlers check
 * membership first.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerSheepsHolder : MonoBehaviour
{
    public List<SheepMovement> sheeps = new List<SheepMovement>();
    public List<SheepMovement> sheepsNear = new List<SheepMovement>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ChangeFarmerSHeildVec(SheepMovement sheep)
    {
        for (int i = 0; i < sheeps.Count; i++)
        {
            if (sheeps[i] != sheep)
            {

            }
        }
    }

    public void MoveSheepsToPlayer()
    {
        for (int i = 0; i < sheeps.Count; i++)
        {
            // Moves each sheep to this object's position; sheepsNear is not consulted, so sheep
            // far away move too.
            sheeps[i].transform.position = transform.position;
        }
    }

    private bool MySheep(SheepMovement sm)
    {
        // A sheep counts as the player's only when both flags are set at the moment of the check.
        return (sm.taken && sm.playerFriendly);
    }

    private bool IsThisSheepNear(SheepMovement sm)
    {
        for (int i = 0; i < sheepsNear.Count; i++)
        {
            if (sheepsNear[i] == sm)
            {
                return true;
            }
        }
        return false;
    }

    void OnTriggerEnter2D(Collider2D body)
    {
        if (body.tag == "sheep" && MySheep(body.GetComponent<SheepMovement>()))
        {
            // Skipping an already-listed sheep keeps each one in sheepsNear at most once.
            if (IsThisSheepNear(body.GetComponent<SheepMovement>()))
            {
                return;
            }
            sheepsNear.Add(body.GetComponent<SheepMovement>());
        }
    }

    void OnTriggerExit2D(Collider2D body)
    {
        // The flags are checked again on exit, so a sheep whose flags cleared while inside stays
        // in sheepsNear.
        if (body.tag == "sheep" && MySheep(body.GetComponent<SheepMovement>()))
        {
            if (!IsThisSheepNear(body.GetComponent<SheepMovement>()))
            {
                return;
            }
            sheepsNear.Remove(body.GetComponent<SheepMovement>());
        }
    }
}
