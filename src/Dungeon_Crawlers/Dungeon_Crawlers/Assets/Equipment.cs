/*
 * Component with empty Start and Update; it has no behavior.
 */
using UnityEngine;

public class Equipment : MonoBehaviour
{


    void Start()
    {

    }


    void Update()
    {

    }
}
