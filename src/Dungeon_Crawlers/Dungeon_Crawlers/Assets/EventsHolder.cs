/*
 * Holds the SingelEvent list and a journal of event names, and looks events up by name for callers
 * such as triggers.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventsHolder : MonoBehaviour
{
    public List<SingelEvent> events;
    public List<SingelEvent.Name> jurnal;

    void Start()
    {
    }

    public void PushText(string text)
    {
        List<string> t = new List<string>();
        t.Add(text);

        // Builds a one-line event and starts it at once; it is never added to events.
        SingelEvent singel = new SingelEvent(t);
        singel.Init();
    }

    public SingelEvent.Name GetLastEvent()
    {
        if (jurnal.Count > 0)
        {
            return jurnal[jurnal.Count - 1];
        }
        // An empty journal yields askWho.
        return SingelEvent.Name.askWho;
    }

    public SingelEvent GetEvent(SingelEvent.Name name)
    {
        for (int x = 0; x < events.Count; x++)
        {
            if (events[x].name == name)
            {
                return events[x];
            }
        }
        // No event with that name gives null.
        return null;
    }

    public void EventInit(SingelEvent.Name name)
    {
        for (int x = 0; x < events.Count; x++)
        {
            if (events[x].name == name)
            {
                events[x].Init();
                // Stops at the first match, so later events with the same name never start.
                break;
            }
        }
    }
}
