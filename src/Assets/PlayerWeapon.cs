/*
 * Stores the weapon type in hand and its body object.
 */
using UnityEngine;

public class PlayerWeapon : MonoBehaviour {

    public Weapon.Type hand;
    public GameObject waeponBody;
}
