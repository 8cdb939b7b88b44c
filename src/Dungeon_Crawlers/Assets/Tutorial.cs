/*
 * Shows tutorial hints, each an EventHolder child whose sprite renderers are switched on or off.
 * Events run at once through HandleEvent, or are queued by InitTut and fired from Update when
 * Time.time reaches their due time. Each event shows at most once until ResetTutorial, and only
 * while the tut preference is 1. A hint raised in a later frame hides those still shown, while
 * hints from the same frame stay together.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public enum EventName
    {
        RoomChange, OnDamage_Health, newSkill, FirstVeryRandomSKill, OnSkillsOpen_Skills, OnPreparingSkill, onTwoSkillsPrepared,
        FistBuff_Buffs, onSturving, onSleepy, onSad, onSpecialBuff, onSpecialBuff2, onSpecialBuff3, NightStart, DayStart, onGoldenSheep
    }
    private List<EventName> shown = new List<EventName>();
    private List<EventName> waiting = new List<EventName>();
    private List<float> waitingTimers = new List<float>();
    private List<EventHolder> current = new List<EventHolder>();
    private float currentTime = -1;

    void Start()
    {
        // Writes back the stored value, defaulting a missing key to 1 so the tutorial starts
        // enabled.
        PlayerPrefs.SetInt("tut", PlayerPrefs.GetInt("tut", 1));
        // Passing true includes hints on inactive children, so every hint starts hidden.
        foreach (EventHolder hint in GetComponentsInChildren<EventHolder>(true))
        {
            ShowRenders(hint, false);
        }
    }

    void Update()
    {
        for (int i = 0; i < waiting.Count; i++)
        {
            if (waitingTimers[i] <= Time.time)
            {
                EventName name = waiting[i];
                waiting.RemoveAt(i);
                // The i-- keeps the loop on the entry that shifted into the removed slot.
                waitingTimers.RemoveAt(i--);
                HandleEvent(name);
            }
        }
    }

    public void InitTut(EventName name, float delay = 0)
    {
        waiting.Add(name);
        waitingTimers.Add(Time.time + delay);
    }

    public void HandleEvent(EventName name)
    {
        if (PlayerPrefs.GetInt("tut", 1) != 1 || shown.Contains(name))
        {
            return;
        }
        foreach (EventHolder hint in GetComponentsInChildren<EventHolder>(true))
        {
            if (hint.name == name)
            {
                shown.Add(name);
                if (currentTime != Time.time) Hide(current.ToArray());
                currentTime = Time.time;
                current.Add(hint);
                ShowRenders(hint, true);
                if (hint.clip)
                {
                    // This requires an active object named orange that carries a Music component.
                    GameObject.Find("orange").GetComponent<Music>().ChangeClip(hint.clip, hint.clipSmoothing);
                }
                // Stops at the first matching hint, so a duplicate name never shows a second one.
                return;
            }
        }
    }

    public void EndTut()
    {
        // Hides only hints whose canBeShownWithText is false; the rest stay in current.
        Hide(current.FindAll(hint => !hint.canBeShownWithText).ToArray());
    }

    public void EnableTut(bool enable)
    {
        PlayerPrefs.SetInt("tut", enable ? 1 : 0);
        if (!enable)
        {
            Hide(current.ToArray());
        }
    }

    public void ResetTutorial()
    {
        // Only clears the record of shown events; hints still on screen stay visible.
        shown.Clear();
    }

    private void Hide(EventHolder[] hints)
    {
        foreach (EventHolder hint in hints)
        {
            ShowRenders(hint, false);
            // Hide always receives arrays copied from current, so removing from current here does
            // not disturb the loop.
            current.Remove(hint);
        }
    }

    private void ShowRenders(EventHolder hint, bool show)
    {
        foreach (SpriteRenderer render in hint.renders)
        {
            render.enabled = show;
        }
    }
}
