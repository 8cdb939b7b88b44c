/*
 * Holds index-paired condition and action lists describing one enemy behaviour state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;



public class EnemyBehaiviorer : MonoBehaviour
{

    public List<EnemyActioner.ActionName> actions;
    public List<EnemyConditioner.ConditionName> conditions;
}
