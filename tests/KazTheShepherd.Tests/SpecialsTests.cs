/*
 * Tests the bed, food and person specials by walking onto the action square beside each one. Enter
 * begins seed 1 with Game.Ensure(special) as the setup callback, finds the room whose actioner
 * name starts with that special, and places the player two squares to its left. StepOn presses D
 * to move onto the action square and waits 180 frames for the box to type; StepOff presses A to
 * move back. For person tests, Meet assigns a chosen NPC to the actioner before the player steps
 * on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs: sleep in a bed, pick up food and eat it, talk to the dungeon's people.
public class SpecialsTests
{
    public SpecialsTests() => Game.NewPlayer();

    static Texts Box => GameObject.Find("Text").GetComponent<Texts>();
    static PlayerNeeds Needs => Game.Player.GetComponent<PlayerNeeds>();
    static Death Hearts => Game.Player.GetComponent<Death>();

    // A new run with the player in the level's room of this special, two squares left of it.
    static ActionerPleacer Enter(string special)
    {
        Game.Begin(1, () => Game.Ensure(special));
        Room room = Game.Dungeon.rooms.Select(r => r.GetComponent<Room>()).First(r => r.actionerRef && r.actionerRef.name.StartsWith(special));
        ActionerPleacer actioner = room.actionerRef.GetComponent<ActionerPleacer>();
        // xM.xM is two squares left of the special, so a single D lands on the square beside it.
        Game.Player.GetComponent<SquareMovement>().Pleace(actioner.square.xM.xM);
        Game.Dungeon.GetComponent<DungeonDepthColorignExec>().UpdateDeapthColoring(room);
        return actioner;
    }

    // Onto the action square left of the special, and the box has time to type.
    static void StepOn()
    {
        Game.Hold(KeyCode.D, 1);
        EngineLoop.Run(180);
    }

    static void StepOff()
    {
        Game.Hold(KeyCode.A, 1);
    }

    static void Meet(ActionerPleacer person, string name)
    {
        NPCsHolder holder = GameObject.Find("NPCs Holder").GetComponent<NPCsHolder>();
        // First throws if no NPC name starts with the given prefix, which fails the test.
        person.GetComponent<NPCActivator>().PrepareNPC(holder.NPCs.First(npc => npc.name.StartsWith(name)));
    }

    [Fact]
    public void BedSleepsTheTiredAndHealsHimButNotTheRestedNorTheSleepless()
    {
        Enter("bed");
        StepOn();
        // With stamina still full the bed refuses.
        Assert.Equal("You are not sleepy.", Box.texts[0]);
        StepOff();
        // Draining 120 stamina makes the player tired, but insomnia still blocks sleep.
        Needs.Add(CollectableInfo.Name.stamina, -120);
        Game.Orange.GetComponent<Buffs>().AddBuff(Buffs.Name.insomnia);
        StepOn();
        Assert.Equal("You can't sleep.", Box.texts[0]);
        StepOff();
        Game.Orange.GetComponent<Buffs>().DeBuff(Buffs.Name.insomnia);
        // With insomnia removed and a heart lost, the bed offers sleep.
        Hearts.DemagePlayer();
        StepOn();
        Assert.Equal("You are tired. Sleep here?", Box.texts[0]);
        Game.Hold(KeyCode.Return, 1);
        // After 120 frames of sleep, stamina is 90, fullnes is 85, the hearts are back at 3 and
        // walking is re-enabled.
        EngineLoop.Run(120);
        Assert.Equal(90, Needs.stamina);
        Assert.Equal(85, Needs.fullnes);
        Assert.Equal(3, Hearts.livePoints);
        Assert.True(Game.Player.GetComponent<PlayerMovement>().enabled);
        Game.NoException();
    }

    [Fact]
    public void UsedUpBedIsGoneAndItsSquaresCanBeWalkedAgain()
    {
        ActionerPleacer bed = Enter("bed");
        List<Square> actioners = bed.actioners;
        Square square = bed.square;
        // Each of the bed's amountOfPossibleUses rounds drains stamina first so the offer appears,
        // then sleeps and steps off.
        for (int uses = bed.amountOfPossibleUses; uses > 0; uses--)
        {
            Needs.Add(CollectableInfo.Name.stamina, -120);
            StepOn();
            Game.Hold(KeyCode.Return, 1);
            EngineLoop.Run(120);
            StepOff();
        }
        StepOn();
        // After the last use the bed object compares false. The list and square captured earlier
        // still show the action squares reverted.
        Assert.False(bed);
        Assert.DoesNotContain(actioners, s => s.type == Square.Type.action);
        StepOff();
        // Stepping on and pressing D again now reaches the bed's own square.
        StepOn();
        Game.Hold(KeyCode.D, 1);
        Assert.Equal(square, Game.Player.GetComponent<SquareMovement>().square);
        Game.NoException();
    }

    [Fact]
    public void FoodIsPickedUpAndEatenWhileThereIsSome()
    {
        ActionerPleacer food = Enter("food");
        List<Square> actioners = food.actioners;
        CollectableInfo collect = Game.Orange.GetComponent<CollectableInfo>();
        StepOn();
        Assert.Equal(1, collect.GetCount(CollectableInfo.Name.food));
        // Stepping on picks up one food, shows "- 1" and turns the action squares back to normal.
        Assert.Equal("- 1", collect.textEditor.text);
        Assert.DoesNotContain(actioners, s => s.type == Square.Type.action);
        Needs.Add(CollectableInfo.Name.fullnes, -120);
        Hearts.DemagePlayer();
        // E eats the food, setting fullnes to 90 and refilling the lost heart.
        Game.Hold(KeyCode.E, 1);
        Assert.Equal(0, collect.GetCount(CollectableInfo.Name.food));
        Assert.Equal(90, Needs.fullnes);
        Assert.Equal(3, Hearts.livePoints);
        Needs.Add(CollectableInfo.Name.fullnes, -120);
        int hungry = Needs.fullnes;
        // With no food left, E leaves fullnes unchanged.
        Game.Hold(KeyCode.E, 1);
        Assert.Equal(hungry, Needs.fullnes);
        Game.NoException();
    }

    [Fact]
    public void PersonsChosenReplyAppliesItsNeedsAndActionThenHeHasNothingMoreToSay()
    {
        ActionerPleacer person = Enter("person");
        Meet(person, "traveller");
        StepOn();
        Assert.Equal("A traveller rests by a small fire.", Box.texts[0]);
        // The reply options sit at the end of texts, so the first one is at Count - optionsNum.
        Assert.Equal("Rest by the fire.", Box.texts[Box.texts.Count - Box.optionsNum]);
        Needs.Add(CollectableInfo.Name.senity, -50);
        Needs.Add(CollectableInfo.Name.stamina, -120);
        // The reply is chosen directly rather than with keys.
        Box.singelEvent.ChooseOption(0);
        Assert.Equal(95, Needs.senity);
        Assert.Contains(": + 20 SANITY :", Box.texts);
        // The stamina change shows only after 120 frames, while the sanity change is already in
        // place before this wait.
        EngineLoop.Run(120);
        Assert.Equal(90, Needs.stamina);
        StepOff();
        StepOn();
        // Talking again after the reply gives only this line.
        Assert.Equal("There is nothing more to say.", Box.texts[0]);
        Game.NoException();
    }

    [Fact]
    public void TheStrangersCloserLookBringsOutAWolf()
    {
        ActionerPleacer person = Enter("person");
        Meet(person, "stranger");
        StepOn();
        Box.singelEvent.ChooseOption(0);
        // The first reply puts a wolf clone on the person's square.
        Assert.Equal("wolf(Clone)", person.square.objOnIt.name);
        Game.NoException();
    }

    [Fact]
    public void DisappearingPersonFadesOutAndFreesItsSquares()
    {
        ActionerPleacer person = Enter("person");
        Meet(person, "ghost");
        StepOn();
        Box.singelEvent.ChooseOption(0);
        EngineLoop.Run(30);
        // After 30 frames the person is partly faded and no longer blocks its square, which D then
        // enters.
        Assert.True(person.GetComponent<SpriteRenderer>().color.a < 1);
        Assert.DoesNotContain(person.actioners, s => s.type == Square.Type.action);
        Game.Hold(KeyCode.D, 1);
        Assert.Equal(person.square, Game.Player.GetComponent<SquareMovement>().square);
        Game.NoException();
    }
}
