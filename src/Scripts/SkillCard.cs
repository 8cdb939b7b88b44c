/*
 * Drives one skill card: it shows a name or a generated description through the skillDes event,
 * tracks use and room counters, and scales its child-1 frame vertically from 0 to 1 as the
 * cooldown refills. SetCoolDown() resets the frame after a use; Update then refills timer skills
 * from Time.time, UpCoolDown refills room skills one step per call, and Ready reports a full
 * frame. Start caches orange and registers the card in SkillsBox.skillCards. Update also eases the
 * frame colour toward color and, while update is set, drags the card with the mouse.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillCard : MonoBehaviour
{
    public enum CooldownType
    {
        timer,
        rooms,
        pasive,
        togable
    }

    /// <summary>
    /// When set, EnableCheck shows the text meshes at indices 1 and 2, plus index 0 for room- or
    /// use-limited conditions.
    /// </summary>
    public bool veryRandomOne;

    public bool activeSkill;

    /// <summary>
    /// While true, Update pins the card to the mouse position.
    /// </summary>
    public bool update;

    /// <summary>
    /// While true, VisibilitySet leaves the child 2 or child 3 marker alone.
    /// </summary>
    public bool prepared;

    public bool chooseBox;

    public bool doNotInterupt;

    private GameObject orange;

    public bool unlocked;

    public PlayerSkills.Skill skill;

    public GameObject skillIcon;

    public GameObject lvlIcon;

    public Color color;

    public int index;

    private SkillsBox skillBoxRef;

    public List<string> textName;

    public List<string> textDes;

    public SingelEvent eve;

    public Vector2 mouseClickPose;

    /// <summary>
    /// Card offset from the main camera, taken in Start.
    /// </summary>
    public Vector3 basePose;

    public bool veryRandomSkill;

    public SkillsBox.Condition condition;

    public CollectableInfo.Name cost;

    public int costAmount;

    public float cooldown;

    public int perRoomAmount;

    public int numberOfRooms;

    public int numberOfUses;

    public CooldownType coolDown;

    private GameObject coolDownFrame;

    /// <summary>
    /// Time.time of the last reset; a timer cooldown fills as (Time.time - timeNote) / cooldown.
    /// </summary>
    private float timeNote;

    /// <summary>
    /// Rooms counted since the last reset, divided by perRoomAmount to fill a room cooldown.
    /// </summary>
    private int roomsChangeNote;

    /// <summary>
    /// Rooms counted since Start and never reset here; the remaining-room display subtracts it from
    /// numberOfRooms.
    /// </summary>
    public int roomsChangeLiveTime;

    /// <summary>
    /// Uses counted by SetCoolDown(); the remaining-use display subtracts it from numberOfUses.
    /// </summary>
    public int usesNote;

    public List<TextMesh> texts;

    public List<SpriteRenderer> symbols;

    private bool descriptionGenereted;

    public void EnableCheck()
    {
        if (veryRandomOne)
        {
            texts[1].GetComponent<MeshRenderer>().enabled = true;
            texts[2].GetComponent<MeshRenderer>().enabled = true;
            UpText();
            if (condition == SkillsBox.Condition.numberOfRooms || condition == SkillsBox.Condition.numberOfUses)
            {
                texts[0].GetComponent<MeshRenderer>().enabled = true;
                UpText();
            }
        }
    }

    public void UpText()
    {
        if (condition == SkillsBox.Condition.numberOfUses)
        {
            // Shows what is left in texts[0]: numberOfUses 5 after 2 uses gives 3.
            UpText(0, numberOfUses - usesNote);
        }

        if (condition == SkillsBox.Condition.numberOfRooms)
        {
            UpText(0, numberOfRooms - roomsChangeLiveTime);
        }
    }

    public void UpText(int index, int num)
    {
        // For a hearth cost in slot 1 the amount is shown in tens plus one: 25 becomes 25 / 10 + 1
        // = 3, and 30 becomes 4.
        texts[index].text = ((index == 1 && cost == CollectableInfo.Name.hearth) ? (num / 10 + 1) : num) + string.Empty;
    }

    public void UpText(int index, float num)
    {
        // Truncates toward zero to one decimal: 3.47 gives 34 / 10 = 3.4.
        texts[index].text = (int)(num * 10f) / 10f + string.Empty;
    }

    public void UpCoolDown()
    {
        // Counts every call for the room display, while the cooldown counter only moves for room
        // cooldowns; with perRoomAmount 3 the scale goes 0.33, 0.67, 1 over three calls, after
        // which Ready is true.
        roomsChangeLiveTime++;
        if (coolDown == CooldownType.rooms)
        {
            roomsChangeNote++;
            SetCoolDown(roomsChangeNote / (float)perRoomAmount);
        }

        UpText();
    }

    public void SetCoolDown()
    {
        // A toggleable skill shows an empty frame while active and a full one while inactive;
        // every other type starts empty and must refill.
        if (coolDown == CooldownType.togable)
        {
            if (orange.GetComponent<MainGameLoop>().player.GetComponent<PlayerActiveSkills>().IsSkillActive(skill))
            {
                SetCoolDown(0f);
            }
            else
            {
                SetCoolDown(1f);
            }
        }
        else
        {
            SetCoolDown(0f);
        }

        // Resetting these marks restarts the timer and room refills; each call also counts one
        // use.
        timeNote = Time.time;
        roomsChangeNote = 0;
        usesNote++;
        UpText();
    }

    private void SetCoolDown(float value)
    {
        print("cool: " + value);
        // The frame's y scale is the cooldown state itself: Ready and Update read it back, with 1
        // or more meaning ready.
        coolDownFrame.transform.localScale = new Vector3(1f, value, 1f);
    }

    public void GenerateDestription()
    {
        // Runs once per card, because it removes the last description line and appends three more
        // on each run.
        if (descriptionGenereted)
        {
            return;
        }

        descriptionGenereted = true;
        List<string> extraDescriptions = new List<string>();
        string text = "Activating skill costs " +
                      ((cost == CollectableInfo.Name.hearth) ? (costAmount / 10 + 1) : costAmount) + " ";
        switch (cost)
        {
            case CollectableInfo.Name.fullnes:
                text += "fullness";
                break;
            case CollectableInfo.Name.senity:
                text += "sanity";
                break;
            case CollectableInfo.Name.stamina:
                text += "stamina";
                break;
            case CollectableInfo.Name.hearth:
                text += "live";
                break;
        }

        text += " points.";
        extraDescriptions.Add(text);
        text = "After prepering skill will stay prepared ";
        switch (condition)
        {
            case SkillsBox.Condition.day:
                text += "unil down";
                break;
            case SkillsBox.Condition.night:
                text += "unil sun raise";
                break;
            case SkillsBox.Condition.fullnesHigh:
                text += "as long as you are not hungery";
                break;
            case SkillsBox.Condition.fullnesLow:
                text += "as long as you are hungery";
                break;
            case SkillsBox.Condition.hpHigh:
                text += "as long as you have full hp";
                break;
            case SkillsBox.Condition.hpLow:
                text += "as long as your have half or less hp";
                break;
            case SkillsBox.Condition.senityHigh:
                text += "as long as you are not sad";
                break;
            case SkillsBox.Condition.senityLow:
                text += "as long as you are sad";
                break;
            case SkillsBox.Condition.staminaHigh:
                text += "as long as you are not sleepy";
                break;
            case SkillsBox.Condition.staminaLow:
                text += "as long as you are sleepy";
                break;
            case SkillsBox.Condition.numberOfRooms:
                text = text + "in next " + numberOfRooms + " rooms";
                break;
            case SkillsBox.Condition.numberOfUses:
                text = text + "until you use it " + numberOfUses + " times";
                break;
        }

        extraDescriptions.Add(text);
        switch (coolDown)
        {
            case CooldownType.rooms:
                text = "Skill can be used ones every " + perRoomAmount + " rooms.";
                break;
            case CooldownType.timer:
                text = "Skill has " + (int)(cooldown * 10f) / 10f + " seconds of cooldown.";
                break;
            case CooldownType.pasive:
                text = "This skill has passive evect. There is no need to activate it.";
                break;
            case CooldownType.togable:
                text = "This skill is toggale. When acivated will be used every time you shoot.";
                break;
        }

        extraDescriptions.Add(text);
        // Drops the final entry of textDes before appending the three generated lines: cost, how
        // long the skill stays prepared, and cooldown.
        textDes.RemoveAt(textDes.Count - 1);
        foreach (string description in extraDescriptions)
        {
            textDes.Add(description);
        }
    }

    public void VisibilitySet(bool visible)
    {
        GetComponent<SpriteRenderer>().enabled = visible;
        // Child 0 is shown only when the card is both locked and visible; symbols must hold at
        // least three renderers.
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = (!unlocked && visible);
        transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = visible;
        for (int i = 0; i < 3; i++)
        {
            symbols[i].enabled = visible;
        }

        if (!prepared)
        {
            // The unprepared marker is child 2 when it has a SpriteRenderer, otherwise child 3 if
            // there is one.
            if (transform.GetChild(2).GetComponent<SpriteRenderer>())
            {
                transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = visible;
            }
            else if (transform.childCount > 3)
            {
                transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = visible;
            }
        }
    }

    public void ShowDescript()
    {
        GetComponent<AudioSourcer>().Play();
        // Name and description share the one skillDes event; its text is replaced by a copy each
        // time.
        eve.RepleaceText(textDes);
        Show();
    }

    public void ShowName()
    {
        eve.RepleaceText(textName);
        Show();
    }

    public void Show()
    {
        eve.Init();
        // lastEvent is queued only when the action queue is empty, leaving existing entries as
        // they are.
        if (orange.GetComponent<Action>().actionsQueaue.Count == 0)
        {
            orange.GetComponent<Action>().actionsQueaue.Add(Action.Name.lastEvent);
        }
    }

    private void Start()
    {
        coolDownFrame = transform.GetChild(1).gameObject;
        basePose = transform.position - Camera.main.transform.position;
        orange = GameObject.Find("orange");
        eve = orange.GetComponent<EventsHolder>().GetEvent(SingelEvent.Name.skillDes);
        skillBoxRef = orange.GetComponent<SkillsBox>();
        skillBoxRef.skillCards.Add(this);
    }

    public void SetColor(Color color)
    {
        this.color = color;
    }

    public void UnLight()
    {
    }

    public void Light()
    {
        transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
    }

    public void Lvl(int num)
    {
        // Levels are 1-based: level 1 uses lvlSprites[0].
        lvlIcon.GetComponent<SpriteRenderer>().sprite = skillBoxRef.lvlSprites[num - 1];
    }

    public bool Ready()
    {
        if (coolDown == CooldownType.togable)
        {
            return true;
        }

        return coolDownFrame.transform.localScale.y >= 1f;
    }

    private void Update()
    {
        // Moves the frame colour 1/50 of the remaining gap each frame, so the easing is frame-rate
        // dependent; Unity's Color inequality compares approximately, which lets the easing stop.
        Color c = transform.GetChild(1).GetComponent<SpriteRenderer>().color;
        if (c != color)
        {
            transform.GetChild(1).GetComponent<SpriteRenderer>().color += (color - c) / 50f;
            c = transform.GetChild(1).GetComponent<SpriteRenderer>().color;
        }

        if (update)
        {
            // Follows the mouse in world space, then sets z to the camera's z plus 1.
            transform.position =
                (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = new Vector3(transform.position.x, transform.position.y,
                Camera.main.transform.position.z + 1f);
        }

        // Timer refill: with cooldown 4, two seconds after the reset the scale is 0.5; refilling
        // stops once it reaches 1.
        if (coolDown == CooldownType.timer && coolDownFrame.transform.localScale.y < 1f)
        {
            SetCoolDown((Time.time - timeNote) / cooldown);
        }
    }

    private void OnDestroy()
    {
        // Acts only when a card index is chosen and that HUD slot is empty or destroyed.
        if (skillBoxRef.chosenCardIndex >= 0 && !skillBoxRef.hudCards[skillBoxRef.chosenCardIndex])
        {
            skillBoxRef.MakeAChosenSkill();
        }
    }
}
