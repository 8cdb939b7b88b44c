/*
 * When an object standing on a square is destroyed, it starts an explosion there that spreads
 * further with the player's explosion skill.
 */
using UnityEngine;

public class Explosive : MonoBehaviour
{
    public GameObject explosionPref;

    private void OnDestroy()
    {
        if (GetComponent<SquareMovement>().square)
        {
            GameObject explosion = Instantiate(explosionPref, transform.position, Quaternion.identity);
            // Level 0 passes 1, which Activate lowers to 0, so the blast stays on its own square.
            explosion.GetComponent<Explosion>().Activate(GetComponent<SquareMovement>().square, GameObject.Find("orange").GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.explosion) + 1, false);
        }
    }
}
