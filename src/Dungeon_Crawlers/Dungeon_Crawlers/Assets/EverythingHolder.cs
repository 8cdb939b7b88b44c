/*
 * Tracks spawned objects in a list so they can all be destroyed at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class EverythingHolder : MonoBehaviour
{
    public List<GameObject> things;

    public void AddActor(GameObject actor)
    {
        things.Add(actor);
    }
    public void RemoveActor(GameObject actor)
    {
        things.Remove(actor);
    }

    void Start()
    {
        // Replaces the list, so anything added before Start runs is dropped.
        things = new List<GameObject>();
    }
    void Update()
    {

    }

    public void DestroyEveryFuckingThing()
    {
        for (int x = 0; x < things.Count; x++)
        {
            Destroy(things[x]);
        }
        // Clearing after Destroy leaves no references to the destroyed objects.
        things.Clear();
    }
}
