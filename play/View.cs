// The start's text view: the player's room as a grid of squares, the HUD texts, the dialogue box,
// the clickable HUD objects, a glitching screen and the log lines written since the last view.
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The class builds a text snapshot of the scene, and its one field carries the log position from
/// one Render call to the next.
/// </summary>
public class View
{
    /// <summary>
    /// This is the index of the first log entry not yet shown; it only grows.
    /// </summary>
    int logShown;

    public string Render()
    {
        StringBuilder view = new StringBuilder();
        GameObject player = GameObject.Find("player");
        GameObject dungeon = GameObject.Find("Dungeon Generator");
        // With no player, or a player not on a square, room stays null and the view prints "no
        // player".
        Square at = player ? player.GetComponent<SquareMovement>().square : null;
        Room room = at ? at.room : null;
        if (room && room.squares != null)
        {
            view.Append("room " + room.state + ", level rooms:");
            // Each room of the level is listed by its state, with "@" before the room the player
            // is in.
            foreach (GameObject other in dungeon.GetComponent<DungeonGen>().rooms)
            {
                view.Append(" " + (other == room.gameObject ? "@" : "") + other.GetComponent<Room>().state);
            }
            view.AppendLine();
            // Rows go by j and columns by i, so squares is indexed [x, y], and the player's own
            // square prints as '@'.
            for (int j = 0; j < room.hight; j++)
            {
                for (int i = 0; i < room.wight; i++)
                {
                    view.Append(room.squares[i, j] == at ? '@' : Mark(room.squares[i, j], player));
                }
                view.AppendLine();
            }
        }
        else
        {
            view.AppendLine("no player");
        }
        foreach (GameObject obj in EngineLoop.Objects)
        {
            // Inactive objects are skipped, which includes every template under the inactive
            // prefabs root.
            if (!obj.activeInHierarchy) continue;
            TextMesh mesh = obj.GetComponent<TextMesh>();
            MeshRenderer render = obj.GetComponent<MeshRenderer>();
            // A TextMesh is shown when it is non-empty and its renderer is enabled or missing; an
            // object with an EventHolder shows only while its SpriteRenderer is enabled.
            if (mesh && mesh.text != "" && (!render || render.enabled) && (!obj.GetComponent<EventHolder>() || obj.GetComponent<SpriteRenderer>().enabled))
            {
                // Newlines become " / " so each entry stays on one output line.
                view.AppendLine("hud " + obj.name + ": " + mesh.text.Replace("\n", " / "));
            }
            Text text = obj.GetComponent<Text>();
            // The dialogue box is the object named "Text", and it is shown whenever its Texts
            // state is not invisible, even when empty.
            if (obj.name == "Text" && obj.GetComponent<Texts>().state != Texts.State.invisible)
            {
                view.AppendLine("box: " + text.text.Replace("\n", " / "));
            }
            else if (text && text.enabled && text.text != "" && obj.name != "Text")
            {
                view.AppendLine("hud " + obj.name + ": " + text.text.Replace("\n", " / "));
            }
            MultipleHealthBar bars = obj.GetComponent<MultipleHealthBar>();
            if (bars)
            {
                // Each bar is written as the name of its current sprite.
                view.AppendLine("bar " + obj.name + ": " + string.Join(" ", bars.bars.ConvertAll(b => b.GetComponent<SpriteRenderer>().sprite.name)));
            }
            Collider2D collider = obj.GetComponent<Collider2D>();
            SpriteRenderer sprite = obj.GetComponent<SpriteRenderer>();
            // An object counts as clickable only when its collider and sprite are both enabled and
            // it sits on the HUD.
            if (collider && collider.enabled && sprite && sprite.enabled && OnHud(obj.transform))
            {
                Vector3 pos = obj.transform.position;
                // Coordinates are printed with one decimal.
                view.AppendLine("click " + obj.name + " at " + pos.x.ToString("0.0") + " " + pos.y.ToString("0.0") + Card(obj.GetComponent<SkillCard>()));
            }
        }
        GameObject orange = GameObject.Find("orange");
        if (orange && orange.GetComponent<Glitch>().state == Glitch.State.glitched) view.AppendLine("screen glitch");
        AudioSource music = orange ? orange.GetComponent<AudioSource>() : null;
        if (music && music.isPlaying) view.AppendLine("music: " + music.clip.name);
        List<string> log = EngineLoop.Log;
        // Consecutive equal entries fold into one; for example, the log a, a, a, b prints "log a
        // (x3)" and then "log b".
        for (; logShown < log.Count; logShown++)
        {
            int repeats = 1;
            while (logShown + 1 < log.Count && log[logShown + 1] == log[logShown])
            {
                repeats++;
                logShown++;
            }
            view.AppendLine("log " + log[logShown] + (repeats > 1 ? " (x" + repeats + ")" : ""));
        }
        return view.ToString();
    }

