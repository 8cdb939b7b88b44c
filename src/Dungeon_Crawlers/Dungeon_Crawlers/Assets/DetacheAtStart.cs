/*
 * On start, moves this object up to its grandparent, or to the scene root when
 * connectToParentParent is false.
 */
using UnityEngine;

public class DetacheAtStart : MonoBehaviour
{
    public bool connectToParentParent;

    void Start()
    {
        if (connectToParentParent)
        {
            transform.parent = transform.parent.parent;
        }
        else
        {
            transform.parent = null;
        }
    }
}
