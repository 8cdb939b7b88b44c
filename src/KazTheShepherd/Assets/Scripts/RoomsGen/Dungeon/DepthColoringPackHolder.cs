/*
 * Holds a room square's DepthColoring pieces so they can be toggled together, and absorbs another
 * holder's pieces.
 */
using System.Collections.Generic;
using UnityEngine;

public class DepthColoringPackHolder : MonoBehaviour
{
    public List<DepthColoring> depths;

    public void Enable(bool enable, float extraDark)
    {
        foreach(DepthColoring depth in depths)
        {
            // Null or destroyed entries are skipped rather than throwing.
            if (depth)
            {
                depth.extraDark = extraDark;
                depth.GetComponent<SpriteRenderer>().enabled = enable;
                depth.enabled = enable;
            }
        }
    }
    public void Move(DepthColoringPackHolder depthPack)
    {
        foreach (DepthColoring depth in depthPack.depths)
        {
            depths.Add(depth);
        }
        // Only the emptied holder component is destroyed, not its GameObject.
        Destroy(depthPack);
    }
}