    // On the camera, or in a HUD anchor on it (the prepared skills' slots).
    static bool OnHud(Transform obj)
    {
        Transform parent = obj.parent;
        // The object counts as on the HUD when its parent is the camera or its grandparent is the
        // camera, as with a slot anchor.
        return parent && (parent.GetComponent<Camera>() || parent.parent && parent.parent.GetComponent<Camera>());
    }

    // A skill card: crossed while locked, else its skill and the level its icon shows; a prepared skill's
    // HUD copy (in a slot) also tells whether it is the chosen one and its cooldown frame (full: ready; a toggle's: off).
    static string Card(SkillCard card)
    {
        if (!card) return "";
        // Child 0 is the cross; while its sprite is shown, nothing else about the card is printed.
        if (card.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled) return " (crossed)";
        string hud = "";
        // A card whose parent is not the camera is a slot copy, which adds its slot, whether it is
        // chosen, and its frame state.
        if (!card.transform.parent.GetComponent<Camera>())
        {
            SkillsBox box = GameObject.Find("orange").GetComponent<SkillsBox>();
            // Child 1 is the cooldown frame; for example, a height of 0.42 prints "cooldown 42%",
            // and for a toggle 1 or more prints "off".
            float frame = card.transform.GetChild(1).localScale.y;
            // The slot number is index + 1, so index 0 prints as "slot 1".
            hud = ", slot " + (card.index + 1) + (box.chosenCardIndex == card.index ? " chosen" : "")
                  + (card.coolDown == SkillCard.CooldownType.togable ? (frame >= 1 ? ", off" : ", on")
                     : frame >= 1 ? ", ready" : ", cooldown " + (int)(frame * 100) + "%");
        }
        return " (" + card.skill + (card.lvlIcon ? ", " + card.lvlIcon.GetComponent<SpriteRenderer>().sprite.name : "") + hud + ")";
    }

    static char Mark(Square square, GameObject player)
    {
        if (!square) return ' ';
        GameObject on = square.objOnIt;
        // The player is ignored here; its own square is already drawn as '@' by the caller.
        if (on == player) on = null;
        // Monsters, portals, explosions and bullets are checked before the square type, so they
        // show even on wall or door squares.
        if (on && on.GetComponent<Monster>()) return char.ToLower(on.name[0]);
        if (on && on.GetComponent<EnemyPortal>()) return char.ToUpper(on.name[0]); // the player's companions
        if (square.explosion) return '%';
        if (on && on.GetComponent<SquareBullet>()) return '*';
        switch (square.type)
        {
            case Square.Type.wall:
                // A special on a wall square shows its initial in upper case, so "bed", "food" and
                // "person" print as B, F and P.
                if (on && on.GetComponent<ActionerPleacer>()) return char.ToUpper(on.name[0]);
                // Wall objects whose names begin with "obstacle" print as 'o'; any other wall
                // prints as '#'.
                return on && on.name.StartsWith("obstacle") ? 'o' : '#';
            case Square.Type.door:
                return '+';
            case Square.Type.spawn:
                return 'x';
            case Square.Type.action:
                return '!';
            case Square.Type.creature:
                return 'm';
            case Square.Type.bullet:
                return '*';
        }
        // Empty squares, and any type not listed above, print as '.'.
        return '.';
    }
}
