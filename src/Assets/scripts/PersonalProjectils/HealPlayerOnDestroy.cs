/*
 * When destroyed, heals the object named "player" by one, if it exists.
 */
using UnityEngine;

public class HealPlayerOnDestroy : MonoBehaviour
{
    private void OnDestroy()
    {
        GameObject player = GameObject.Find("player");
        if (player) player.GetComponent<Death>().Heal(1);
    }
}
