/*
 * Holds inspector-set lists of objects, chances and maxStuck values; ClearIt empties all three
 * together.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialItems : MonoBehaviour {

    public List<GameObject> items;

    public List<float> chances;

    public List<int> maxStuck;

    public void ClearIt() {
        items.Clear();
        chances.Clear();
        maxStuck.Clear();
    }
}
