/*
 * Turns the parent sheep into a shaved one: fur off, shaved animator controller, and registration
 * with the "orange" SpriteSwapControler.
 */
using UnityEngine;

public class Shaving : MonoBehaviour
{
    public RuntimeAnimatorController shavedAnim;
    public void Shave()
    {
        transform.parent.GetComponent<SheepMovement>().fur = false;
        GetComponent<Animator>().runtimeAnimatorController = shavedAnim;
        GameObject orange =  GameObject.Find("orange");
        orange.GetComponent<SpriteSwapControler>().AddNakedSheep(transform.parent.gameObject);
    }
}
