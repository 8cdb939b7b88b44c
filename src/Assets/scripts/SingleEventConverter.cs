/*
 * Runs NPC dialogue as a tree of Line components. ActivateLine fills this object's SingelEvent
 * with a line's text, its resource changes and one option per available child line. Choose maps
 * the picked index back to that child and activates it. Choose turns player movement off, and
 * FinishLine turns it back on once a line has no further choices. FinishLine also runs the line's
 * action and its optional effects: the NPC vanishing, a creature spawning, a skill levelling up,
 * or the NPC being reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class SingleEventConverter : MonoBehaviour {
    Line currentLine;
    SingelEvent singleEvent;
    Buffs buffs;
    PlayerNeeds playerNeeds;
    List<Line> possibleLines;

    public void Choose(int num) {
        playerNeeds.GetComponent<PlayerMovement>().enabled = false;
        print("i did something");
        // num indexes possibleLines, which is the list built by the last ActivateLine call that
        // offered choices.
        ActivateLine(possibleLines[num]);
    }
    void FinishLine(Line line) {
        GetComponent<ActionerPleacer>().square.room.dungeon.orange.GetComponent<MainGameLoop>().player.GetComponent<PlayerNeeds>().EventHandler(PlayerNeeds.Event.npcInteractEnd);
        playerNeeds.GetComponent<PlayerMovement>().enabled = true;
        print("i did something more");
        buffs.GetComponent<Action>().Init(line.action);
        if (line.disappear) {
            Destroy(GetComponent<DepthColoring>());
            GetComponent<Dispear>().enabled = true;
            // The NPC's own square and its actioner squares are set back to empty once it
            // disappears.
            foreach (Square square in GetComponent<ActionerPleacer>().actioners) {
                square.type = Square.Type.empty;
            }
            GetComponent<ActionerPleacer>().square.type = Square.Type.empty;
        }
        if (line.creatureToSpawn) {
            GetComponent<ActionerPleacer>().spawnPref = line.creatureToSpawn;
            GetComponent<ActionerPleacer>().Spawn();
        }
        if (line.giveSkill) {
            GameObject.Find("orange").GetComponent<PlayerSkills>().LevelSkill(PlayerSkills.Skill.christmasPower);
        }
        if (line.destroyThisLine) {
            Destroy(line.gameObject);
        }
        if (!line.doNotChangeThisNPC) {
            GetComponent<NPCActivator>().PrepareNPC();
        }
        
    }
    public void ActivateLine(Line line) {
        if (line.disenable)
            return;
        // A portal line hands over to its target entirely, so its own text, collectables and
        // lineToEnable toggles are ignored.
        if (line.portalLine) {
            ActivateLine(line.portalLine);
            return;
        }
        for (int i = 0; i < line.collectables.Count; i++) {
            // Collectables are applied before any text is shown, at twice the listed value, while
            // the text lines below show the unscaled value.
            playerNeeds.Add(line.collectables[i], line.collectablesValues[i]*2);
        }
        currentLine = line;
        singleEvent.ClearIt();
        foreach(string text in line.text) {
            singleEvent.text.Add(text);
        }
        for(int i = 0; i < line.collectables.Count; i++) {
            string text = ": ";
            if (line.collectablesValues[i] > 0) {
                text += "+ ";
            }
            else {
                text += "- ";
            }
            // Example: a hearth value of -25 displays ": - 2 HEALTH :", because health is shown in
            // tenths with integer division. A value of zero also gets "- ".
            int amount = Mathf.Abs(line.collectablesValues[i]);
            if (line.collectables[i] == CollectableInfo.Name.hearth)
                amount /= 10;
            text += amount + " ";
            switch (line.collectables[i]) {
                case CollectableInfo.Name.food:
                    text += "FOOD RATION ";
                    break;
                case CollectableInfo.Name.hearth:
                    text += "HEALTH ";
                    break;
                case CollectableInfo.Name.stamina:
                    text += "STAMINA ";
                    break;
                case CollectableInfo.Name.fullnes:
                    text += "FULLNESS ";
                    break;
                case CollectableInfo.Name.senity:
                    text += "SANITY ";
                    break;
            }
            text += ":";
            singleEvent.text.Add(text);
        }
        if (line.transform.childCount > 0) {
            singleEvent.text.Add("...");
            possibleLines = CreateListOfPossibleLines(line.gameObject);
            // With randomizeOne, one child is drawn and stored in theOne, and keepOne makes later
            // visits reuse it. The player sees only "continue".
            if (line.randomizeOne && possibleLines.Count > 0) {
                if (line.keepOne && line.theOne) {
                    possibleLines.Clear();
                    possibleLines.Add(line.theOne);
                }
                else{
                    Line theOne = possibleLines[Random.Range(0, possibleLines.Count)];
                    line.theOne = theOne;
                    possibleLines.Clear();
                    possibleLines.Add(theOne);
                } 
                singleEvent.options.Add(Action.Name.none);
                singleEvent.text.Add("continue");
            }
                
            else {
                foreach (Line possibleLine in possibleLines) {
                    singleEvent.options.Add(Action.Name.none);
                    singleEvent.text.Add(possibleLine.optionNama);
                }
                // If every child is filtered out, the line ends at once, as if it had no children.
                if (singleEvent.options.Count == 0) {
                    GetComponent<NPCActivator>().PrepareNPC();
                    FinishLine(currentLine);
                }
            }
        }
        else  {
            FinishLine(currentLine);
        }

        print(singleEvent.text[0]);
        singleEvent.Init();
        // The enable toggles run after the event is shown, so they affect later visits and not the
        // options already built.
        for(int i = 0; i < line.lineToEnable.Count; i++) {
            line.lineToEnable[i].disenable = !line.enableLineToEnable[i];
        }
        
    }
    public List<Line> CreateListOfPossibleLines(GameObject obj) {
        List<Line> lineToReturn = new List<Line>();
        for (int i = 0; i < obj.transform.childCount; i++) {
            Line line = obj.transform.GetChild(i).GetComponent<Line>();
            if (line.disenable)
                continue;
            // A conditional line is offered only when whether the player has buffCondition matches
            // haveCond.
            if (line.condition)
                if (line.haveCond != buffs.DoesItHasBuff(line.buffCondition))
                    continue;
            lineToReturn.Add(line);
        }
        return lineToReturn;
    }

    void Start () {
        singleEvent = GetComponent<SingelEvent>();
        buffs = GameObject.Find("orange").GetComponent<Buffs>();
        playerNeeds = buffs.GetComponent<MainGameLoop>().player.GetComponent<PlayerNeeds>();
	}
}
