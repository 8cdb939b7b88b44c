/*
 * Handles what a shears weapon hits. A sheep that still has fur is killed as a scissors death,
 * costs the weapon 5, and lowers the fur percentage on the "orange" object's FurGrowCycle. Farmers
 * and wolves are killed as a bullet death and cost 10.
 */
using UnityEngine;

public class Scissors : MonoBehaviour
{
    FurGrowCycle furCycle;
    Weapon weapon;
	// Use this for initialization
	void Start ()
    {
        weapon = GetComponent<Weapon>();
        furCycle = GameObject.Find("orange").GetComponent<FurGrowCycle>();
	}

    // Update is called once per frame
    void Update ()
    {
	
	}

    void OnCollisionEnter2D(Collision2D body)
    {
        if (body.gameObject.tag == "sheep")
        {
            // A sheep that has already been shaved falls through with no effect. It is not killed
            // and the weapon is not used.
            if (body.gameObject.GetComponent<SheepMovement>().fur)
            {
                body.gameObject.GetComponent<Death>().KillIt(Death.DeathType.scissors, gameObject);
                weapon.UseIt(5);
                furCycle.LowerFurPercent();
            }
        }
        else
        if (body.gameObject.tag == "farmer" || body.gameObject.tag == "wolf")
        {
            body.gameObject.GetComponent<Death>().KillIt(Death.DeathType.bullet, gameObject);
            weapon.UseIt(10);
        }
    }
}
