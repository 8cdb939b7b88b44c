/*
 * Relays enter and exit triggers to actionerPleacer, passing the triggering object along with this
 * GameObject's Square component.
 */
using UnityEngine;

public class SquareAction : MonoBehaviour
{
    public ActionerPleacer actionerPleacer;

    public void ActionOnEnter(GameObject triggerer)
    {
        actionerPleacer.ActionOnEnter(triggerer, GetComponent<Square>());
    }

    public void ActionOnExit(GameObject triggerer)
    {
        actionerPleacer.ActionOnExit(triggerer, GetComponent<Square>());
    }
}
