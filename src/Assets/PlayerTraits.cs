/*
 * Holds the player's current traits and answers whether a given trait is among them.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerTraits : MonoBehaviour {

    public enum Trait
    {
        foods, beverage, luck, sight, leaves, toMuchFood, chef, snake
    }
    public List<Trait> allTraits;
    public List<Trait> traits;

    public bool DoesItHasTrait(Trait trait)
    {
        // Linear scan: an empty list gives false, and duplicates change nothing.
        foreach (Trait traitt in traits)
        {
            if (traitt == trait)
            {
                return true;
            }
        }
        return false;
    }
}
