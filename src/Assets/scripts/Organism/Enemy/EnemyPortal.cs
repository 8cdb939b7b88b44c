/*
 * Holds a render object and its linked EnemyExecHolder.
 */
using UnityEngine;
using UnityEngine.EventSystems;



public class EnemyPortal : MonoBehaviour
{
    public GameObject render;
    public EnemyExecHolder control;
}
