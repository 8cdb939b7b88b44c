/*
 * A component holding only a public master flag.
 */
using UnityEngine;

public class Wolf : MonoBehaviour
{
    public bool master;
}
