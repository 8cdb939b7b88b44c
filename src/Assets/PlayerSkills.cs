/*
 * Tracks which skills the player has learned and at what level, builds the card GameObjects that
 * show them, and offers random choices of new skills. Start reads the camera from MainGameLoop,
 * spawns the card grid and the prepared row as children of the camera, and seeds skillsAvaiable
 * with book pages that need no prerequisites. ShowNewSkills records the conditions met now,
 * filters the pool by them and fills the choice cards and the showThreeSkills event. LevelSkill
 * can be called directly, through GiveRandomSkill, or by setting skillToAdd for Update to pick up;
 * it raises a level, unlocks dependent pages and drops pages that reach their maximum. skillsNames
 * and skillsLevels are parallel lists that share indices.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSkills : MonoBehaviour {



    /// <summary>
    /// Reset to 0 at the start of SpawnCards and raised once per grid card, so it ends at 32.
    /// </summary>
    public int preperedIndex;
    /// <summary>
    /// none marks an empty card or an unset skillToAdd; dummy is the filler offered when nothing
    /// else qualifies, and LevelSkill never records it as learned.
    /// </summary>
    public enum Skill
    {
        shootingSpeed, shootingRange, bulletSpeed,
        sheepCompanion, sheepPush, sheepThrow, 
        health, none,
        sheepShield, sheepFormationCircle, sheepFormationWall,
        divisibleAttention,
        mindStrengh, stomachStrengh, bodyStrengh,
        pircingShot, tripleShot, sheepSpeed, sheepLive, explosion, explosiveShot, explosivesResistance, shield, heal,
        partyTime, eat, coffeaBreak,
        dummy, christmasPower
    }
        public GameObject cardsPref;
        public Vector3 cardsBasePose;
        public Vector3 cardsPreparedBasePose;
        /// <summary>
        /// Indexed [column, row]: 8 columns by 4 rows, filled by SpawnCards.
        /// </summary>
        private GameObject[,] skillCards = new GameObject[8, 4];
        private GameObject[] skillcadrsPrepared = new GameObject[5];
        /// <summary>
        /// Slots 0 to 2 hold the offered skill cards and slot 3 holds the choose box; ResetChoosen
        /// rebuilds all four.
        /// </summary>
        public GameObject[] skillCardsToChoose = new GameObject[4];

        /// <summary>
        /// Returns the index of the first locked prepared card, which equals the unlocked count
        /// while cards unlock left to right: with slots 0 and 1 unlocked and slot 2 locked it
        /// returns 2, and with all five unlocked it returns 5. SpawnCards must have filled the
        /// array first.
        /// </summary>
        public int GetNumberOfUnclokedCards()
        {
            for (int i = 0; i < skillcadrsPrepared.Length; i++)
            {
                if(!skillcadrsPrepared[i].GetComponent<SkillCard>().unlocked)
                {
                    return i;
                }
            }
            return skillcadrsPrepared.Length;
        }

        private GameObject camera;

        public List<SkillBookPage.GainCondition> currentFullFildConditions;

        /// <summary>
        /// Returns 0 both for the first slot and when the card is null or not in the row, so
        /// callers cannot tell these apart.
        /// </summary>
        public int GetIndexOfPrepCard(SkillCard card)
        {
            for (int i = 0; i < skillcadrsPrepared.Length; i++)
            {
                if (card && skillcadrsPrepared[i] == card.gameObject)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Touches all four slots, so it expects each to hold a card, as ResetChoosen leaves them.
        /// </summary>
        public void VisibleChooseCards(bool visible)
        {
            foreach (GameObject card in skillCardsToChoose)
            {
                card.GetComponent<SkillCard>().VisibilitySet(visible);
            }
        }

        /// <summary>
        /// Adds the condition only if it is not already listed, so the list holds each condition at
        /// most once.
        /// </summary>
        public void FullfillCondition(SkillBookPage.GainCondition cond)
        {
            foreach (SkillBookPage.GainCondition condee in currentFullFildConditions)
            {
                if (condee == cond)
                {
                    return;
                }
            }
            currentFullFildConditions.Add(cond);
        }

        /// <summary>
        /// Finds the first grid card whose skill matches the HUD card at index and has SkillsBox
        /// swap it with the prepared card in the same slot; if no grid card matches, nothing
        /// happens.
        /// </summary>
        public void UnPrepare(int index)
        {
            int rows = skillCards.GetLength(0);
            int columns = skillCards.GetLength(1);
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    GameObject obj = skillCards[i, j];
                    if (obj.GetComponent<SkillCard>().skill == GetComponent<SkillsBox>().hudCards[index].skill)
                    {
                        GetComponent<SkillsBox>().RepleaceTwo(obj, skillcadrsPrepared[index]);
                        return;
                    }
                }
            }
        }

	// Use this for initialization
	void Start ()
	{
        // Puts time back to normal speed when this component starts.
        Time.timeScale = 1;
        skillsCurrentlyAvaible = new List<SkillBookPage>();
        // camera must be set before SpawnCards, which places every card relative to it.
        camera = GetComponent<MainGameLoop>().camera;
        SpawnCards();
        newSkills = new List<SkillBookPage>();
        // ShowNewSkills later rewrites this event's text and options and then shows it.
        showSkillsEvent = GameObject.Find("orange").GetComponent<EventsHolder>().GetEvent(SingelEvent.Name.showThreeSkills);


        // Pages with prerequisites enter the pool later, through CheckForUnclockingNewSkill.
        for (int i = 0; i < skillBook.Count; i++)
        {
            if (skillBook[i].skillsNeeded.Count == 0)
            {
                skillsAvaiable.Add(skillBook[i]);
            }
        }




        
	}




        /// <summary>
        /// Builds the 8 by 4 grid and the five prepared cards as children of the camera. The camera
        /// is put at its default size while they are placed and then restored, so positions are
        /// always worked out at that size.
        /// </summary>
        public void SpawnCards()
        {
            preperedIndex = 0;
            


            camera.GetComponent<CameraMovement>().SaveSize();
            camera.GetComponent<CameraMovement>().DefaultSize();
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // Column j moves right by 1.7 * 1.5 = 2.55 and row i moves down by 2 * 1.5 =
                    // 3; for j = 2, i = 1 the offset is (5.1, -3, 0) plus cardsBasePose.
                    skillCards[j, i] = Instantiate(cardsPref, camera.transform.position + cardsBasePose + new Vector3(j * 1.7f, -i * 2)*1.5f, Quaternion.identity);
                    skillCards[j, i].transform.parent = camera.transform;

                    // Outer columns drop by 0.3 and the next ones in by 0.15, bending each row
                    // into an arc.
                    if (j == 0 || j == 7)
                    {
                        skillCards[j, i].transform.position += new Vector3(0, -0.2f, 0)*1.5f;
                    }
                    else if (j == 1 || j == 6)
                    {
                        skillCards[j, i].transform.position += new Vector3(0, -0.1f, 0)*1.5f;
                    }

                    // Registers six renderers per card (the card, its first two children and its
                    // three symbols) so the whole box can be shown or hidden together.
                    GetComponent<SkillsBox>().allSpritesOfBox.Add(skillCards[j, i].GetComponent<SpriteRenderer>());
                    GetComponent<SkillsBox>().allSpritesOfBox.Add(skillCards[j, i].transform.GetChild(0).GetComponent<SpriteRenderer>());
                    GetComponent<SkillsBox>().allSpritesOfBox.Add(skillCards[j, i].transform.GetChild(1).GetComponent<SpriteRenderer>());
                    for (int o = 0; o < 3; o++)
                    {
                        GetComponent<SkillsBox>().allSpritesOfBox.Add(skillCards[j, i].GetComponent<SkillCard>().symbols[o].GetComponent<SpriteRenderer>());
                    }
                    preperedIndex++;

                }
                
            }
            
            for (int i = 0; i < 5; i++)
            {
                // Prepared cards sit 2.55 apart from cardsPreparedBasePose; the two end cards are
                // raised by 0.075 * 1.5 = 0.1125.
                skillcadrsPrepared[i] = Instantiate(cardsPref, camera.transform.position + cardsPreparedBasePose + new Vector3(i * 1.7f, 0)*1.5f, Quaternion.identity);
                skillcadrsPrepared[i].GetComponent<SkillCard>().prepared = true;
                skillcadrsPrepared[i].transform.parent = camera.transform;
                // Starts empty; index lets the card know its own slot.
                skillcadrsPrepared[i].GetComponent<SkillCard>().skill = Skill.none;
                skillcadrsPrepared[i].GetComponent<SkillCard>().index = i;
                if (i == 0 || i == 4)
                {
                    skillcadrsPrepared[i].transform.position += new Vector3(0, 0.075f, 0)*1.5f;
                }
                GetComponent<SkillsBox>().allSpritesOfBox.Add(skillcadrsPrepared[i].GetComponent<SpriteRenderer>());
                GetComponent<SkillsBox>().allSpritesOfBox.Add(skillcadrsPrepared[i].transform.GetChild(0).GetComponent<SpriteRenderer>());
                GetComponent<SkillsBox>().allSpritesOfBox.Add(skillcadrsPrepared[i].transform.GetChild(1).GetComponent<SpriteRenderer>());

                for (int j = 0; j < 3; j++)
                {
                    GetComponent<SkillsBox>().allSpritesOfBox.Add(skillcadrsPrepared[i].GetComponent<SkillCard>().symbols[j].GetComponent<SpriteRenderer>());
                }
            }

            // Every sprite is registered by now, so the whole box starts hidden.
            GetComponent<SkillsBox>().Visible(false);

            camera.GetComponent<CameraMovement>().RestoreSize();
  
        }


        /// <summary>
        /// Destroys any existing choice cards and creates fresh ones: three offer cards and the
        /// choose box in slot 3, which, unlike the offer cards, is flagged prepared, unlocked and
        /// chooseBox.
        /// </summary>
        public void ResetChoosen()
        {
            foreach (GameObject card in skillCardsToChoose)
            {
                if (card)
                {
                    Destroy(card);
                }
            }
            skillCardsToChoose = new GameObject[4];
            for (int i = 0; i < 3; i++)
			{
                // Offer cards sit 5 apart at height 3 + 2 = 5 above the camera; slot 1 lands at
                // (0, 5, 0.5).
                skillCardsToChoose[i] = Instantiate(cardsPref, camera.transform.position + new Vector3(-5, 3, 0.5f) + new Vector3(i * 5, 2), Quaternion.identity);
                skillCardsToChoose[i].transform.parent = camera.transform;
                skillCardsToChoose[i].GetComponent<SkillCard>().skill = Skill.none;
                skillCardsToChoose[i].GetComponent<SkillCard>().doNotInterupt = false;
			}

            // The choose box is centred at (0, 1, 0.5) from the camera.
            skillCardsToChoose[3] = Instantiate(cardsPref, camera.transform.position + new Vector3(0, 3, 0.5f) + new Vector3(0, -2), Quaternion.identity);
            skillCardsToChoose[3].GetComponent<SkillCard>().prepared = true;
            skillCardsToChoose[3].GetComponent<SkillCard>().unlocked = true;
            skillCardsToChoose[3].GetComponent<SkillCard>().chooseBox = true;
            skillCardsToChoose[3].transform.parent = camera.transform;
            skillCardsToChoose[3].GetComponent<SkillCard>().skill = Skill.none;
            skillCardsToChoose[3].GetComponent<SkillCard>().doNotInterupt = false;
            
        }
	
        
//=============LVL========================================================


        public List<Skill> skillsNames;
        /// <summary>
        /// Level of the skill at the same index in skillsNames.
        /// </summary>
        public List<int> skillsLevels;


        //==========SKILL GENERATOR==============

        public List<SkillBookPage> skillBook;
        /// <summary>
        /// Pages that may still be offered; a page leaves once its level reaches maxLevel.
        /// </summary>
        public List<SkillBookPage> skillsAvaiable;
        /// <summary>
        /// The subset of skillsAvaiable whose conditions held at the last ShowNewSkills.
        /// </summary>
        public List<SkillBookPage> skillsCurrentlyAvaible;
        SingelEvent showSkillsEvent;

        /// <summary>
        /// Pages offered in the current choice, in card order.
        /// </summary>
        public List<SkillBookPage> newSkills;
        /// <summary>
        /// Refreshed in LevelSkill with the pool's names as they stood before that level-up changed
        /// it.
        /// </summary>
        public List<Skill> viewOfSkillsAvaiable;
        public GameObject newSkillBox;
        /// <summary>
        /// Any value other than none is levelled on the next Update and then reset to none.
        /// </summary>
        public Skill skillToAdd;


        /// <summary>
        /// Closes the choice: hides newSkillBox and destroys every choice card, the choose box
        /// included, after removing each from SkillsBox.skillCards. The camera size is saved and
        /// put at default here and restored on each return path below.
        /// </summary>
        public void LevelSkill(Skill name)
        {

            newSkillBox.active = false;
            foreach (GameObject card in skillCardsToChoose)
            {
                if (card)
                {
                    if(card.GetComponent<SkillCard>().skill == name && card.GetComponent<SkillCard>().veryRandomSkill)
                    {
                        GetComponent<MainGameLoop>().tutorial.InitTut(Tutorial.EventName.FirstVeryRandomSKill, 0.2f);
                    }

                    GetComponent<SkillsBox>().skillCards.Remove(card.GetComponent<SkillCard>());
                    Destroy(card);                                                                   

                        
                }
            }
            camera.GetComponent<CameraMovement>().SaveSize();
            camera.GetComponent<CameraMovement>().DefaultSize();

            viewOfSkillsAvaiable.Clear();
            for (int i = 0; i < skillsAvaiable.Count; i++)
			{
                viewOfSkillsAvaiable.Add(skillsAvaiable[i].name);
			}


            // These effects run before the level is raised, so sheepSpeed uses the old level: at
            // level 2 it passes (2 + 1) * 2 = 6, and for a first pick GetSkillLevel gives 0, so 2.
            // Buffs that change GetSkillLevel change this value too.
            switch (name)
            {
                case Skill.divisibleAttention:
                    GetComponent<Action>().Init(Action.Name.unclockPrepared);
                    break;
                case Skill.sheepSpeed:
                    GetComponent<MainGameLoop>().player.GetComponent<PlayerActiveSkills>().ChangeSheepsSpeed((GetSkillLevel(name) + 1) * 2);
                    break;
                case Skill.christmasPower:
                    GetComponent<Buffs>().RestetChristmasSpirit();
                    break;

            }

            // Already learned: the stored level is raised in place before the max-level and unlock
            // checks, so both see the new level.
            for (int i = 0; i < skillsNames.Count; i++)
            {
                if (skillsNames[i] == name)
                {
                    CheckForMaxLevel(name, ++skillsLevels[i]);
                    CheckForUnclockingNewSkill(name);
                    if (GetComponent<SkillsBox>().GetSkillCard(name))
                    {
                        GetComponent<SkillsBox>().GetSkillCard(name).Lvl(skillsLevels[i]);
                    }

                    SpecialAction(name);
                    camera.GetComponent<CameraMovement>().RestoreSize();

                    GetComponent<Action>().texts.EventEnd();
                    GetComponent<ScoreBoard>().CheckForHighScore();
                    return;
                }
            }
            // dummy is offered only when nothing else qualifies, and picking it changes nothing.
            if (name == Skill.dummy)
            {
                camera.GetComponent<CameraMovement>().RestoreSize();
                return;
            }

            // First pick: the skill is stored at level 1 and its card is unlocked in SkillsBox.
            skillsNames.Add(name);
            skillsLevels.Add(1);
            CheckForMaxLevel(name, 1);
            CheckForUnclockingNewSkill(name);

            GetComponent<SkillsBox>().UnlockSkillCard(name, 0);

            SpecialAction(name);
            camera.GetComponent<CameraMovement>().RestoreSize();
            GetComponent<Action>().texts.EventEnd();
            GetComponent<ScoreBoard>().CheckForHighScore();
        }

        /// <summary>
        /// Copies the pool page with this name into skillsCurrentlyAvaible unless that name is
        /// already there; a name not in the pool adds nothing.
        /// </summary>
        public void AddCurrent(Skill name)
        {
            foreach (SkillBookPage skill in skillsCurrentlyAvaible)
            {
                if (skill.name == name)
                {
                    return;
                }
            }
            foreach (SkillBookPage skill in skillsAvaiable)
            {
                if (skill.name == name)
                {
                    skillsCurrentlyAvaible.Add(skill);
                }
            }
        }

        /// <summary>
        /// Runs after the level is raised, so health heals by the new level, for example Heal(3) on
        /// reaching level 3; GetSkillLevel leaves health unaffected by buffs.
        /// </summary>
        void SpecialAction(Skill name)
        {
            switch (name)
            {
                case Skill.health:
                    GetComponent<MainGameLoop>().player.GetComponent<Death>().Heal(GetSkillLevel(Skill.health));
                    break;
            }
        }


        /// <summary>
        /// Only pages neither in the pool nor learned are checked, and only those listing this
        /// skill at a level it now meets. All of a page's prerequisites must then be met: a page
        /// needing shootingSpeed 2 and bulletSpeed 1 is added when shootingSpeed reaches 2 only if
        /// bulletSpeed is already learned; otherwise it waits for bulletSpeed to reach 1. The
        /// caller must have stored name in skillsNames first, because IndexOf is used on it.
        /// </summary>
        private void CheckForUnclockingNewSkill(Skill name)
        {
            for (int i = 0; i < skillBook.Count; i++)
            {
                if (!IsAvaiable(skillBook[i].name) && !isLearned(skillBook[i].name))
                {
                    for (int j = 0; j < skillBook[i].skillsNeeded.Count; j++)
                    {
                        if (skillBook[i].skillsNeeded[j] == name && skillBook[i].skillsNeededLevels[j] <= skillsLevels[skillsNames.IndexOf(name)])
                        {
                            bool notCreatable = false;
                            for (int k = 0; k < skillBook[i].skillsNeeded.Count; k++)
                            {
                                // isLearned runs first, so IndexOf here never returns -1.
                                if (!isLearned(skillBook[i].skillsNeeded[k]) || skillsLevels[skillsNames.IndexOf(skillBook[i].skillsNeeded[k])] < skillBook[i].skillsNeededLevels[k])
                                {
                                    notCreatable = true;
                                    break;
                                }

                            }
                            if (notCreatable == false)
                            {
                                skillsAvaiable.Add(skillBook[i]);
                            }
                            // Stops after the first prerequisite entry naming this skill, since
                            // the full check has already covered the whole page.
                            break;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// With maxLevel 3, reaching level 3 removes the page from the pool; being learned then
        /// keeps CheckForUnclockingNewSkill from adding it back.
        /// </summary>
        private void CheckForMaxLevel(Skill name, int level)
        {
            for (int i = 0; i < skillBook.Count; i++)
            {
                if (skillBook[i].name == name && skillBook[i].maxLevel <= level)
                {
                    RemoveSkillFromAvaiable(name);
                }
            }
        }

        private bool IsAvaiable(Skill name)
        {
            for (int i = 0; i < skillsAvaiable.Count; i++)
            {
                if (skillsAvaiable[i].name == name)
                {
                    return true;
                }
            }

            return false;
        }

        private bool isLearned(Skill name)
        {
            for (int i = 0; i < skillsNames.Count; i++)
            {
                if (skillsNames[i] == name)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Removes only the first page with this name.
        /// </summary>
        private void RemoveSkillFromAvaiable(Skill name)
        {
            for (int i = 0; i < skillsAvaiable.Count; i++)
            {
                if (skillsAvaiable[i].name == name)
                {
                    skillsAvaiable.RemoveAt(i);
                    break;
                }
            }
        }


        /// <summary>
        /// Returns 0 for an unlearned skill, the same value as the first learned one.
        /// </summary>
        private int GetSkillIndex(Skill name)
        {
            for (int i = 0; i < skillsNames.Count; i++)
            {
                if (skillsNames[i] == name)
                {
                    return i;
                }
            }

            return 0;
        }



        /// <summary>
        /// Falls back to the first page's icon, so skillBook must not be empty.
        /// </summary>
        public Sprite GetIconPref(Skill name)
        {
            for (int i = 0; i < skillBook.Count; i++)
            {
                if (skillBook[i].name == name)
                {
                    return skillBook[i].iconSprite; 
                }
            }

            return skillBook[0].iconSprite;
        }

        /// <summary>
        /// Returns the effective level after buffs, with health exempt from alzheimer and sleepy.
        /// Under alzheimer, Random.Range(0, 100) yields 0 to 99, and 51 to 99 pass, so 49 draws in
        /// 100 return 0. Sleepy halves by integer division (3 gives 1) and is checked before
        /// aggressive, which doubles only shootingSpeed. Unlearned skills give 0.
        /// </summary>
        public int GetSkillLevel(Skill name)
        {
            if (name != Skill.health && Random.Range(0, 100) > 50 && GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.alzheimer))
            {
                return 0;
            }

                for (int i = 0; i < skillsNames.Count; i++)
                {
                    if (skillsNames[i] == name)
                    {
                        if (name != Skill.health && GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.sleepy))
                        {
                            return skillsLevels[i] / 2;
                        }
                        else if (name == Skill.shootingSpeed && GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.aggressive))
                        {
                            return skillsLevels[i] * 2;
                        }

                        else
                        {
                            return skillsLevels[i];
                        }
                    }
                }

                return 0;

        }

        /// <summary>
        /// Falls back to the first page when no page has this name.
        /// </summary>
        public SkillBookPage GetSkillPage(Skill name)
        {
            for (int i = 0; i < skillBook.Count; i++)
            {
                if(skillBook[i].name == name)
                {
                    return skillBook[i];
                }
            }
            return skillBook[0];
        }

    /// <summary>
    /// Levels a page drawn evenly from the pool; an empty pool only prints a message.
    /// </summary>
    public void GiveRandomSkill()
    {
        if (skillsAvaiable.Count > 0)
        {
            LevelSkill(skillsAvaiable[Random.Range(0, skillsAvaiable.Count)].name);
        }
        else
        {
            print("AllSkillsLearnd");
        }
    }



        private bool IsGainConditionFullfiled(SkillBookPage.GainCondition cond)
        {
            foreach (SkillBookPage.GainCondition condee in currentFullFildConditions)
            {
                if (condee == cond)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Records the conditions met right now (sheep alive, hungry, sleepy, sad); nothing shown
        /// here ever removes them, so they build up over the run. It then rebuilds the offer and
        /// the showThreeSkills event from scratch.
        /// </summary>
        public void ShowNewSkills(int num)
        {

            if (GetComponent<MainGameLoop>().player && GetComponent<MainGameLoop>().player.GetComponent<PlayerActiveSkills>().sheeps.Count > 0)
            {
                FullfillCondition(SkillBookPage.GainCondition.playerSheepAlive);
            }
            if (GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.hungry))
            {
                FullfillCondition(SkillBookPage.GainCondition.fullnessLose);
            }

            if (GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.sleepy))
            {
                FullfillCondition(SkillBookPage.GainCondition.staminaLose);
            }
            if (GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.sad))
            {
                FullfillCondition(SkillBookPage.GainCondition.senityLose);
            }

            newSkills.Clear();
            skillsCurrentlyAvaible.Clear();
            showSkillsEvent.text.Clear();
            showSkillsEvent.options.Clear();
            showSkillsEvent.text.Add("Choose new skill:");

            foreach (SkillBookPage skill in skillsAvaiable)
            {
                bool ok = true;
                // A skill whose effective level is 0 needs all its unlockConditions, if it has
                // any; otherwise every gainCondition must hold. Alzheimer can make a learned skill
                // read as 0 here.
                if (GetSkillLevel(skill.name) == 0 && skill.unlockConditions.Count != 0)
                {
                    foreach (SkillBookPage.GainCondition cond in skill.unlockConditions)
                    {
                        if(!IsGainConditionFullfiled(cond))
                        {
                            ok = false;
                        }
                    }
                }
                else
                {
                    foreach (SkillBookPage.GainCondition cond in skill.gainConditions)
                    {
                        if (!IsGainConditionFullfiled(cond))
                        {
                            ok = false;
                        }
                    }
                }
                if (ok)
                {
                    AddCurrent(skill.name);
                }
            }

            List<SkillBookPage> avaiableFrom = new List<SkillBookPage>();
            for (int i = 0; i < skillsCurrentlyAvaible.Count; i++)
            {
                avaiableFrom.Add(skillsCurrentlyAvaible[i]);
            }
            // num is capped to the eligible count: with num 3 and two eligible pages, two cards
            // are filled. With none, one dummy card is offered.
            if (avaiableFrom.Count < num)
            {
                num = avaiableFrom.Count;
                if(num == 0) 
                {
                    avaiableFrom.Add(GetSkillPage(Skill.dummy));
                    num = 1;

                }
            }

            GetComponent<MainGameLoop>().camera.GetComponent<AudioSourcer>().Play(9);
            GetComponent<MainGameLoop>().tutorial.InitTut(Tutorial.EventName.newSkill, 0);

            newSkillBox.active = true;
            // Draws pages without repetition into slots 0 to num - 1, so num must not exceed the
            // slots in skillCardsToChoose; slots past num are not refilled.
            for (int i = 0; i < num; i++)
            {
               int rand = Random.Range(0, avaiableFrom.Count);
               newSkills.Add(avaiableFrom[rand]);
               GetComponent<SkillsBox>().UnlockCard(skillCardsToChoose[i].GetComponent<SkillCard>(), avaiableFrom[rand].name, 1, true, GetSkillLevel(avaiableFrom[rand].name));
               skillCardsToChoose[i].GetComponent<SkillCard>().activeSkill = true;
               skillCardsToChoose[i].GetComponent<SkillCard>().EnableCheck();
                avaiableFrom.RemoveAt(rand);
               // Each text line after the heading pairs with one giveNewSkill option, in card
               // order.
               showSkillsEvent.text.Add(newSkills[i].stringName + ": " + newSkills[i].quickDescription);
               showSkillsEvent.options.Add(Action.Name.giveNewSkill);
            }
            VisibleChooseCards(true);
            avaiableFrom.Clear();

            showSkillsEvent.Init();

            
        }

	// Update is called once per frame
	void Update () {

        // Lets other code request a level-up by setting skillToAdd; it is levelled here and then
        // cleared.
        if (skillToAdd != Skill.none)
        {
            LevelSkill(skillToAdd);
            skillToAdd = Skill.none;
        }
	}
}
