/*
 * Stores a MainGameLoop.GenType value on a game object, set in the Inspector.
 */
using UnityEngine;


public class GenTypeHolder : MonoBehaviour {
    public MainGameLoop.GenType type;
}
