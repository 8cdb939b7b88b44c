/*
 * Component with empty Start and Update; it has no behavior.
 */
using UnityEngine;

public class EnemySkills : MonoBehaviour
{


    void Start()
    {

    }


    void Update()
    {

    }
}
