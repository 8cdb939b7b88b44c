/*
 * Grants a golden-sheep reward when this object is destroyed. It starts the golden sheep tutorial,
 * then adds a random permanent buff from the "Buffs Holder" set and labels its source. Calling
 * Disactivate first suppresses the reward.
 */
using UnityEngine;

public class SetOfBuffsActivator : MonoBehaviour
{
    GameObject setsHolder;
    SetOfBuffs mySet;
    bool active=false;
	// Use this for initialization
	void Start ()
    {
        // active becomes true only here. An object destroyed before its Start runs gives no
        // reward.
        active = true;
        setsHolder = GameObject.Find("Buffs Holder");
        mySet = setsHolder.GetComponent<SetOfBuffs>();
	}

    public void Disactivate()
    {
        active = false;
    }

    void OnDestroy()
    {
        
        if (active)
        {
            print("GOLDEN TUTING");
            Tutorial tut = GameObject.Find("orange").GetComponent<MainGameLoop>().tutorial;
            tut.InitTut(Tutorial.EventName.onGoldenSheep, 0);
           BuffPage page= mySet.AddRandomBuff();
            page.inducer = "Golden Sheep";
        }
    }
}
