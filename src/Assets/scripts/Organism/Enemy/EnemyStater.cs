/*
 * Prepare turns each child's EnemyBehaiviorer into a state, in child order, and makes the first
 * state the executioner's behaviour, so at least one child is required.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;



public class EnemyStater : MonoBehaviour
{

    public List<EnemyBehaiviorer> states;

    public void Prepare()
    {
        states = new List<EnemyBehaiviorer>();
        for (int i = 0; i < transform.childCount; i++)
        {
            states.Add(transform.GetChild(i).GetComponent<EnemyBehaiviorer>());
        }
        GetComponent<EnemyExeciutioner>().behaivior = states[0];
    }
    
}
