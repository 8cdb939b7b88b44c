/*
 * Represents one node of the event and dialogue graph: text lines, plus a list of Action names and
 * a parallel list of child events, where a skip action at an index means the child at that index
 * is used instead. Init dispatches on name: randomizer and condisioner only pick and start a child
 * or an action, while other names display the text through Texts and log the name in the
 * EventsHolder journal. ChooseOption then receives the index the player picked. Construct, run
 * from Start and from each constructor, caches the shared components on "orange" and registers the
 * event in EventsHolder.events unless notInit is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class SingelEvent : MonoBehaviour
{
    public enum Name
    {
        sleep,
        goToForest,
        goToForestNight,
        goToNeighbourFarm,
        goToYourFarm,
        takeWeapon,
        leaveLvl,
        text,
        coversation,
        shop,
        buy,
        notEnoughtMonay,
        doNotTrust,
        playerActions,
        descryption,
        desHunger,
        desStarving,
        desSleepy,
        desSad,
        desDeppresed,
        desInsain,
        partyTime,
        desHappy,
        desFearOfTheDark,
        showThreeSkills,
        desSheepsHunger,
        sheepCompanionInstruct,
        desSheepsHappy,
        howlingFromYourFarm,
        desSheepsDepresed,
        notSleepy,
        knock,
        knockKnock,
        lookFromWindow,
        waitAndListen,
        askWho,
        openDoor,
        fallAsleep,
        shouteGoAway,
        knockingOptions,
        routes,
        showNewMapInfo,
        skillDes,
        noMoreHire,
        randomizer,
        condisioner,
        blankEvent,
        menu
    }

    /// <summary>
    /// Only the first entry is read, by the condisioner case of Init.
    /// </summary>
    public List<Condisioner.Condision> condisions;

    public List<string> text;

    public List<Action.Name> options;

    /// <summary>
    /// Matches options index for index; a child is started when options is empty or when the option
    /// at its index is skip.
    /// </summary>
    public List<SingelEvent> singelEventOptions;

    /// <summary>
    /// A false entry at index i drops child i and its option line in the pruning branch of Init.
    /// </summary>
    public List<bool> eventsEnabled;

    public List<Name> eventOptions;

    public List<Name> eventOptions2;

    /// <summary>
    /// Per-child percentages for the randomizer case, compared against a whole-number roll of
    /// 0..99.
    /// </summary>
    public List<float> firstOptionChances;

    public List<string> specialSymbols;

    public Name name;

    /// <summary>
    /// When true, Construct still caches references but does not add this event to
    /// EventsHolder.events.
    /// </summary>
    public bool notInit;

    private Action actionRef;

    private Texts textEve;

    private EventsHolder eveHold;

    private Condisioner condisioner;

    /// <summary>
    /// Each constructor creates fresh empty lists for whatever it is not given, so later Add, Clear
    /// and RemoveAt calls never meet a null list.
    /// </summary>
    public SingelEvent(List<string> text, List<Action.Name> options, List<Condisioner.Condision> condisions)
    {
        Construct();
        this.text = text;
        this.options = options;
        this.condisions = condisions;
        singelEventOptions = new List<SingelEvent>();
        eventsEnabled = new List<bool>();
        eventOptions = new List<Name>();
        eventOptions2 = new List<Name>();
        firstOptionChances = new List<float>();
        specialSymbols = new List<string>();
    }

    public SingelEvent(List<string> text, List<Action.Name> options)
    {
        Construct();
        this.text = text;
        this.options = options;
        condisions = new List<Condisioner.Condision>();
        singelEventOptions = new List<SingelEvent>();
        eventsEnabled = new List<bool>();
        eventOptions = new List<Name>();
        eventOptions2 = new List<Name>();
        firstOptionChances = new List<float>();
        specialSymbols = new List<string>();
    }

    public SingelEvent(List<string> text)
    {
        Construct();
        this.text = text;
        options = new List<Action.Name>();
        condisions = new List<Condisioner.Condision>();
        singelEventOptions = new List<SingelEvent>();
        eventsEnabled = new List<bool>();
        eventOptions = new List<Name>();
        eventOptions2 = new List<Name>();
        firstOptionChances = new List<float>();
        specialSymbols = new List<string>();
    }

    public void RepleaceText(List<string> text)
    {
        // Copies entries rather than keeping the caller's list, so later changes to the source
        // list do not reach this event.
        this.text.Clear();
        for (int i = 0; i < text.Count; i++)
        {
            this.text.Add(text[i]);
        }
    }

    public void RepleaceOptions(List<Action.Name> options)
    {
        // Appends without clearing, so callers reset the list with ClearIt first, as the pruning
        // branch of Init does.
        for (int i = 0; i < options.Count; i++)
        {
            this.options.Add(options[i]);
        }
    }

    public void RepleaceSingelEventOptions(List<SingelEvent> singelEventOptions)
    {
        for (int i = 0; i < singelEventOptions.Count; i++)
        {
            this.singelEventOptions.Add(singelEventOptions[i]);
        }
    }

    public void Init()
    {
        switch (name)
        {
            case Name.randomizer:
            {
                int index;
                // Picks a child uniformly, then keeps it with its chance as a percent, and
                // otherwise repeats. E.g. chances {50, 100}: each pass keeps index 0 with 1/2 *
                // 1/2 and index 1 with 1/2, so index 1 wins two times in three.
                while (true)
                {
                    index = Random.Range(0, firstOptionChances.Count);
                    if (Random.Range(0, 100) < firstOptionChances[index])
                    {
                        break;
                    }
                }

                singelEventOptions[index].Init();
                break;
            }
            case Name.condisioner:
            {
                // A true condition uses slot 0 and a false one slot 1; in either slot a skip
                // action falls through to the child event at that index.
                if (condisioner.Check(condisions[0]))
                {
                    if (options[0] != Action.Name.skip)
                    {
                        actionRef.Init(options[0]);
                    }
                    else
                    {
                        singelEventOptions[0].Init();
                    }
                }
                else if (options[1] != Action.Name.skip)
                {
                    actionRef.Init(options[1]);
                }
                else
                {
                    singelEventOptions[1].Init();
                }

                break;
            }
            default:
            {
                if (IsAnyOfSingelEventsNotEnabled())
                {
                    // Builds a trimmed copy in the shared blank event. The text ends with one line
                    // per child, so the line at text.Count - singelEventOptions.Count + i belongs
                    // to child i; e.g. 5 lines and 3 children put child 1's line at index 3.
                    SingelEvent s = eveHold.GetEvent(Name.blankEvent);
                    s.ClearIt();
                    s.RepleaceText(text);
                    s.RepleaceOptions(options);
                    s.RepleaceSingelEventOptions(singelEventOptions);
                    for (int i = 0; i < eventsEnabled.Count; i++)
                    {
                        if (!eventsEnabled[i])
                        {
                            s.text.RemoveAt(text.Count - singelEventOptions.Count + i);
                            s.singelEventOptions.RemoveAt(i);
                        }
                    }

                    s.Init();
                }
                else
                {
                    // The number of choices shown is the option count, or the child count when
                    // there are no options.
                    textEve.DisplayText(text, (options.Count > 0) ? options.Count : singelEventOptions.Count,
                        specialSymbols);
                    textEve.singelEvent = this;
                    // Consecutive repeats are logged once: showing the same event twice in a row
                    // adds one journal entry, while A, B, A adds three.
                    if (eveHold.jurnal.Count == 0 || eveHold.jurnal[eveHold.jurnal.Count - 1] != name)
                    {
                        eveHold.jurnal.Add(name);
                    }
                }

                break;
            }
        }
    }

    public bool IsAnyOfSingelEventsNotEnabled()
    {
        return false;
    }

    /// <summary>
    /// Leaves eventsEnabled, eventOptions, eventOptions2 and specialSymbols untouched.
    /// </summary>
    public void ClearIt()
    {
        text.Clear();
        options.Clear();
        singelEventOptions.Clear();
        condisions.Clear();
        firstOptionChances.Clear();
    }

    public void ChooseOption(int num)
    {
        // The picked index is stored on Action before any dispatch, including when a
        // SingleEventConverter takes over.
        actionRef.choosenPose = num;
        // A SingleEventConverter on the same object handles the choice entirely; otherwise a skip
        // option, or an empty options list, starts the child at the same index.
        if (GetComponent<SingleEventConverter>())
        {
            GetComponent<SingleEventConverter>().Choose(num);
        }
        else if (options.Count > 0)
        {
            if (options[num] == Action.Name.skip)
            {
                singelEventOptions[num].Init();
            }
            else
            {
                actionRef.Init(options[num]);
            }
        }
        else
        {
            singelEventOptions[num].Init();
        }
    }

    /// <summary>
    /// Runs from the constructors before any list is assigned, so it must not touch the lists; each
    /// call looks up the GameObjects named orange and Text.
    /// </summary>
    private void Construct()
    {
        GameObject orange = GameObject.Find("orange");
        condisioner = orange.GetComponent<Condisioner>();
        textEve = GameObject.Find("Text").GetComponent<Texts>();
        if (!notInit)
        {
            orange.GetComponent<EventsHolder>().events.Add(this);
        }

        eveHold = orange.GetComponent<EventsHolder>();
        actionRef = orange.GetComponent<Action>();
    }

    private void Start()
    {
        Construct();
    }

    public void SetSpecial(List<string> specials)
    {
        // Copies rather than keeps the given list, as the text setter does.
        specialSymbols.Clear();
        for (int i = 0; i < specials.Count; i++)
        {
            specialSymbols.Add(specials[i]);
        }
    }
}
