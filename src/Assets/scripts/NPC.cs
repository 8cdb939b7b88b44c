/*
 * Stores an animator controller and a chosen line; Start clears that line.
 */
using UnityEngine;


public class NPC : MonoBehaviour {
    public RuntimeAnimatorController anim;
    public bool keepChoosenLine;
    public Line choosenLine;
    public Vector2 lvlsOfAppearing;

    void Start() {
        choosenLine = null;
    }

}
