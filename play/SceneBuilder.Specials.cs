// The start: the rooms' specials (bed, food, people), the NPCs Holder with its people, the bed's events.
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneBuilder
{
    // The bed's events (before PlayerSkills, like every SingelEvent).
    static void BuildSpecialEvents()
    {
        // The events object is parented to orange, so these events are built as part of it;
        // BuildOrange calls this between BuildEvents and BuildSkillPages.
        GameObject events = Make("special events", orange);
        SingelEvent sleep = Event(events, SingelEvent.Name.openDoor, "You are tired. Sleep here?", "Yes.", "No.");
        // The options are added in the same order as the answers passed to Event above, so "Yes."
        // pairs with Action.Name.sleep and "No." pairs with none.
        sleep.options.AddRange(new[] { Action.Name.sleep, Action.Name.none });
        // A message with no answers and so no options.
        Event(events, SingelEvent.Name.notSleepy, "You are not sleepy.");
    }

    // The special rooms of every level: always a bed and a person, food by chance.
    static List<RoomPref> SpecialRooms()
    {
        // The bed and the person use minCount 1, while food uses 0, so a level can have no food
        // room but has at least one bed room and one person room.
        RoomPref bed = SpecialRoom("bed room", BedPrefab(), 1);
        RoomPref food = SpecialRoom("food room", FoodPrefab(), 0);
        // BuildNPCs runs after the bed and food rooms and before the person prefab, so the NPCs
        // Holder and its people exist before the person special whose NPCActivator picks from
        // them.
        BuildNPCs();
        RoomPref person = SpecialRoom("person room", PersonPrefab(), 1);
        return new List<RoomPref> { bed, food, person };
    }

    static RoomPref SpecialRoom(string name, GameObject special, int minCount)
    {
        // RoomPref turns 12, 12 into the ranges sizeX (12, 13) and sizeY (12, 13).
        RoomPref room = RoomPref(Prefab(name), 12, 12);
        room.special = special;
        // One square, matching the single centre square that Special surrounds with its four
        // action squares.
        room.specialSize = new Vector2(1, 1);
        room.minCount = minCount;
        // All three special rooms share maxCount 2 and chance 50 and differ only in minCount.
        room.maxCount = 2;
        room.chance = 50;
        return room;
    }

    // A 1x1 special with an action square on each side, for the player.
    static ActionerPleacer Special(string name, Action.Name onEnter, Color color)
    {
        GameObject special = Prefab(name);
        Depth(special);
        ActionerPleacer actioner = special.AddComponent<ActionerPleacer>();
        // These are offsets from the special's square: left, right, below and above, one action
        // square on each side.
        actioner.positions = new List<Vector2> { new Vector2(-1, 0), new Vector2(1, 0), new Vector2(0, -1), new Vector2(0, 1) };
        // Only a square of the player type sets off the enter action, so monsters crossing these
        // squares do not.
        actioner.triggerers = new List<Square.Type> { Square.Type.player };
        actioner.actionOnEnter = onEnter;
        actioner.actionOnExit = Action.Name.none;
        actioner.squaresColor = color;
        return actioner;
    }

    static GameObject BedPrefab()
    {
        // The bed is the only special with an enter action (sleepInit); food and person pass
        // Action.Name.none.
        ActionerPleacer bed = Special("bed", Action.Name.sleepInit, new Color(0, 0, 0.2f, 0));
        // destroyWithAmount is paired with amountOfPossibleUses = 2, so removal is tied to a count
        // of two uses.
        bed.destroyWithAmount = true;
        bed.amountOfPossibleUses = 2;
        return bed.gameObject;
    }

    static GameObject FoodPrefab()
    {
        ActionerPleacer food = Special("food", Action.Name.none, new Color(0.2f, 0.1f, 0, 0));
        // Food is collected as CollectableInfo.Name.food, and the "empty basket" sprite is what
        // onDestroy holds for it.
        food.collectable = true;
        food.collectName = CollectableInfo.Name.food;
        food.onDestroy = new Sprite("empty basket");
        return food.gameObject;
    }

    static GameObject PersonPrefab()
    {
        ActionerPleacer person = Special("person", Action.Name.none, new Color(0.2f, 0.2f, 0, 0));
        SingelEvent talk = person.gameObject.AddComponent<SingelEvent>();
        // The conversation event is marked notInit, and the converter and NPC activator on the
        // same object drive it.
        talk.name = SingelEvent.Name.coversation;
        talk.notInit = true;
        person.gameObject.AddComponent<SingleEventConverter>();
        NPCActivator activator = person.gameObject.AddComponent<NPCActivator>();
        // "nobody" is not in the holder's NPCs list from BuildNPCs, so it is reached only through
        // this field, with one closing line and levels 0 to 1000.
        activator.nothingToDoNpc = Person("nobody", 0, 1000);
        Say(activator.nothingToDoNpc.gameObject, null, "There is nothing more to say.");
        // Dispear is added disabled, so it does nothing until something enables it.
        person.gameObject.AddComponent<Dispear>().enabled = false;
        return person.gameObject;
    }

    // The dungeon's people; NPCActivators pick one whose levels hold the current level.
    static void BuildNPCs()
    {
        NPCsHolder holder = Make("NPCs Holder").AddComponent<NPCsHolder>();

        // Levels 0 to 1000 make the cook available on every practical level; only the elder and
        // the stranger narrow the range.
        NPC cook = Person("cook", 0, 1000);
        // A null option makes this a top-level line named by its first text; the replies below are
        // made as its children.
        Line stew = Say(cook.gameObject, null, "A cook stirs a pot of stew.", "\"Hungry, shepherd?\"");
        Need(Say(stew.gameObject, "Yes, a bowl.", "\"Eat, it is still warm.\""), CollectableInfo.Name.fullnes, 30);
        Line ration = Say(stew.gameObject, "Sell me a ration.", "\"It will cost you some blood.\"");
        // Chained Need calls add food +1 and then hearth -10 to the same line, keeping
        // collectables and collectablesValues aligned by index.
        Need(Need(ration, CollectableInfo.Name.food, 1), CollectableInfo.Name.hearth, -10);
        // Need and Say return the line itself, so the flag is set on this reply.
        Say(stew.gameObject, "No, thanks.", "\"Suit yourself.\"").doNotChangeThisNPC = true;
        Line starved = Say(cook.gameObject, null, "A cook looks at you.", "\"You look hungry! Eat this.\"");
        // The second top-level line is conditional and is tied to the hungry buff, so the cook has
        // a different opening for a hungry player.
        starved.condition = true;
        starved.haveCond = true;
        starved.buffCondition = Buffs.Name.hungry;
        Need(Need(starved, CollectableInfo.Name.fullnes, 50), CollectableInfo.Name.food, 1);

        NPC traveller = Person("traveller", 0, 1000);
        Line fire = Say(traveller.gameObject, null, "A traveller rests by a small fire.", "\"Sit down, shepherd.\"");
        // Need returns the same Line it was given, so rest holds both the reply and its senity +20
        // before its action is set.
        Line rest = Need(Say(fire.gameObject, "Rest by the fire.", "You doze off by the fire."), CollectableInfo.Name.senity, 20);
        rest.action = Action.Name.sleep;
        Line wood = Say(fire.gameObject, "Help him carry wood.", "\"Thank you. Take this.\"");
        Need(Need(wood, CollectableInfo.Name.stamina, -30), CollectableInfo.Name.food, 1);
        Say(fire.gameObject, "Walk on.", "\"Safe roads.\"").doNotChangeThisNPC = true;

        NPC shaman = Person("shaman", 0, 1000);
        Line bones = Say(shaman.gameObject, null, "A shaman shakes a bag of bones.", "\"What do you ask of the spirits?\"");
        // The action is set on the reply that Need returns, together with the senity -10 cost.
        Need(Say(bones.gameObject, "Cure my troubles.", "\"Your troubles leave you.\""), CollectableInfo.Name.senity, -10).action = Action.Name.BUFFremoveUnpernament;
        Need(Say(bones.gameObject, "Make my gifts last.", "\"What you have, you keep.\""), CollectableInfo.Name.hearth, -10).action = Action.Name.BUFFpernamentUnprenament;
        Say(bones.gameObject, "Surprise me.", "\"Take the good with the bad.\"").action = Action.Name.BUFFaddPossitiveAndNegative;
        Say(bones.gameObject, "Nothing.", "\"The spirits wait.\"").doNotChangeThisNPC = true;

        NPC ghost = Person("ghost", 0, 1000);
        Line girl = Say(ghost.gameObject, null, "A pale girl stands here.", "\"Have you seen my sheep?\"");
        // Both of the ghost's replies set disappear and differ only in the sign of the senity
        // change, +20 or -20.
        Need(Say(girl.gameObject, "I will find it.", "\"Thank you...\"", "She fades away."), CollectableInfo.Name.senity, 20).disappear = true;
        Need(Say(girl.gameObject, "Go away.", "She fades away, crying."), CollectableInfo.Name.senity, -20).disappear = true;

        // Levels 0 to 4 limit the elder to the early levels, unlike the 0 to 1000 range of the
        // others.
        NPC elder = Person("elder", 0, 4);
        Line greet = Say(elder.gameObject, null, "An old shepherd warms his hands.", "\"Sit with me a while.\"");
        Line gift = Say(elder.gameObject, null, "The old shepherd smiles.", "\"You came back. Take my gift.\"");
        // gift starts disabled while greet does not, so the elder first opens with greet.
        gift.disenable = true;
        Line story = Say(greet.gameObject, "Tell me of this place.", "\"Down here the sheep turned wild.\"", "\"Come back later, I have a gift.\"");
        story.doNotChangeThisNPC = true;
        // The two lists pair by index: gift is set to true and greet to false, so after the story
        // the elder's enabled opening becomes the gift line.
        story.lineToEnable = new List<Line> { gift, greet };
        story.enableLineToEnable = new List<bool> { true, false };
        Say(greet.gameObject, "Not now.", "\"Later, then.\"").doNotChangeThisNPC = true;
        Line thanks = Say(gift.gameObject, "Thank you.", "You feel the spirit of Christmas.");
        thanks.giveSkill = true;
        // Only this reply gives a skill; the others work through collectables, actions or flags.
        thanks.skill = PlayerSkills.Skill.christmasPower;

        // Starting at level 1, the stranger does not appear on level 0.
        NPC stranger = Person("stranger", 1, 1000);
        Line fleece = Say(stranger.gameObject, null, "A stranger in a sheep's fleece.", "\"Come closer...\"");
        // This reads the fifth monster in the spawner's list, so BuildMonsters must fill at least
        // five entries before BuildDungeonPrefs calls into here; BuildDungeon sets
        // dungeonGenerator and calls BuildMonsters first.
        Say(fleece.gameObject, "Come closer.", "It was a wolf!").creatureToSpawn = dungeonGenerator.GetComponent<DungeonGen>().spawnerGen.monsters[4];
        Say(fleece.gameObject, "Back away.", "\"Another time, then.\"").doNotChangeThisNPC = true;

        holder.NPCs = new List<NPC> { cook, traveller, shaman, ghost, elder, stranger };
    }

    static NPC Person(string name, int fromLevel, int toLevel)
    {
        NPC npc = Prefab(name).AddComponent<NPC>();
        // x is the first level and y the last level on which the person can appear.
        npc.lvlsOfAppearing = new Vector2(fromLevel, toLevel);
        return npc;
    }

    // A line under a person or under another line (then it is a reply, named by option).
    static Line Say(GameObject parent, string option, params string[] text)
    {
        // A reply is named by its option and a top-level line by text[0], so a top-level line
        // needs at least one text.
        Line line = Make(option ?? text[0], parent).AddComponent<Line>();
        // Top-level lines get an empty option string instead of null.
        line.optionNama = option ?? "";
        line.text.AddRange(text);
        return line;
    }

    static Line Need(Line line, CollectableInfo.Name name, int value)
    {
        // The name and its value go into parallel lists at the same index, and the line is
        // returned so calls can be chained.
        line.collectables.Add(name);
        line.collectablesValues.Add(value);
        return line;
    }
}
