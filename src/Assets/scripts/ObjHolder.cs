/*
 * Holds one GameObject reference for other scripts to read.
 */
using UnityEngine;

public class ObjHolder : MonoBehaviour
{
    public GameObject obj;
}
