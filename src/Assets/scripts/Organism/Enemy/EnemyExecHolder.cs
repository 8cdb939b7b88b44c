/*
 * Collects each child's EnemyExeciutioner in child order and prepares that child's state list, so
 * executioners can later be switched on or off by index once Prepare has run.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;



public class EnemyExecHolder : MonoBehaviour
{

    public List<EnemyExeciutioner> execs;

    public void Prepare()
    {
        execs = new List<EnemyExeciutioner>();
        for (int i = 0; i < transform.childCount; i++)
        {
            execs.Add(transform.GetChild(i).GetComponent<EnemyExeciutioner>());
            execs[i].GetComponent<EnemyStater>().Prepare();
        }
    }

    public void ToggleExec(int index)
    {
        execs[index].enabled = !execs[index].enabled;
    }

    
}
