/*
 * Drives a buff icon that flashes between two sprites for a while after Start. While highlighted
 * it shows the buff name in the skill-description event, and when clicked it fills the shared
 * description event with text and options. Text comes from a BuffPage's freshly built event or
 * from a named event in EventsHolder. If the source contains empty-string separators, one block
 * between separators is picked at random and the lines before the first separator are added after
 * it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffIcon : MonoBehaviour {
    public SingelEvent.Name eventName;
    EventsHolder eventsHolder;
    public Sprite sprite, spriteLight;
    float nextFlashChange;
    public float nextFlashDuration;
    float startFlashingTimer;
    public float startFlashingDuration;
    SpriteRenderer render;
    Texts textEditor;
    SingelEvent des;
    SingelEvent eve;
    SingelEvent nameDes;
    public bool doNotInterupt;
    public List<string> name = new List<string>();
    List<string> text = new List<string>();
    public BuffPage myBuffPage;
    public GameObject creature;
    public void ShowDescript() {
        GetComponent<AudioSourcer>().Play();
        // An icon backed by a BuffPage rebuilds its text on every click, so the text follows the
        // page's current room count; other icons build it only once.
        if (text.Count == 0 || myBuffPage) {
            MakeItReady();
        }
        des = eventsHolder.GetEvent(SingelEvent.Name.descryption);
        des.text.Clear();
        des.options.Clear();
        for (int i = 0; i < text.Count; i++) {
            des.text.Add(text[i]);
        }
        // eve is set only in MakeItReady, so this needs it to have run at least once.
        for (int i = 0; i < eve.options.Count; i++) {
            des.options.Add(eve.options[i]);
        }
        des.Init();
    }
    public void Normal() {
        GetComponent<SpriteRenderer>().sprite = sprite;
        doNotInterupt = false;
    }
    public void Light() {
        GetComponent<SpriteRenderer>().sprite = spriteLight;
        // doNotInterupt stops repeated Light calls from re-sending the name until Normal resets
        // it. The name is shown only while the text box waits or already shows a skill
        // description.
        if (!doNotInterupt) {
            if (textEditor.state == Texts.State.wait || eventsHolder.GetLastEvent() == SingelEvent.Name.skillDes) {
                nameDes.RepleaceText(name);
                nameDes.Init();
            }
        }
        doNotInterupt = true;
    }
    void Start() {
        eventsHolder = GameObject.Find("orange").GetComponent<EventsHolder>();
        nameDes = eventsHolder.GetEvent(SingelEvent.Name.skillDes);
        des = eventsHolder.GetEvent(SingelEvent.Name.descryption);
        startFlashingTimer = Time.time + startFlashingDuration;
        textEditor = GameObject.Find("Text").GetComponent<Texts>();
    }
    void Update() {
        // The sprite toggles every nextFlashDuration seconds until startFlashingDuration has
        // passed since Start; then the component disables itself and Update stops.
        if (startFlashingTimer > Time.time) {
            if (nextFlashChange < Time.time) {
                if (GetComponent<SpriteRenderer>().sprite == sprite) {
                    GetComponent<SpriteRenderer>().sprite = spriteLight;
                }
                else {
                    GetComponent<SpriteRenderer>().sprite = sprite;
                }
                nextFlashChange = Time.time + nextFlashDuration;
            }
        }
        else
            enabled = false;
    }
    public void MakeItReady() {
        if (myBuffPage) {
            eve = myBuffPage.GiveMePreperedEvent();
        }
        else
            eve = eventsHolder.GetEvent(eventName);
        if (text.Count == 0 || myBuffPage) {
            print(eve.text.Count);
            List<string> _eveText = eve.text;
            List<int> _emptys = new List<int>();
            for (int i = 0; i < eve.text.Count; i++) {
                if (eve.text[i] == string.Empty)
                    _emptys.Add(i);
            }
            text.Clear();
            for (int i = 0; i < eve.text.Count; i++) {
                text.Add(eve.text[i]);
            }
            
            if (_emptys.Count > 0) text.Clear();
            // Example: lines ["A","","B","C","","D"] have separators at 1 and 4. Roll 0 yields B,
            // C, A, and roll 1 yields D, A.
            int roll = Random.Range(0, _emptys.Count);
            if (_emptys.Count > 0) {
                for (int i = _emptys[roll] + 1; i < (roll + 1 < _emptys.Count ? _emptys[roll + 1] : _eveText.Count); i++) {
                    text.Add(_eveText[i]);
                }
                for(int i = 0; _eveText[i] != string.Empty; i++) {
                    text.Add(_eveText[i]);
                }
            }
            
        }
    }
}
