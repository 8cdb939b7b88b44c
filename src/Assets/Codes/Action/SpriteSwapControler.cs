/*
 * Collects objects registered through AddSwapable and AddNakedSheep. Swap calls SpriteSwaper.Swap
 * on each swapable, then destroys every registered sheep and empties that list so it can be
 * refilled.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteSwapControler : MonoBehaviour {

    List<GameObject> nakedSheeps;

    List<GameObject> swapables;


    public void AddNakedSheep(GameObject sheep) {
        nakedSheeps.Add(sheep);
    }

    public void AddSwapable(GameObject obj)
    {
        swapables.Add(obj);
    }

	// Use this for initialization
	void Start () {
        // The lists are created here, so Add calls made before Start would meet null lists.
        swapables = new List<GameObject>();
        nakedSheeps = new List<GameObject>();
	}

    public void Swap() {
        for (int i = 0; i < swapables.Count; i++)
        {
            // Each swapable needs a SpriteSwaper component, or this call throws.
            swapables[i].GetComponent<SpriteSwaper>().Swap();
        }
        for (int i = 0; i < nakedSheeps.Count; i++)
        {
            Destroy(nakedSheeps[i]);
        }
        nakedSheeps.Clear();
    }

}
