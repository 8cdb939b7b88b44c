/*
 * Drives the game through simulated keys, mouse and frames to check the active skills. Each test
 * learns skills with Learn, which fixes the page's cost, condition and cooldown so the numbers are
 * known. Drag and Prepare then move a card into a HUD slot and pick it, and Q (or a shot key) uses
 * it while EngineLoop runs frames. Place measures cards relative to the camera, so places taken
 * before and after a drag can be compared. Effect arranges a skill's target after Prepare and
 * before Q, and returns a check that is run after Q.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Skill = PlayerSkills.Skill;

// Jobs: prepare an active skill into a HUD slot (a drag in the book), pick the slot (1-5), use it (Q, or the shot keys).
public class ActiveSkillTests
{
    /// <summary>
    /// xUnit builds a new instance for every test case, so each test starts from a fresh player
    /// before it calls Game.Begin.
    /// </summary>
    public ActiveSkillTests() => Game.NewPlayer();

    /// <summary>
    /// Learn gives every page this cost, so a skill's price shows up as a drop in Needs.stamina.
    /// </summary>
    const CollectableInfo.Name Stamina = CollectableInfo.Name.stamina;
    /// <summary>
    /// The book's state is read from Game.Orange and the effects from Game.Player. Each getter
    /// looks its component up again on every use, so it follows the objects the current run made.
    /// </summary>
    static PlayerSkills Skills => Game.Orange.GetComponent<PlayerSkills>();
    static SkillsBox Box => Game.Orange.GetComponent<SkillsBox>();
    static PlayerActiveSkills Active => Game.Player.GetComponent<PlayerActiveSkills>();
    static PlayerNeeds Needs => Game.Player.GetComponent<PlayerNeeds>();

    // Learns a skill as the skill choice does, with the page's per-run draw (cost, prepare condition, cooldown) set here.
    static SkillCard Learn(Skill skill, int costAmount = 10, SkillsBox.Condition condition = SkillsBox.Condition.day, float cooldown = 1, int perRooms = 1)
    {
        // With the defaults, a skill costs 10 stamina, can be prepared under the day condition,
        // has cooldown 1 and comes back after 1 room.
        SkillBookPage page = Skills.GetSkillPage(skill);
        page.cost = Stamina;
        page.costAmount = costAmount;
        page.condition = condition;
        page.cooldown = cooldown;
        page.perRoomAmount = perRooms;
        Skills.LevelSkill(skill);
        return Box.GetSkillCard(skill);
    }

    // Where a card of the book stands on the screen (the book moves with the camera).
    static Vector3 Place(Component card) => card.transform.position - Camera.main.transform.position;

    /// <summary>
    /// On failure the message names the card and gives both places.
    /// </summary>
    static void AtPlace(Vector3 place, Component card) => Assert.True(place == Place(card), card.name + " at " + Place(card) + ", not " + place);

    /// <summary>
    /// An open slot is a box card that is prepared and unlocked but holds no skill and is not a
    /// choose box. First throws if none is left, so a test can prepare only as many cards as there
    /// are open slots.
    /// </summary>
    static SkillCard OpenSlot => Box.skillCards.First(card => card.prepared && card.unlocked && card.skill == Skill.none && !card.chooseBox);

    /// <summary>
    /// Two frames after moving let the game see the pointer over the target before any button
    /// change.
    /// </summary>
    static void Point(Component at)
    {
        Input.SetMousePosition(Camera.main.WorldToScreenPoint(at.transform.position));
        EngineLoop.Run(2);
    }

    // Opens the book (Tab), drags the card onto the slot with the mouse and closes the book.
    static void Drag(Component card, Component slot)
    {
        Game.Hold(KeyCode.Tab, 1);
        Point(card);
        // The press gets a frame of its own before the pointer moves, so it lands on the card and
        // the release lands on the slot.
        Input.SetMouseButton(0, true);
        EngineLoop.Run(1);
        Point(slot);
        Input.SetMouseButton(0, false);
        // Two frames after the release let the game handle the drop over the slot before Tab
        // closes the book.
        EngineLoop.Run(2);
        Game.Hold(KeyCode.Tab, 1);
    }

    // Drags the card onto the first open slot and picks that slot with its number key.
    static SkillCard Prepare(SkillCard card)
    {
        // The slot is taken before the drag, because afterwards it is no longer prepared and would
        // not count as open.
        SkillCard slot = OpenSlot;
        Drag(card, slot);
        // KeyCode.Alpha1 plus the slot's index picks it: index 0 is key 1 and index 1 is key 2.
        // The HUD copy sits at that same index.
        Game.Hold(KeyCode.Alpha1 + slot.index, 1);
        return Box.hudCards[slot.index];
    }

    [Fact]
    public void DraggingACardOntoASlotMovesItThereShowsItsCopyOnTheHudAndPaysItsCost()
    {
        Game.Begin();
        // A cost of 12 from a start of 100 leaves the 88 checked below.
        SkillCard card = Learn(Skill.explosion, costAmount: 12);
        SkillCard slot = OpenSlot;
        Vector3 slotPlace = Place(slot);
        SkillCard hud = Prepare(card);
        // The card and the slot swap roles: the card is now prepared at the slot's old place, and
        // the slot card is not.
        Assert.True(card.prepared);
        Assert.False(slot.prepared);
        AtPlace(slotPlace, card);
        Assert.Equal(Skill.explosion, hud.skill);
        // The copy hangs under the first HUD pose, and chosenCardIndex 0 is the slot just picked
        // with key 1.
        Assert.Equal(Box.skillsHudStartPose[0].transform, hud.transform.parent);
        Assert.True(hud.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(0, Box.chosenCardIndex);
        Assert.Equal(88, Needs.stamina);
        Assert.Equal(new[] { "Explosion - Activated" }, GameObject.Find("Text").GetComponent<Texts>().texts);
        Game.NoException();
    }

    [Fact]
    public void ACardThePlayerCannotPayForOrDroppedOnALockedSlotGoesBackUnprepared()
    {
        Game.Begin();
        SkillCard card = Learn(Skill.heal, costAmount: 20);
        Vector3 place = Place(card);
        // The test treats stamina equal to the cost, 20 against 20, as too little to pay.
        Needs.stamina = 20;
        Drag(card, OpenSlot);
        // Stamina is refilled so that the second drag can fail only because its slot is locked.
        // The 100 at the end shows nothing was paid for it.
        Needs.stamina = 100;
        Drag(card, Box.skillCards.First(locked => locked.prepared && !locked.unlocked));
        Assert.False(card.prepared);
        AtPlace(place, card);
        Assert.All(Box.hudCards, hud => Assert.Null(hud));
        Assert.Equal(100, Needs.stamina);
        Game.NoException();
    }

    [Fact]
    public void QUsesThePickedSkillAndItsTimerBlocksASecondUseUntilItRunsOut()
    {
        Game.Begin();
        // A cooldown of 2, so the sheep spawned by the first Q stays alone while the timer runs.
        SkillCard hud = Prepare(Learn(Skill.sheepCompanion, cooldown: 2));
        Game.Hold(KeyCode.Q, 1);
        Assert.Single(Active.sheeps);
        Assert.False(hud.Ready());
        Game.Hold(KeyCode.Q, 1);
        Assert.Single(Active.sheeps);
        // These 60 frames, added to the frames the Hold calls already ran, let a cooldown of 2 run
        // out.
        EngineLoop.Run(60);
        Assert.True(hud.Ready());
        Game.Hold(KeyCode.Q, 1);
        Assert.Equal(2, Active.sheeps.Count);
        Game.NoException();
    }

    [Fact]
    public void ARoomsCooldownComesBackAfterItsRooms()
    {
        Game.Begin();
        SkillCard hud = Prepare(Learn(Skill.coffeaBreak, perRooms: 2));
        // Each coffeaBreak gives 2 stamina, so 50 becomes 52 and later 54.
        Needs.stamina = 50;
        Game.Hold(KeyCode.Q, 1);
        // The second Q in the same room does nothing: with perRooms 2 the skill is blocked and
        // stamina stays at 52.
        Game.Hold(KeyCode.Q, 1);
        Assert.Equal(52, Needs.stamina);
        Box.UpPreparedSkills(); // as PlayerMovement does on entering a room
        Game.Hold(KeyCode.Q, 1);
        Assert.Equal(52, Needs.stamina);
        // Only the second room change readies the skill again, matching perRooms 2.
        Box.UpPreparedSkills();
        Assert.True(hud.Ready());
        Game.Hold(KeyCode.Q, 1);
        Assert.Equal(54, Needs.stamina);
        Game.NoException();
    }

    [Theory]
    [InlineData(SkillsBox.Condition.night, false)]
    [InlineData(SkillsBox.Condition.day, true)]
    public void OnARoomChangeASkillWhosePrepareConditionFailsGoesBackToTheBook(SkillsBox.Condition condition, bool stays)
    {
        Game.Begin();
        // The card leaves with night and stays with day, so at this room change the day condition
        // holds.
        SkillCard card = Learn(Skill.shield, condition: condition);
        SkillCard slot = OpenSlot;
        Vector3 slotPlace = Place(slot);
        Prepare(card);
        Game.EnterNextRoom();
        // Room 0 marked discovered shows that the room change happened.
        Assert.Equal(Room.State.discovered, Game.Dungeon.rooms[0].GetComponent<Room>().state);
        Assert.Equal(stays, card.prepared);
        Assert.Equal(stays, (bool)Box.hudCards[0]);
        Assert.Equal(!stays, slot.prepared);
        // If the card left, the slot card is back at its own place; if it stayed, the card still
        // stands there.
        AtPlace(slotPlace, stays ? card : slot);
        // A value of -1 means no slot is picked.
        Assert.Equal(stays ? 0 : -1, Box.chosenCardIndex);
        Game.NoException();
    }

    [Fact]
    public void APickedSkillGoneBackToTheBookLeavesItsArrowForTheNextOneAndAnEmptySlotsKeyPicksNothing()
    {
        Game.Begin();
        // A night-only shield leaves at the next room, which empties slot 0 while the pick stays
        // on it.
        Prepare(Learn(Skill.shield, condition: SkillsBox.Condition.night));
        Game.EnterNextRoom();
        // heal takes the emptied slot, and the arrow follows to its HUD copy.
        SkillCard hud = Prepare(Learn(Skill.heal));
        Assert.Equal(hud.transform, Box.arrow.transform.parent);
        Assert.True(Box.arrow.enabled);
        // Slot 2 holds nothing, so key 2 leaves the pick at 0.
        Game.Hold(KeyCode.Alpha2, 1);
        Assert.Equal(0, Box.chosenCardIndex);
        Game.NoException();
    }

    // Arranges what the skill acts on; returns the check of its effect after Q.
    static Func<bool> Effect(Skill skill)
    {
        GameObject player = Game.Player;
        Death death = player.GetComponent<Death>();
        PlayerActiveSkills active = Active;
        switch (skill)
        {
            case Skill.explosion: // a crate and a one-life monster beside the player
                Square square = player.GetComponent<SquareMovement>().square;
                GameObject crate = new GameObject("crate");
                square.xP.objOnIt = crate;
                GameObject farmer = Game.Spawn("farmer", square.yP);
                // livePoints still at 3 checks that the player came through his own blast unhurt.
                return () => !crate && !farmer && death.livePoints == 3;
            case Skill.explosiveShot:
                // Walks the player up, then right for 120 frames, toward the next room.
                Game.Hold(KeyCode.W, 1);
                Game.Hold(KeyCode.D, 120);
                Game.Hold(KeyCode.D, 10); // a step into the next room, wide enough for the bullet's range to end on its floor
                return () =>
                {
                    Input.SetKey(KeyCode.RightArrow, true);
                    bool exploded = false;
                    // An explosion may appear and vanish, so all 60 frames are scanned for any
                    // active Explosion object instead of testing once at the end.
                    for (int i = 0; i < 60; i++, EngineLoop.Run(1)) exploded |= EngineLoop.Objects.Any(obj => obj.GetComponent<Explosion>() && obj.activeInHierarchy);
                    Input.SetKey(KeyCode.RightArrow, false);
                    return exploded;
                };
            case Skill.shield:
                return () =>
                {
                    // A hit on the player after Q; a raised shield keeps all 3 live points.
                    player.GetComponent<CreatureType>().Demage(player.transform.position, 0, null, null, true);
                    return death.livePoints == 3;
                };
            case Skill.heal:
                // Takes a live point before Q, so heal has one to restore back to 3.
                death.DemagePlayer();
                return () => death.livePoints == 3;
            case Skill.partyTime:
                Needs.senity = 50;
                AudioSource music = Game.Orange.GetComponent<AudioSource>();
                // From 50, partyTime must add exactly 5 senity and play its clip on the Orange's
                // AudioSource.
                return () => Needs.senity == 55 && music.clip == active.partyClip && music.isPlaying;
            case Skill.eat:
                Needs.fullnes = 50;
                GameObject killed = active.SpawnCompanion(active.sheep, false, 0, 1);
                active.sheeps.Add(killed.GetComponent<SquareMovement>());
                UnityEngine.Object.Destroy(killed); // the first companion was killed elsewhere
                // One frame lets the queued Destroy take effect, so the first entry in sheeps
                // reads as dead when eat runs.
                EngineLoop.Run(1);
                SquareMovement companion = active.SpawnCompanion(active.sheep, false, 0, 1).GetComponent<SquareMovement>();
                active.sheeps.Add(companion);
                // eat must pass over the dead entry, consume the live companion (gone afterwards)
                // and raise fullnes from 50 to 57.
                return () => Needs.fullnes == 57 && !companion;
            default: // coffeaBreak
                Needs.stamina = 50;
                return () => Needs.stamina == 52;
        }
    }

    [Theory]
    [InlineData(Skill.explosion)]
    [InlineData(Skill.explosiveShot)]
    [InlineData(Skill.shield)]
    [InlineData(Skill.heal)]
    [InlineData(Skill.partyTime)]
    [InlineData(Skill.eat)]
    [InlineData(Skill.coffeaBreak)]
    public void EachSkillDoesWhatItsNameSays(Skill skill)
    {
        Game.Begin();
        Prepare(Learn(skill));
        // Effect runs after Prepare, so the 10 stamina paid for the card can't disturb
        // coffeaBreak's check of 50 going to 52.
        Func<bool> done = Effect(skill);
        Game.Hold(KeyCode.Q, 1);
        Assert.True(done(), skill + " did nothing");
        Game.NoException();
    }

    // A monster for the companions to fight, standing on the given square.
    static GameObject Wolf(Square at)
    {
        // Builds a monster by hand. It gets a Gore child and is placed on the square, which is
        // marked as holding a creature. It is put on the wolf team and added to that square's
        // room's monsters.
        GameObject wolf = new GameObject("wolf");
        new GameObject("gore").AddComponent<Gore>().transform.parent = wolf.transform;
        wolf.AddComponent<SquareMovement>().Pleace(at);
        at.type = Square.Type.creature;
        wolf.AddComponent<CreatureType>().team = CreatureType.Team.wolf;
        at.room.monsters.Add(wolf.AddComponent<Monster>());
        return wolf;
    }

    [Fact]
    public void SheepCompanionBringsTwoToTheLevelMinusOneSheepThatFightForThePlayer()
    {
        Game.Begin();
        Learn(Skill.sheepCompanion);
        // Learning sheepCompanion twice brings it to level 2, so one use gives 2^(2-1) = 2 sheep.
        // At level 1, as in the cooldown test, one use gives a single sheep.
        Prepare(Learn(Skill.sheepCompanion));
        Square square = Game.Player.GetComponent<SquareMovement>().square;
        // The wolf stands two squares along x from the player.
        GameObject wolf = Wolf(square.xP.xP);
        Game.Hold(KeyCode.Q, 1);
        Assert.Equal(2, Active.sheeps.Count);
        Assert.All(Active.sheeps, sheep => Assert.Equal(CreatureType.Team.player, sheep.GetComponent<CreatureType>().team));
        // Gives the sheep up to 900 frames to kill the wolf, stopping as soon as it is gone.
        for (int i = 0; i < 900 && wolf; i++) EngineLoop.Run(1);
        Assert.False(wolf);
        Game.NoException();
    }

    [Fact]
    public void SheepThrowFliesACompanionNearThePlayerWhereHeShoots()
    {
        Game.Begin();
        // divisibleAttention is learned but never prepared; the two prepared skills take keys 1
        // and 2.
        Learn(Skill.divisibleAttention);
        Prepare(Learn(Skill.sheepCompanion));
        Prepare(Learn(Skill.sheepThrow));
        // Key 1 picks sheepCompanion and Q spawns a sheep; key 2 picks sheepThrow and Q throws it.
        Game.Hold(KeyCode.Alpha1, 1);
        Game.Hold(KeyCode.Q, 1);
        Game.Hold(KeyCode.Alpha2, 1);
        Game.Hold(KeyCode.Q, 1);
        // Waits up to 300 frames for the thrown sheep to reach the waiting state.
        for (int i = 0; i < 300 && Active.sheeps[0].state != SquareMovement.State.waiting; i++) EngineLoop.Run(1);
        Active.sheeps[0].Pleace(Game.Player.GetComponent<SquareMovement>().square.xP); // beside him, out of his bullet's way
        Game.Hold(KeyCode.UpArrow, 1);
        float y = Game.Player.transform.position.y;
        // Exactly one sheep must have flown more than 3 units above the player's height.
        Assert.Single(Active.sheeps, sheep => sheep.transform.position.y > y + 3);
        Game.NoException();
    }
}
