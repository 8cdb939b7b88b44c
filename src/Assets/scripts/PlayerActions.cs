/*
 * Builds the player's "What do you want to do?" menu in the playerActions event. UpIt clears the
 * menu, then adds label and option pairs depending on the biome, sheep, buffs, skills and food.
 * Update starts the skills or eat action directly from the keyboard or the pad.
 */
using UnityEngine;

public class PlayerActions : MonoBehaviour
{


    private SingelEvent eventHold;
    public ControlsSettings control;

    // Start is called before the first frame update
    void Start()
    {
        eventHold = GetComponent<EventsHolder>().GetEvent(SingelEvent.Name.playerActions);
    }
    public void UpIt()
    {
        // Fetched again here, so UpIt does not depend on Start having run.
        eventHold = GetComponent<EventsHolder>().GetEvent(SingelEvent.Name.playerActions);
        // text gets the question first, so text[i + 1] labels options[i]; adding to only one of
        // the lists shifts every later label.
        eventHold.text.Clear();
        eventHold.options.Clear();
        eventHold.text.Add("What do you want to do?");
        if (GetComponent<MainGameLoop>().currentBiom == MainGameLoop.GenType.myFarm)
        {
            eventHold.text.Add("Go to home.");
            eventHold.options.Add(Action.Name.goToHome);
        }
        else
        if (GetComponent<MainGameLoop>().currentBiom != MainGameLoop.GenType.myFarm  && GetComponent<MainGameLoop>().currentBiom != MainGameLoop.GenType.forestClearing)
        {
            eventHold.text.Add("Go to...");
            eventHold.options.Add(Action.Name.showPossibleRoutes);
        }
        eventHold.text.Add("Skills.");
        eventHold.options.Add(Action.Name.showSkills);
        if (GetComponent<MainGameLoop>().currentBiom == MainGameLoop.GenType.myFarm)
        {
            // The sheep holder and taker sit on the player's third child.
            if (GetComponent<MainGameLoop>().player.transform.GetChild(2).GetComponent<PlayerSheepsHolder>().sheeps.Count > 0)
            {
                eventHold.text.Add("Releas sheep companions.");
                eventHold.options.Add(Action.Name.ReleasSheeps);
            }
            // Hiring needs all three conditions: no taking already active, no sheepsDeppresed buff
            // and a sheepCompanion skill level above 0.
            if (!GetComponent<MainGameLoop>().player.transform.GetChild(2).GetComponent<SheepCompanionsTaker>().active &&
                !GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.sheepsDeppresed) && 
                GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.sheepCompanion) > 0)
            {
                eventHold.text.Add("Hire sheep companions.");
                eventHold.options.Add(Action.Name.sheepCompanionTakingInit);
            }
        }
        if (GetComponent<CollectableInfo>().GetCount(CollectableInfo.Name.food) > 0)
        {
            eventHold.text.Add("Eat.");
            eventHold.options.Add(Action.Name.eatIt);
        }
        // Controls, Menu and Nothing always close the list, so Nothing is the last option.
        eventHold.text.Add("Controls.");
        eventHold.options.Add(Action.Name.showControl);
        eventHold.text.Add("Go to Menu.");
        eventHold.options.Add(Action.Name.Manu);
        eventHold.text.Add("Nothing.");
        eventHold.options.Add(Action.Name.none);
    }
    // Update is called once per frame
    void Update()
    {
        // The inventory key, the inventory pad button and Tab all open skills; E starts eating.
        if (Input.GetKeyDown(control.Inventory) || Input.GetButtonDown(control.InventoryC) || Input.GetKeyDown(KeyCode.Tab))
        {
            GetComponent<Action>().Init(Action.Name.showSkills);
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            GetComponent<Action>().Init(Action.Name.eatIt);
        }
    }
}
