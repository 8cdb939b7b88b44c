// The start: the player's needs, the buffs, day and night, the music.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneBuilder
{
    /// <summary>
    /// Aliases that keep the many Page calls below short; Good and Bad fill a page's type.
    /// </summary>
    const BuffPage.BuffType Good = BuffPage.BuffType.possitive, Bad = BuffPage.BuffType.negative;
    /// <summary>
    /// Kept goes with a room count of 0 on every need page below, so those pages get no room
    /// countdown; every Cured and Stays page passes a count above 0.
    /// </summary>
    const BuffPage.BuffState Cured = BuffPage.BuffState.notPermanent, Stays = BuffPage.BuffState.notYetPermanent, Kept = BuffPage.BuffState.permanent;
    /// <summary>
    /// The four stats the mods below change, by their enum spelling; Heart is used only by the
    /// sleep mods of the two regeneration pages.
    /// </summary>
    const CollectableInfo.Name Fullness = CollectableInfo.Name.fullnes, Sanity = CollectableInfo.Name.senity, Stamina = CollectableInfo.Name.stamina, Heart = CollectableInfo.Name.hearth;
    /// <summary>
    /// Parent of every BuffPage that Page creates; BuildBuffs assigns it before calling
    /// BuildBuffPages, and Page reads it, so pages must be built after that assignment.
    /// </summary>
    static GameObject buffPages;

    /// <summary>
    /// Sets up Buffs on orange in three parts: the icon prefab and frame it draws with, then the
    /// pageless buffs held in its own parallel lists, then the pages and the golden sheep's set.
    /// </summary>
    static void BuildBuffs()
    {
        Buffs buffs = orange.AddComponent<Buffs>();
        buffs.camera = camera;
        buffs.buffToAdd = Buffs.Name.sheepsDeppresed;
        // The start holder, startVector and the frame below all sit at camera offset (10, 6); each
        // is set on its own, so moving the buff column means changing all three.
        buffs.starPoseHolder = Make("buffs start", camera, 10, 6, 1);
        buffs.startVector = new Vector2(10, 6);
        buffs.hoverDuration = 0.1f;
        // One object serves as both buffsHolder and the static parent Page uses, so each page ends
        // up under the holder Buffs is given.
        buffs.buffsHolder = buffPages = Make("buff pages", orange);
        // The icon prefab gets a renderer, the "icon" tag, a 2D box collider, flash timings and a
        // sound component, in that order, and Buffs receives it through iconPref.
        buffs.iconPref = Prefab("buff icon");
        Render(buffs.iconPref);
        buffs.iconPref.tag = "icon";
        buffs.iconPref.AddComponent<BoxCollider2D>();
        BuffIcon icon = buffs.iconPref.AddComponent<BuffIcon>();
        icon.nextFlashDuration = 0.2f;
        icon.startFlashingDuration = 1.5f;
        Sounder(buffs.iconPref);
        buffs.frame = Make("buffs frame", camera, 10, 6, 2);
        Render(buffs.frame);
        buffs.frame.AddComponent<PleaceHolder>();
        // The buffs without a page: the farm's sheep moods (each with its description event) and the food sudo-buff.
        GameObject events = Make("buff events", orange);
        // Event creates and names each description event, and its .name hands the same enum value
        // straight to PagelessBuff, so a sheep mood's description is built here under the buff
        // events holder.
        PagelessBuff(buffs, Buffs.Name.sheepsHunger, "Hungry sheep", Event(events, SingelEvent.Name.desSheepsHunger, "Your sheep are hungry.").name);
        PagelessBuff(buffs, Buffs.Name.sheepsHappy, "Happy sheep", Event(events, SingelEvent.Name.desSheepsHappy, "Your sheep are happy.").name);
        PagelessBuff(buffs, Buffs.Name.sheepsDeppresed, "Depressed sheep", Event(events, SingelEvent.Name.desSheepsDepresed, "Your sheep are depressed.").name);
        // No food has no event of its own: it points at the shared descryption event, which
        // BuildEvents creates with one empty line.
        PagelessBuff(buffs, Buffs.Name.foodLess, "No food", SingelEvent.Name.descryption);
        // Must follow the buffPages assignment above, since Page parents each new page under it.
        BuildBuffPages();
        // What a golden sheep gives when killed (SetOfBuffsActivator finds this set by name).
        SetOfBuffs golden = Make("Buffs Holder").AddComponent<SetOfBuffs>();
        // Each of these six buffs has a page built in BuildBuffPages, all of them Good and Cured
        // with 8 or 10 rooms.
        golden.buffs.AddRange(new[] { Buffs.Name.rapidRegeneration, Buffs.Name.athletic, Buffs.Name.thickskin, Buffs.Name.brave, Buffs.Name.magician, Buffs.Name.smallEater });
    }

    /// <summary>
    /// Appends one entry to each of five parallel lists on Buffs, so a buff's name, display string,
    /// two sprites and description event share one index; adding to some lists and not others would
    /// pair a buff with another's data. Example: "No food" gives sprites named "No food" and "No
    /// food light".
    /// </summary>
    static void PagelessBuff(Buffs buffs, Buffs.Name name, string nameS, SingelEvent.Name des)
    {
        buffs.names.Add(name);
        buffs.nameString.Add(nameS);
        buffs.sprites.Add(new Sprite(nameS));
        buffs.spritesLight.Add(new Sprite(nameS + " light"));
        buffs.events.Add(des);
    }

    // A page under the buffs' holder: rooms > 0 counts down a room at a time, then cures (Cured) or stays for good (Stays).
    static BuffPage Page(Buffs.Name name, string nameS, BuffPage.BuffType type, int rooms, BuffPage.BuffState state, string des)
    {
        // Each page is a child object named after its enum value (for example "hungry"), while the
        // display name is kept apart in nameS.
        BuffPage page = Make(name.ToString(), buffPages).AddComponent<BuffPage>();
        page.name = name;
        page.nameS = nameS;
        page.type = type;
        page.state = state;
        // As with the pageless buffs, the light sprite is the display name plus " light", e.g.
        // "Hungry light".
        page.sprite = new Sprite(nameS);
        page.spriteLight = new Sprite(nameS + " light");
        // des gets exactly one line, the description passed in.
        page.des.Add(des);
        // With rooms 0 the page keeps whatever condOfDis and roomNumTillDis BuffPage starts with,
        // which is the case for every Kept page below. Example: Happy passes 5, so it gets
        // numberOfRooms and roomNumTillDis 5.
        if (rooms > 0)
        {
            page.condOfDis = SkillsBox.Condition.numberOfRooms;
            page.roomNumTillDis = rooms;
        }
        return page;
    }

    // A stat modifier: growing changes the stat's gains, else its losses, by value a step.
    static void Mod(BuffPage page, CollectableInfo.Name stat, int value, bool growing)
    {
        // Three parallel lists again: one call adds stat, amount and direction at the same index.
        // Example: Mod(p, Sanity, 2, false) on Happy adds senity, 2 and false.
        page.modsNames.Add(stat);
        page.modificators.Add(value);
        page.modUpOrDown.Add(growing);
    }

    static BuffEventMod EventMod(BuffPage page, PlayerNeeds.Event eve, CollectableInfo.Name stat, int value, int evokeChance = 0)
    {
        // The child is named from both enums, e.g. "eat senity" for an eat mod on sanity; two mods
        // with the same event and stat on one page would get children of the same name.
        BuffEventMod mod = Make(eve + " " + stat, page.gameObject).AddComponent<BuffEventMod>();
        mod.eve = eve;
        mod.stat = stat;
        mod.value = value;
        // Only a positive chance makes the mod an evoker, but the chance is stored either way.
        // Example: EventMod(p, eat, Sanity, 10, 30) stores evoker true and 30, while the default 0
        // leaves evoker false.
        mod.evoker = evokeChance > 0;
        mod.chanceOfEvoking = evokeChance;
        return mod;
    }

    /// <summary>
    /// Marks the mod as depending on cond; every call below passes feerOfTheDark, the need buff
    /// whose text says night has come, for Nyctophobia, Lycanthropy and Night owl.
    /// </summary>
    static void When(BuffEventMod mod, Buffs.Name cond)
    {
        mod.condEve = true;
        mod.cond = cond;
    }

    // A page for every buff the dungeon can add: the needs buffs and fear of the dark, kept while their need lasts, whose
    // event mods evoke (Buffs.AddRandomSenityBuff) the sanity buffs of their lists; and those sanity buffs, which the
    // shaman and the golden sheep also hand out.
    static void BuildBuffPages()
    {
        // p is reused for each page that needs more setup after Page returns; pages with nothing
        // more are built without it.
        BuffPage p;
        // Need pages are Bad and Kept, with no countdown; their evokes lists name the sanity buffs
        // that their evoking mods can hand out.
        p = Page(Buffs.Name.hungry, "Hungry", Bad, 0, Kept, "Your stomach growls. Eat before you starve.");
        p.evokesPossitive.AddRange(new[] { Buffs.Name.smallEater, Buffs.Name.happy });
        p.evokesNegative.Add(Buffs.Name.gluttonous);
        EventMod(p, PlayerNeeds.Event.eat, Sanity, 10, 30);
        // Starving has evoke lists but no event mod, so this method gives it no evoker of its own.
        p = Page(Buffs.Name.starving, "Starving", Bad, 0, Kept, "You are starving: every room costs a heart.");
        p.evokesPossitive.Add(Buffs.Name.vampirism);
        p.evokesNegative.AddRange(new[] { Buffs.Name.anorexia, Buffs.Name.bulimia });
        p = Page(Buffs.Name.sleepy, "Sleepy", Bad, 0, Kept, "You can hardly keep your eyes open: skills work at half strength and sanity falls.");
        p.evokesPossitive.Add(Buffs.Name.nightOwl);
        p.evokesNegative.AddRange(new[] { Buffs.Name.sleepyhead, Buffs.Name.insomnia });
        EventMod(p, PlayerNeeds.Event.sleep, Sanity, 10, 30);
        p = Page(Buffs.Name.sad, "Sad", Bad, 0, Kept, "You feel sad: food and rest do you less good.");
        p.evokesPossitive.Add(Buffs.Name.social);
        p.evokesNegative.AddRange(new[] { Buffs.Name.lonely, Buffs.Name.antisocial });
        // Sad, Depressed and Insane each take 1 sanity per room change, and their evoke chances
        // rise 10, 20, 30 as the state worsens.
        EventMod(p, PlayerNeeds.Event.roomChange, Sanity, -1, 10);
        p = Page(Buffs.Name.depressed, "Depressed", Bad, 0, Kept, "Everything looks grey: fewer new skills to choose from.");
        p.evokesPossitive.Add(Buffs.Name.thickskin);
        p.evokesNegative.AddRange(new[] { Buffs.Name.overSensitive, Buffs.Name.slowThinking });
        EventMod(p, PlayerNeeds.Event.roomChange, Sanity, -1, 20);
        p = Page(Buffs.Name.insain, "Insane", Bad, 0, Kept, "The walls whisper: one new skill to choose from.");
        p.evokesPossitive.Add(Buffs.Name.magician);
        p.evokesNegative.AddRange(new[] { Buffs.Name.psychosis, Buffs.Name.alzheimer, Buffs.Name.likanotropizm, Buffs.Name.Tourette });
        EventMod(p, PlayerNeeds.Event.roomChange, Sanity, -1, 30);
        p = Page(Buffs.Name.feerOfTheDark, "Fear of the dark", Bad, 0, Kept, "Night has come: every room costs sanity.");
        p.evokesPossitive.Add(Buffs.Name.brave);
        p.evokesNegative.AddRange(new[] { Buffs.Name.nyctophobia, Buffs.Name.fearful });
        EventMod(p, PlayerNeeds.Event.roomChange, Sanity, -1, 10);
        // Happy is the only page in this first group that is Good and counts down (5 rooms, then
        // Cured); it blocks Sad and carries a sanity-loss mod of 2.
        p = Page(Buffs.Name.happy, "Happy", Good, 5, Cured, "You feel great: four new skills to choose from, and sadness keeps away.");
        p.blocks.Add(Buffs.Name.sad);
        p.evokesPossitive.AddRange(new[] { Buffs.Name.social, Buffs.Name.ambitious });
        Mod(p, Sanity, 2, false);

        // These pages carry only their name, sprites, text and countdown; no blocks, mods or
        // evokes are added, so the returned page is dropped.
        Page(Buffs.Name.ghostFollower, "Ghost follower", Bad, 8, Cured, "Something follows you from room to room.");
        Page(Buffs.Name.slowThinking, "Slow thinking", Bad, 6, Cured, "Your thoughts crawl: the world runs faster than you.");
        p = Page(Buffs.Name.bulimia, "Bulimia", Bad, 10, Stays, "Eating calms you but does not fill you.");
        p.blocks.Add(Buffs.Name.gluttonous);
        p = Page(Buffs.Name.insomnia, "Insomnia", Bad, 8, Cured, "You can't sleep.");
        p.blocks.Add(Buffs.Name.sleepyhead);
        p = Page(Buffs.Name.vampirism, "Vampirism", Good, 10, Stays, "Blood feeds you: a kill can fill your stomach.");
        EventMod(p, PlayerNeeds.Event.monsterKilled, Fullness, 10);
        p = Page(Buffs.Name.gluttonous, "Gluttonous", Bad, 8, Cured, "You are always hungry: fullness falls faster.");
        p.blocks.AddRange(new[] { Buffs.Name.smallEater, Buffs.Name.anorexia });
        // Gluttonous and Small eater block each other and move fullness losses in opposite
        // directions (-3 and 2).
        Mod(p, Fullness, -3, false);
        p = Page(Buffs.Name.smallEater, "Small eater", Good, 8, Cured, "A little goes a long way: fullness falls slower.");
        p.blocks.Add(Buffs.Name.gluttonous);
        Mod(p, Fullness, 2, false);
        p = Page(Buffs.Name.indigestion, "Indigestion", Bad, 5, Cured, "Food sits badly: eating costs sanity.");
        EventMod(p, PlayerNeeds.Event.eat, Sanity, -10);
        p = Page(Buffs.Name.anorexia, "Anorexia", Bad, 10, Stays, "Food disgusts you: eating fills you less.");
        p.blocks.Add(Buffs.Name.gluttonous);
        // growing is true here, so Anorexia changes fullness gains by -5, while the other food
        // pages change losses.
        Mod(p, Fullness, -5, true);
        p = Page(Buffs.Name.sleepyhead, "Sleepyhead", Bad, 8, Cured, "You tire quickly: stamina falls faster.");
        p.blocks.Add(Buffs.Name.insomnia);
        Mod(p, Stamina, -3, false);
        p = Page(Buffs.Name.masochistic, "Masochistic", Good, 10, Stays, "Pain pleases you: a wound raises sanity.");
        EventMod(p, PlayerNeeds.Event.playerDamaged, Sanity, 10);
        p = Page(Buffs.Name.toughGuy, "Tough guy", Good, 8, Cured, "Little shakes you: sanity falls slower.");
        p.blocks.AddRange(new[] { Buffs.Name.weakling, Buffs.Name.fearful });
        Mod(p, Sanity, 2, false);
        p = Page(Buffs.Name.weakling, "Weakling", Bad, 8, Cured, "Every room tires you more, and every wound hurts your mind.");
        p.blocks.Add(Buffs.Name.toughGuy);
        Mod(p, Stamina, -2, false);
        EventMod(p, PlayerNeeds.Event.playerDamaged, Sanity, -10);
        p = Page(Buffs.Name.aggressive, "Aggressive", Good, 6, Cured, "You shoot twice as fast, and a kill calms you.");
        p.blocks.Add(Buffs.Name.fearful);
        EventMod(p, PlayerNeeds.Event.monsterKilled, Sanity, 5);
        p = Page(Buffs.Name.sadistic, "Sadistic", Bad, 10, Stays, "Killing pleases you, and you want more.");
        // Sadistic, Ambitious, Fearful and Lonely are the pages after Happy whose mods carry an
        // evoke chance; Sadistic's is 20.
        EventMod(p, PlayerNeeds.Event.monsterKilled, Sanity, 10, 20);
        p = Page(Buffs.Name.ambitious, "Ambitious", Good, 10, Cured, "Each finished level lifts your spirit.");
        // At 30 sanity per finished level this is the largest mod value in the method, with evoke
        // chance 50.
        EventMod(p, PlayerNeeds.Event.lvlFinish, Sanity, 30, 50);
        p = Page(Buffs.Name.lazy, "Lazy", Bad, 6, Cured, "Using a skill wears you out.");
        EventMod(p, PlayerNeeds.Event.skillUsed, Stamina, -10);
        p = Page(Buffs.Name.sheepLover, "Sheep lover", Good, 10, Cured, "The thought of sheep comforts you: sanity rises faster.");
        Mod(p, Sanity, 2, true);
        p = Page(Buffs.Name.antisocial, "Antisocial", Bad, 8, Cured, "People wear you down: talking costs sanity.");
        p.blocks.Add(Buffs.Name.social);
        EventMod(p, PlayerNeeds.Event.npcInteractEnd, Sanity, -10);
        p = Page(Buffs.Name.social, "Social", Good, 8, Cured, "Talking to people lifts your mood.");
        p.blocks.AddRange(new[] { Buffs.Name.antisocial, Buffs.Name.lonely });
        EventMod(p, PlayerNeeds.Event.npcInteractEnd, Sanity, 10);
        p = Page(Buffs.Name.fearful, "Fearful", Bad, 6, Cured, "Every wound shakes you.");
        p.blocks.Add(Buffs.Name.brave);
        EventMod(p, PlayerNeeds.Event.playerDamaged, Sanity, -10, 20);
        p = Page(Buffs.Name.brave, "Brave", Good, 8, Cured, "The dark does not scare you.");
        // Brave also blocks fear of the dark, the need buff that the night mods depend on.
        p.blocks.AddRange(new[] { Buffs.Name.fearful, Buffs.Name.feerOfTheDark, Buffs.Name.nyctophobia });
        p = Page(Buffs.Name.aphenphosmphobia, "Aphenphosmphobia", Bad, 6, Cured, "You fear being touched: a wound costs much sanity.");
        EventMod(p, PlayerNeeds.Event.playerDamaged, Sanity, -20);
        p = Page(Buffs.Name.nyctophobia, "Nyctophobia", Bad, 10, Stays, "Terror of the night: the dark costs more sanity.");
        // When wraps the mod that EventMod returns, so this -5 per room change is tied to
        // feerOfTheDark.
        When(EventMod(p, PlayerNeeds.Event.roomChange, Sanity, -5), Buffs.Name.feerOfTheDark);
        p = Page(Buffs.Name.rapidRegeneration, "Rapid regeneration", Good, 10, Cured, "Sleep heals you more.");
        EventMod(p, PlayerNeeds.Event.sleep, Heart, 20);
        p = Page(Buffs.Name.slowRegeneration, "Slow regeneration", Bad, 10, Cured, "Sleep heals you less.");
        EventMod(p, PlayerNeeds.Event.sleep, Heart, -10);
        p = Page(Buffs.Name.thickskin, "Thick skin", Good, 8, Cured, "Wounds and words shake you less.");
        p.blocks.AddRange(new[] { Buffs.Name.aphenphosmphobia, Buffs.Name.overSensitive });
        Mod(p, Sanity, 1, false);
        p = Page(Buffs.Name.overSensitive, "Oversensitive", Bad, 8, Cured, "Everything touches you: sanity falls faster.");
        p.blocks.Add(Buffs.Name.thickskin);
        Mod(p, Sanity, -2, false);
        p = Page(Buffs.Name.athletic, "Athletic", Good, 10, Cured, "Stamina falls slower.");
        p.blocks.AddRange(new[] { Buffs.Name.weakling, Buffs.Name.sleepyhead });
        Mod(p, Stamina, 2, false);
        p = Page(Buffs.Name.skinny, "Skinny", Bad, 8, Cured, "You burn food fast: fullness falls faster.");
        Mod(p, Fullness, -2, false);
        // Psychosis's page has no mods; the ghost sheep its text mentions are the dungeon's
        // ghostSheep, built in BuildMadness.
        Page(Buffs.Name.psychosis, "Psychosis", Bad, 12, Stays, "Ghost sheep come into the rooms.");
        Page(Buffs.Name.alzheimer, "Alzheimer", Bad, 12, Stays, "You forget: your skills fail you half the time.");
        p = Page(Buffs.Name.likanotropizm, "Lycanthropy", Bad, 10, Stays, "At night the wolf in you hungers.");
        When(EventMod(p, PlayerNeeds.Event.roomChange, Fullness, -10), Buffs.Name.feerOfTheDark);
        Page(Buffs.Name.Tourette, "Tourette", Bad, 5, Cured, "Your body jerks: you stumble and shoot at random.");
        p = Page(Buffs.Name.lonely, "Lonely", Bad, 8, Cured, "Alone in the dungeon: each room costs sanity and can bring a new fear.");
        EventMod(p, PlayerNeeds.Event.roomChange, Sanity, -3, 10);
        p = Page(Buffs.Name.nightOwl, "Night owl", Good, 10, Cured, "The night wakes you up: stamina grows in the dark.");
        When(EventMod(p, PlayerNeeds.Event.roomChange, Stamina, 10), Buffs.Name.feerOfTheDark);
        p = Page(Buffs.Name.magician, "Magician", Good, 10, Cured, "Magic in your fingers: using a skill restores sanity.");
        EventMod(p, PlayerNeeds.Event.skillUsed, Sanity, 10);
        // Christmas spirit is the last page and has no blocks or mods.
        Page(Buffs.Name.christmasSpirit, "Christmas spirit", Good, 10, Cured, "A Christmas spirit follows and guards you.");
    }

    /// <summary>
    /// Day and night: DayTimeCounter on orange with its HUD label, a 20-sprite dial and the
    /// background, then the day and night music.
    /// </summary>
    static void BuildDay()
    {
        DayTimeCounter day = orange.AddComponent<DayTimeCounter>();
        day.dayText = Make("Day", hud, 12, 9, 0).AddComponent<Text>();
        // The label starts at "Day 1" and counter at 0, the first value of the cycle described
        // below; counterAdder 10 is that cycle's step.
        day.dayText.text = "Day 1";
        day.counter = 0;
        day.counterAdder = 10;
        GameObject dial = Make("day night hud", hud, 12, 8, 0);
        Render(dial);
        day.hud = dial.AddComponent<DayNightHud>();
        // One sprite a room of the 20-room cycle (counter 0, 10 .. 100, 90 .. 10), mirrored on the way back.
        day.hud.sprites = Sprites("day night", 20);
        // rotated is false for indices 0 to 10 and true for 11 to 19, so the nine sprites after
        // the peak are drawn mirrored; e.g. index 10 is false and index 11 is true.
        for (int i = 0; i < 20; i++) day.hud.rotated.Add(i > 10);
        GameObject background = Make("background", camera, 0, 0, 30);
        Render(background);
        day.background = background.AddComponent<BackGroundColor>();
        // Only the night colour is set here, a dark blue with full alpha.
        day.background.night = new Color(0.1f, 0.1f, 0.3f, 1);
        orange.AddComponent<AudioSource>();
        Music music = orange.AddComponent<Music>();
        // Clips are added day first and night second, so their list indices are 0 and 1.
        music.clips.Add(new AudioClip("day music", 120));
        music.clips.Add(new AudioClip("night music", 120));
        music.timerDuration = 0.02f;
    }

    /// <summary>
    /// Puts PlayerNeeds on the player, starts the three needs at 100 and gives each one a bar and a
    /// number; the texts read "100" to match those start values, so change both together.
    /// </summary>
    static void BuildNeeds()
    {
        PlayerNeeds needs = player.AddComponent<PlayerNeeds>();
        needs.fullnes = 100;
        needs.senity = 100;
        needs.stamina = 100;
        // Bars at x -12 and numbers at x -10 share the rows y 6, 5 and 4 for fullness, sanity and
        // stamina.
        needs.fullnesBar = NeedBar("fullness bar", 6);
        needs.senityBar = NeedBar("sanity bar", 5);
        needs.staminaBar = NeedBar("stamina bar", 4);
        needs.fullnesText = Mesh(Make("fullness", hud, -10, 6, 0), "100");
        needs.senityText = Mesh(Make("sanity", hud, -10, 5, 0), "100");
        needs.staminaText = Mesh(Make("stamina", hud, -10, 4, 0), "100");
        // One entry per CollectableInfo.Name value, in enum order, with both modifiers 0 at the
        // same index; names, modificatorsPlus and modificatorsMinus stay aligned, and a new enum
        // value gets its entry with no change here.
        foreach (CollectableInfo.Name name in System.Enum.GetValues(typeof(CollectableInfo.Name)))
        {
            needs.names.Add(name);
            needs.modificatorsPlus.Add(0);
            needs.modificatorsMinus.Add(0);
        }
    }

    /// <summary>
    /// Builds one need bar on the HUD at x -12: 19 sprites named after the bar, green when full,
    /// red when empty and white to blink.
    /// </summary>
    static HealthBar NeedBar(string name, float y)
    {
        GameObject bar = Make(name, hud, -12, y, 0);
        Render(bar);
        HealthBar health = bar.AddComponent<HealthBar>();
        health.healthSprites = Sprites(name, 19);
        health.fullColor = Color.green;
        health.emptyColor = Color.red;
        health.blinkColor = Color.white;
        return health;
    }
}
