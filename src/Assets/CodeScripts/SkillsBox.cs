/*
 * Runs the skill box UI. Its SkillCard panel can be hovered, browsed with an input axis, or
 * dragged with the mouse and dropped to swap places. A second set of up to five HUD copies
 * (hudCards) mirrors prepared skills; the arrow marks one chosen HUD card and enlarges it.
 * Unlocking fills a card from its PlayerSkills page. A swap through RepleaceTwo exchanges
 * placeholders and moves the prepared flag. That runs PrepareEvent, which builds or removes the
 * HUD copy, and rebuilds the player's ability list. UpPreparedSkills, called from outside, ticks
 * HUD cooldowns and removes HUD cards whose Condition fails.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillsBox : MonoBehaviour {
    public enum Condition
    {
        numberOfUses, numberOfRooms,
        night, day,
        senityHigh,senityLow,
        staminaHigh, staminaLow,
        fullnesHigh, fullnesLow,
        hpHigh, hpLow
    }
    public TextMesh barText;
    public GameObject skillsBox;
    private float hoverTimer;
    public List<SpriteRenderer> allSpritesOfBox;
    public List<MeshRenderer> allMeshesOfBox;
    public List<SkillCard> skillCards;
    public GameObject iconPref;
    /// <summary>
    /// Slots indexed by the prepare index; a null entry is an empty slot. chosenCardIndex points
    /// into this array, with -1 meaning none.
    /// </summary>
    public SkillCard[] hudCards = new SkillCard[5];

    public List<Sprite> lvlSprites;
    public GameObject lvlIconPref;

    private Texts textsEditor;
    private Vector3 pickUpPose;
    private GameObject pick;
    public Vector3 cameraPoseOnClick;
    private PlayerActiveSkills activeSkillsRef;

    public List<GameObject> skillsHudStartPose;
    public GameObject skillsFrame;

    public List<Condition> allConditions;
    public List<Sprite> conditionSprites;

    public List<CollectableInfo.Name> allCosts;
    public List<Sprite> costSprites;
    public int maxCostAmount;

    public Vector2 cooldwonMinMax;
    public Sprite cooldownSprite;
    public Sprite perRoomdownSprite;
    public Sprite toggableSprite;
    public Sprite passiveSprite;

    public int maxPerRoomAmount;
    public Vector2 minMaxRoomsAmount;
    public Vector2 minMaxUsesAmount;

    /// <summary>
    /// Copies the page's rolled stats and symbol sprites onto the card and marks it
    /// veryRandomSkill, which keeps it from being a drop target later. The third symbol is copied
    /// only when the page has one.
    /// </summary>
    private void MakeAVeryRandomSkill(SkillCard card, SkillBookPage page)
    {
        card.veryRandomSkill = true;
        card.condition = page.condition;
        card.cost = page.cost;
        card.costAmount = page.costAmount;
        card.cooldown = page.cooldown;
        card.perRoomAmount = page.perRoomAmount;
        card.symbols[0].sprite = page.symbols[0];
        card.symbols[1].sprite = page.symbols[1];
        if(page.symbols.Count > 2) { card.symbols[2].sprite = page.symbols[2]; }
        card.UpText(1, card.costAmount);
        // Text slot 2 shows cooldown when the card's coolDown, copied from the page just before
        // this call, is 0, and shows perRoomAmount otherwise.
        card.UpText(2, card.coolDown == 0 ? card.cooldown : card.perRoomAmount);
        card.numberOfRooms = page.numberOfRooms;
        card.numberOfUses = page.numberOfUses;
        card.GenerateDestription();
    }

    public ControlsSettings controls;
    /// <summary>
    /// Index into skillCards for axis browsing, or -1 for none; lastSelectedCard is the position
    /// restored when browsing runs off either end.
    /// </summary>
    private int selectedCard;
    private int lastSelectedCard;
    /// <summary>
    /// Edge latches: each is set from the current axis at the end of Update, so holding a direction
    /// moves the selection only once per press.
    /// </summary>
    private bool blockArrowUp;
    private bool blockArrowDown;
    private bool blockArrowRight;

    private HoverObjHolder hoverHold;

    public SpriteRenderer textFrame;
    public int chosenCardIndex;
    public SpriteRenderer arrow;
    void Start()
    {
        // Starting at -1 means the first MakeAChosenSkill(i) call is never skipped by its
        // same-index check.
        chosenCardIndex = -1;
        hoverHold = Camera.main.GetComponent<HoverObjHolder>();
        selectedCard = -1;
        Visible(false);
        textsEditor = GameObject.Find("Text").GetComponent<Texts>();
        activeSkillsRef = GameObject.Find("player").GetComponent<PlayerActiveSkills>();
    }
    /// <summary>
    /// Shows or hides the box and every listed renderer. Destroyed entries are pruned as they are
    /// found; the i-- after RemoveAt keeps the loop on the element that shifted into that index.
    /// </summary>
    public void Visible(bool vis)
    {
        skillsBox.active = vis;
        for (int i = 0; i < allSpritesOfBox.Count; i++)
        {
            if (allSpritesOfBox[i])
            {
                allSpritesOfBox[i].enabled = vis;
            }
            else
            {
                allSpritesOfBox.RemoveAt(i--);
            }
        }
        for (int i = 0; i < allMeshesOfBox.Count; i++)
        {
            if (allMeshesOfBox[i])
            {
                allMeshesOfBox[i].enabled = vis;
            }
            else
            {
                allMeshesOfBox.RemoveAt(i--);
            }
        }
        // Runs after both loops so it overrides anything they re-enabled for unlocked cards.
        HideXFromUncloked();
    }
    private void HideXFromUncloked()
    {
        for(int i = 0; i < skillCards.Count; i ++)
        {
            if(skillCards[i].unlocked)
            {
                skillCards[i].gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Unlocks the first locked card at or after index. The same index is passed as lvl, so only
    /// index 0 gets a level icon: index 2 unlocks the first locked card from 2 on, with no level
    /// icon. If every card from index on is unlocked, nothing happens.
    /// </summary>
    public void UnlockSkillCard(PlayerSkills.Skill skill, int index)
    {
        for(int i = index; i < skillCards.Count; i ++)
        {
            if(!skillCards[i].unlocked)
            {
                UnlockCard(skillCards[i], skill, index, false, 0);
                return;
            }
        }
    }

    public void UnlockCard(SkillCard card, PlayerSkills.Skill skill, int lvl, bool isntLvlPlox, int trueLvl)
    {
        card.unlocked = true;
        card.skill = skill;
        card.skillIcon = Instantiate(iconPref, card.transform.position + new Vector3(0, 0.3f), Quaternion.identity);
        card.skillIcon.GetComponent<SpriteRenderer>().sprite = GetComponent<PlayerSkills>().GetIconPref(skill);
        card.skillIcon.transform.parent = card.gameObject.transform;
        // With isntLvlPlox, the level icon uses lvlSprites[trueLvl] instead of lvlSprites[0], and
        // the AddToSkillBox components are removed from both icons.
        if (lvl == 0 || isntLvlPlox)
        {
            card.lvlIcon = Instantiate(lvlIconPref, card.transform.position + new Vector3(0, -0.5f), Quaternion.identity);
            card.lvlIcon.GetComponent<SpriteRenderer>().sprite = lvlSprites[isntLvlPlox ? trueLvl : 0];
            card.lvlIcon.transform.parent = card.gameObject.transform;
            if(isntLvlPlox)
            {
                Destroy(card.lvlIcon.GetComponent<AddToSkillBox>());
                Destroy(card.skillIcon.GetComponent<AddToSkillBox>());
            }
        }
        SkillBookPage sp = GetComponent<PlayerSkills>().GetSkillPage(skill);
        // The description lines are copied into a new list, so later edits to the card do not
        // touch the page's list. textName, however, is appended to rather than replaced.
        card.textDes = new List<string>();
        foreach (string line in sp.textDes)
        {
            card.textDes.Add(line);
        }
        card.textName.Add(sp.stringName);
        card.SetColor(sp.color);
        card.activeSkill = sp.activeSkill;
        card.coolDown = sp.coolDown;
        card.veryRandomOne = sp.veryRandomOne;
        if(card.veryRandomOne)
        {
            MakeAVeryRandomSkill(card, sp);
            // Text meshes 1 and 2 are registered with allMeshesOfBox so Visible toggles them. Text
            // 0 is added only for count-based conditions.
            for(int i = 1; i < 3; i ++)
            {
                allMeshesOfBox.Add(card.GetComponent<SkillCard>().texts[i].GetComponent<MeshRenderer>());
            }
            if(card.condition == Condition.numberOfRooms || card.condition == Condition.numberOfUses)
            {
                allMeshesOfBox.Add(card.GetComponent<SkillCard>().texts[0].GetComponent<MeshRenderer>());
            }
            card.GetComponent<SkillCard>().UpText();
        }
        GameObject point = card.transform.GetChild(2).gameObject;
        // Unparenting and then parenting to the same card makes this child the last sibling under
        // the card.
        point.transform.parent = null;
        point.transform.parent = card.transform;
        card.Light();
        SkillHudUp();
    }
    private void SkillHudUp()
    {
        skillsFrame.GetComponent<PleaceHolder>().CenterToPleaceHolder();
        // Re-centres the frame, then moves it left 2.75 units per unlocked card beyond the first.
        // For example, 3 unlocked cards give (-3 + 1) * 2.75 = -5.5 on x.
        skillsFrame.transform.position += new Vector3(-GetComponent<PlayerSkills>().GetNumberOfUnclokedCards()+ 1, 0, 0) * 2.75f;
    }
    private void AutoPrepare(GameObject card)
    {
        for(int i = 0; i < skillCards.Count; i ++)
        {
            if(skillCards[i].prepared && skillCards[i].unlocked && skillCards[i].skill == PlayerSkills.Skill.none)
            {
                
                RepleaceTwo(card, skillCards[i].gameObject, card.transform.position - Camera.main.transform.position);
                return;
            }
        }
    }

    /// <summary>
    /// Returns the first card holding the skill, or null.
    /// </summary>
    public SkillCard GetSkillCard(PlayerSkills.Skill skill)
    {
        for(int i = 0; i < skillCards.Count; i ++)
        {
            if(skillCards[i].skill == skill)
            {
                return skillCards[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Every card except the exception is unlit and has doNotInterupt cleared. The exception gets
    /// doNotInterupt set, so later hover ticks on it skip ShowName. Destroyed cards are pruned with
    /// the same i-- pattern used in Visible.
    /// </summary>
    private void UnlightAll(GameObject expection)
    {
        for(int i = 0; i < skillCards.Count; i ++)
        {
            if(skillCards[i])
            {
                if (skillCards[i].gameObject != expection)
                {
                    skillCards[i].UnLight();
                    skillCards[i].doNotInterupt = false;
                }
                else
                {
                    skillCards[i].doNotInterupt = true;
                }
            }
            else
            {
                skillCards.RemoveAt(i --);
            }
        }
    }
    /// <summary>
    /// Appends list2 to list1 in place; list2 is unchanged.
    /// </summary>
    public void ConnectStringLists(List<string> list1, List<string> list2)
    {
        foreach(string line in list2)
        {
            list1.Add(line);
        }
    }
    /// <summary>
    /// Detaches and hides the arrow, then chooses the first non-null HUD slot. With no HUD cards,
    /// the choice resets to -1.
    /// </summary>
    public void MakeAChosenSkill()
    {
        arrow.transform.parent = null;
        arrow.GetComponent<SpriteRenderer>().enabled = false;
        for (int i = 0; i < hudCards.Length; i++)
        {
            if(hudCards[i])
            {
                MakeAChosenSkill(i);
                return;
            }
        }
        chosenCardIndex = -1;
    }

    /// <summary>
    /// Skips empty slots by widening step by one in its own direction on each miss. With slot 1
    /// chosen, slot 2 empty and slot 3 filled, step 1 becomes 2 and selects 3. Moving past either
    /// end does nothing.
    /// </summary>
    public void MoveAChosenSkill(int step)
    {
        int dest = chosenCardIndex + step;
        if(dest < hudCards.Length && dest >= 0)
        {
            if(!hudCards[dest])
            {
                if(step > 0) { step++; } else { step--; }
                MoveAChosenSkill(step);
            }
            else
            {
                MakeAChosenSkill(dest);
            }
        }
    }

    /// <summary>
    /// The same-index early return prevents the 1.15 scale from compounding on a card that is
    /// already chosen.
    /// </summary>
    public void MakeAChosenSkill(int cardIndex)
    {
        if(cardIndex == chosenCardIndex)
        {
            return;
        }
        arrow.GetComponent<SpriteRenderer>().enabled = true;
        SkillCard card = hudCards[cardIndex];
        float pow = 1.15f;
        card.transform.localScale = new Vector3(card.transform.localScale.x * pow, card.transform.localScale.y * pow, card.transform.localScale.z);
        arrow.transform.position = new Vector3(card.transform.position.x, card.transform.position.y - 1.4f, card.transform.position.z - 0.5f);
        // Parenting the arrow to the card makes it follow the card; it sits 1.4 units below it.
        arrow.transform.parent = card.transform;
        if(chosenCardIndex >= 0 && hudCards[chosenCardIndex])
        {
            // Dividing by the same factor restores the previously chosen card to its size before
            // it was chosen.
            hudCards[chosenCardIndex].transform.localScale = new Vector3(hudCards[chosenCardIndex].transform.localScale.x / pow, hudCards[chosenCardIndex].transform.localScale.y / pow, hudCards[chosenCardIndex].transform.localScale.z);
        }
        chosenCardIndex = cardIndex;
    }
    void Update()
    {
        // Scroll and number-key choice of the HUD card work only while the text frame is hidden.
        if(!textFrame.enabled)
        {
            if(Input.mouseScrollDelta.y > 0)
            {
                MoveAChosenSkill(1);
            }
            else if(Input.mouseScrollDelta.y < 0)
            {
                MoveAChosenSkill(-1);
            }
            int num = 0;
            // The key number is treated as 1-based: key 1 selects slot 0.
            if(controls.GetKeyNumber(out num) && hudCards[num - 1])
            {
                MakeAChosenSkill(num - 1);
            }
        }
        if(skillsBox.active)
        {
            // Moves to the next unlocked card. Hitting the end restores the last position: from 2,
            // with cards 3 and 4 locked and Count 5, the search reaches 5 and returns to 2.
            if(Input.GetAxis(controls.textMoveC) < -0.1 && !blockArrowDown)
            {
                do
                {
                    if ((++selectedCard) >= skillCards.Count)
                    {
                        selectedCard = lastSelectedCard;
                        break;
                    }
                }
                while (!skillCards[selectedCard].unlocked);
                lastSelectedCard = selectedCard;
            }
            else if(Input.GetAxis(controls.textMoveC) > 0.1 && !blockArrowUp)
            {
                do
                {
                    if ((--selectedCard) < 0) { selectedCard = lastSelectedCard; break; }
                } while (!skillCards[selectedCard].unlocked) ;
                lastSelectedCard = selectedCard;
            }
            else if(Input.GetAxis(controls.textAcceptC) > 0.1 && !blockArrowRight && selectedCard >= 0)
            {
                SkillCard card = skillCards[selectedCard];
                SkillCard firstEmptySkillCard = skillCards[0];
                bool found = false;
                if (card.activeSkill)
                {
                    for (int i = (skillCards[selectedCard].prepared ? 0 : skillCards.Count - 5); i < skillCards.Count; i++)
                    {
                        if (skillCards[i].unlocked && !skillCards[i].veryRandomSkill && skillCards[i].activeSkill ||
                            skillCards[i].chooseBox)
                        {
                            firstEmptySkillCard = skillCards[i];
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        RepleaceTwo(card.gameObject, firstEmptySkillCard.gameObject, card.basePose);
                    }
                }
            }
        }
        // These run after input handling, so the latches block the held direction on the next
        // frame.
        if (Input.GetAxis(controls.textMoveC) > 0.1)
        {
            blockArrowUp = true;
        }
        else
        {
            blockArrowUp = false;
        }
        if (Input.GetAxis(controls.textMoveC) < -0.1)
        {
            blockArrowDown = true;
        }
        else
        {
            blockArrowDown = false;
        }
        if (Input.GetAxis(controls.textAcceptC) > 0.1)
        {
            blockArrowRight = true;
        }
        else
        {
            blockArrowRight = false;
        }
        if (selectedCard >= 0)
        {
            skillCards[selectedCard].Light();
        }
        else
        {
            selectedCard = -1;
        }
        // Hover checks are throttled to once per Buffs.hoverDuration seconds rather than running
        // every frame.
        if (hoverTimer < Time.time)
        {
            if (hoverHold.hover != null && hoverHold.hover.tag == "bar")
            {
                print("bar");
                barText.text = hoverHold.hover.GetComponent<CollectableRef>().text;
            }
            else
            {
                barText.text = string.Empty;
            }
            // Only unlocked, visible cards with a real skill react to hover; any other hover
            // unlights every card.
            if (hoverHold.hover != null && hoverHold.hover.tag == "skill" && hoverHold.hover.GetComponent<SkillCard>().unlocked
                    && hoverHold.hover.GetComponent<SkillCard>().skill != PlayerSkills.Skill.none && hoverHold.hover.GetComponent<SpriteRenderer>().enabled)
            {
                hoverHold.hover.GetComponent<SkillCard>().Light();
                if (!hoverHold.hover.GetComponent<SkillCard>().doNotInterupt)
                {
                    hoverHold.hover.GetComponent<SkillCard>().ShowName();
                }
                UnlightAll(hoverHold.hover);
            }
            else
            {
                for (int i = 0; i < skillCards.Count; i++)
                {
                    skillCards[i].UnLight();
                }
            }
            hoverTimer = Time.time + GetComponent<Buffs>().hoverDuration;
        }
        // Pressing the mouse on an active card starts a drag. It records the card's offset from
        // the camera for a possible snap back, turns on the card's own update, turns its collider
        // off and leaves a placeholder at its old spot.
        if (Input.GetMouseButtonDown(0))
        {
            cameraPoseOnClick = hoverHold.transform.position;
            Vector3 mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (hoverHold.hover && hoverHold.hover.GetComponent<SkillCard>())
            {
                if (hoverHold.hover.GetComponent<SkillCard>().unlocked && hoverHold.hover.GetComponent<SkillCard>().skill != PlayerSkills.Skill.none &&
                    hoverHold.hover.GetComponent<SpriteRenderer>().enabled)
                {
                    hoverHold.hover.GetComponent<SkillCard>().ShowDescript();
                }
                if (hoverHold.hover.GetComponent<SkillCard>().activeSkill)
                {
                    pickUpPose = hoverHold.hover.transform.position - Camera.main.transform.position;
                    hoverHold.hover.GetComponent<SkillCard>().mouseClickPose = mPos;
                    hoverHold.hover.GetComponent<SkillCard>().update = true;
                    hoverHold.hover.GetComponent<BoxCollider2D>().enabled = false;
                    pick = hoverHold.hover;
                    pick.GetComponent<PleaceHolder>().MakeNewPleaceHolder();
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // On release, the dragged card's update stops and its collider is restored first. The
            // whole drop check sits in a try block, so any exception, such as when nothing is
            // hovered, sends the dragged card back to its placeholder.
            try
            {
                if (pick)
                {
                    pick.GetComponent<SkillCard>().update = false;
                    pick.GetComponent<BoxCollider2D>().enabled = true;
                }
                // A swap needs an unlocked, non-random target that is an active card or a choose
                // box. The dragged card must also be prepared already, or the player must hold
                // cost x costAmount, or the target must be the choose box.
                if (hoverHold.hover.tag == "skill" && (hoverHold.hover.GetComponent<SkillCard>().activeSkill ||
                    hoverHold.hover.GetComponent<SkillCard>().chooseBox) && hoverHold.hover.GetComponent<SkillCard>().unlocked
                    && !hoverHold.hover.GetComponent<SkillCard>().veryRandomSkill &&
                    (pick.GetComponent<SkillCard>().prepared ||
                    GetComponent<MainGameLoop>().player.GetComponent<PlayerNeeds>().DoesItHasThatMuchOf(
                    pick.GetComponent<SkillCard>().cost, 
                    pick.GetComponent<SkillCard>().costAmount) || hoverHold.hover.GetComponent<SkillCard>().chooseBox))
                {
                    RepleaceTwo(pick, hoverHold.hover, pickUpPose);
                }
                else if(pick)
                {
                    pick.GetComponent<PleaceHolder>().CenterToPleaceHolder();
                }
            }
            catch
            {
                if (pick)
                {
                    pick.GetComponent<SkillCard>().update = false;
                    pick.GetComponent<BoxCollider2D>().enabled = true;
                    pick.GetComponent<PleaceHolder>().CenterToPleaceHolder();
                }
            }
            // Clearing pick ends the drag, so the next mouse-up without a new pick skips the
            // pick-specific handling.
            pick = null;
        }
    }

    /// <summary>
    /// Dropping onto the choose box levels the skill first. Each card is centred on the other's
    /// placeholder, and new placeholders are then made at the new spots. Only one direction of the
    /// prepared-flag transfer can apply, so the reverse check runs only if the first finds nothing.
    /// </summary>
    private void RepleaceTwo(GameObject card1, GameObject card2, Vector3 card1Pose)
    {
        if(card2.GetComponent<SkillCard>().chooseBox)
        {
            GetComponent<PlayerSkills>().LevelSkill(card1.GetComponent<SkillCard>().skill);
        }
        Vector3 tempPose = card1Pose;
        card1.GetComponent<PleaceHolder>().CenterToPleaceHolder(card2);
        card2.GetComponent<PleaceHolder>().CenterToPleaceHolder(card1);

        card1.GetComponent<PleaceHolder>().MakeNewPleaceHolder();
        card2.GetComponent<PleaceHolder>().MakeNewPleaceHolder();
        if(!CheckPrepared(card1, card2))
        {
            CheckPrepared(card2, card1);
        }
    }
    public void RepleaceTwo(GameObject card1, GameObject card2)
    {
        RepleaceTwo(card1, card2, card1.transform.position);
    }
    /// <summary>
    /// Returns true whenever card2 is prepared, even if card1 was too, in which case no flag moves
    /// but the ability list is still rebuilt. When the flag moves to card1, a normal slot runs
    /// PrepareEvent with card2's index as the HUD slot, while the choose box shows the skill's new
    /// level.
    /// </summary>
    private bool CheckPrepared(GameObject card1, GameObject card2)
    {
        if (card2.GetComponent<SkillCard>().prepared)
        {
            if (!card1.GetComponent<SkillCard>().prepared)
            {
                card2.GetComponent<SkillCard>().prepared = false;
                card1.GetComponent<SkillCard>().prepared = true;
                if(!card2.GetComponent<SkillCard>().chooseBox)
                {
                    PrepareEvent(card1.GetComponent<SkillCard>(), card2.GetComponent<SkillCard>().index);
                }
                else
                {
                    card1.GetComponent<SkillCard>().eve.RepleaceText(card1.GetComponent<SkillCard>().textName);
                    card1.GetComponent<SkillCard>().eve.text[0] += " lvl " + GetComponent<PlayerSkills>().GetSkillLevel(card1.GetComponent<SkillCard>().skill) + "!";
                    card1.GetComponent<SkillCard>().Show();
                }
            }
            UpPlayerActiveAbilities();
            return true;
        }
        return false;
    }

    /// <summary>
    /// For a veryRandomOne card, any HUD card already in the slot is replaced and the cost is
    /// charged. A clone is then put under the slot's start pose and made the chosen card. For other
    /// cards, the slot's HUD card is only removed.
    /// </summary>
    private void PrepareEvent(SkillCard card, int prepIndex)
    {
        GetComponent<MainGameLoop>().player.GetComponent<PlayerActiveSkills>().OnPrepare(card.skill);
        if (card.veryRandomOne)
        {
            GetComponent<MainGameLoop>().camera.GetComponent<AudioSourcer>().Play(16);
            // The tutorial event depends on whether a HUD card was already chosen before this one.
            if (chosenCardIndex < 0)
            {
                GetComponent<MainGameLoop>().tutorial.InitTut(Tutorial.EventName.OnPreparingSkill);
            }
            else
            {
                GetComponent<MainGameLoop>().tutorial.InitTut(Tutorial.EventName.onTwoSkillsPrepared);
            }
            if(hudCards[prepIndex])
            {
                if(prepIndex == chosenCardIndex) { arrow.transform.parent = null; chosenCardIndex = -1; }
                skillCards.Remove(hudCards[prepIndex]);
                Destroy(hudCards[prepIndex].gameObject);
                hudCards[prepIndex] = null;
            }
            // The charge is twice costAmount: a costAmount of 3 subtracts 6.
            GetComponent<MainGameLoop>().player.GetComponent<PlayerNeeds>().Add(card.cost, -card.costAmount * 2);
            card.index = prepIndex;
            card.eve.RepleaceText(card.textName);
            card.eve.text[0] += " - Activated";
            card.Show();
            GameObject hudCardObject = Instantiate(card.gameObject, skillsHudStartPose[prepIndex].transform.position, Quaternion.identity);
            hudCardObject.transform.parent = skillsHudStartPose[prepIndex].transform;
            float hudScale = 1.4f;
            hudCardObject.transform.localScale = new Vector3(hudScale, hudScale, hudScale);
            // Cleared on the HUD copy so a mouse press cannot start dragging it, since dragging
            // requires activeSkill.
            hudCardObject.GetComponent<SkillCard>().activeSkill = false;
            if(hudCardObject.GetComponent<SkillCard>().condition == Condition.numberOfRooms || hudCardObject.GetComponent<SkillCard>().condition == Condition.numberOfUses)
            {
                for(int i = 0; i < 3; i ++)
                {
                    hudCardObject.GetComponent<SkillCard>().texts[i].GetComponent<MeshRenderer>().enabled = true;
                }
                hudCardObject.GetComponent<SkillCard>().UpText();
            }
            hudCards[prepIndex] = hudCardObject.GetComponent<SkillCard>();
            MakeAChosenSkill(prepIndex);
        }
        else
        {
            if (hudCards[prepIndex])
            {
                if (prepIndex == chosenCardIndex) { arrow.transform.parent = null; }
                skillCards.Remove(hudCards[prepIndex]);
                Destroy(hudCards[prepIndex].gameObject);
                hudCards[prepIndex] = null;
            }
        }
    }

    /// <summary>
    /// Rebuilt from scratch, so the player's ability list always matches the current prepared
    /// flags.
    /// </summary>
    private void UpPlayerActiveAbilities()
    {
        activeSkillsRef.abilities.Clear();
        for (int i = 0; i < skillCards.Count; i++)
        {
            if (skillCards[i].prepared)
            {
                activeSkillsRef.abilities.Add(skillCards[i].skill);
            }
        }
    }
    /// <summary>
    /// Cooldowns tick before conditions are checked, on each outside call.
    /// </summary>
    public void UpPreparedSkills()
    {
        UpCoolDowns();
        CheckSkillCondition();
    }

    private void CheckSkillCondition()
    {
        for (int i = 0; i < hudCards.Length; i++)
        {
            SkillCard hud = hudCards[i];
            // A failing HUD card is un-prepared through PlayerSkills and destroyed. Destroyed
            // Unity objects test as false, so later checks of the slot treat it as empty.
            if (hud && !IsThisCondFullfilled(hud.condition, hud))
            {
                GetComponent<PlayerSkills>().UnPrepare(i);
                Destroy(hud.gameObject);
            }
        }
    }

    private bool IsThisCondFullfilled(Condition cond, SkillCard card)
    {
        switch(cond)
        {
            case Condition.day: return !GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.feerOfTheDark);
            case Condition.night:return GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.feerOfTheDark);
            case Condition.fullnesHigh: return !GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.hungry);
            case Condition.fullnesLow: return GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.hungry);
            case Condition.senityHigh: return !GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.sad);
            case Condition.senityLow: return GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.sad);
            case Condition.staminaHigh: return !GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.sleepy);
            case Condition.staminaLow: return GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.sleepy);
            // hpHigh needs full health and hpLow needs under 50 percent, so between 50 and 99
            // percent both fail.
            case Condition.hpHigh: return (GetComponent<MainGameLoop>().player.GetComponent<Death>().GetPercentOfLive() >= 100);
            case Condition.hpLow: return (GetComponent<MainGameLoop>().player.GetComponent<Death>().GetPercentOfLive() < 50);
            // Count conditions hold while the counter is below the limit: with numberOfRooms 3,
            // the card survives at 0, 1 and 2 room changes.
            case Condition.numberOfRooms: return card.roomsChangeLiveTime < card.numberOfRooms;
            case Condition.numberOfUses: return card.usesNote < card.numberOfUses;
        }
        return true;
    }
    /// <summary>
    /// Ticks the cooldown of each occupied HUD slot; empty slots are skipped.
    /// </summary>
    private void UpCoolDowns()
    {
        foreach (SkillCard hud in hudCards)
        {
            if (hud)
            {
                hud.UpCoolDown();
            }
        }
    }
}
