/*
 * Swap flips the active flag of every listed object, hiding shown ones and showing hidden ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class VisibilitySwapObjectsHolder : MonoBehaviour
{
    public List<GameObject> objects;

    public void Swap()
    {
        foreach (GameObject obj in objects)
        {
            obj.SetActive(!obj.activeSelf);
        }
    }
}
