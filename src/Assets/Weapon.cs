/*
 * Wears down a held weapon by the given amount on each use. Once durability reaches zero or below,
 * the weapon is dropped and destroyed.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public enum Type
    {
        none, scissors, backet
    }
    public Type type;
    public int durability;

    public void UseIt(int wear)
    {
        durability -= wear;
        if (durability <= 0)
        {
            DropIt();
            Destroy(gameObject);
        }
    }

    public void DropIt()
    {
        // The weapon must sit two levels below the object that holds PlayerWeapon, or this lookup
        // fails.
        PlayerWeapon player = transform.parent.parent.GetComponent<PlayerWeapon>();
        player.hand = Type.none;
        player.waeponBody = null;
        transform.parent = null;
        GetComponent<ActionOnTrigger>().active = true;
        enabled = false;
    }
}
