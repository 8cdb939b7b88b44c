/*
 * Starts a named event on the EventsHolder of the object called orange when the Player enters this
 * trigger, and resets that object's Action to none when the Player leaves.
 */
using UnityEngine;

public class EventOnTrigger : MonoBehaviour
{
    public SingelEvent.Name name;
    EventsHolder eventsHolder;
    Action actionRef;
    public bool active;
    void Start()
    {
        eventsHolder = GameObject.Find("orange").GetComponent<EventsHolder>();
        actionRef = GameObject.Find("orange").GetComponent<Action>();
    }

    void Update()
    {

    }
    void OnTriggerEnter2D(Collider2D body)
    {
        if (active)
        {
            if (body.tag == "Player")
            {
                actionRef.triggerer = gameObject;
                eventsHolder.EventInit(name);
            }
        }
    }
    /// <summary>
    /// Exit is not gated by active, so an inactive trigger still resets the Action to none.
    /// </summary>
    void OnTriggerExit2D(Collider2D body)
    {
        if (body.tag == "Player")
        {
            actionRef.triggerer = gameObject;
            actionRef.Init(Action.Name.none);
        }
    }
}
