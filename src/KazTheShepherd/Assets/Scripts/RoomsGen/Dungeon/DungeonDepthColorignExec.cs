/*
 * Controls which dungeon rooms are shown with depth coloring and resets room states on entry.
 * UpdateDeapthColoring hides every room's coloring, then lights the given room fully and its
 * neighbours darkened. UpdateRoomStates turns beaten rooms back into discovered ones. It also
 * clears active rooms of their monsters and marks them undiscovered.
 */
using UnityEngine;

public class DungeonDepthColorignExec : MonoBehaviour
{
    public Room roomLast;

    /// <summary>
    /// Applies the settings to every square in the room's wight by hight grid. The squares flag
    /// separately sets each square component's enabled state.
    /// </summary>
    public void EnableDepthColoring(Room room, bool enable, float extraDark, bool squares)
    {
        for (int x = 0; x < room.wight; x++)
        {
            for (int y = 0; y < room.hight; y++)
            {
                room.squares[x, y].GetComponent<DepthColoringPackHolder>().Enable(enable, extraDark);
                room.squares[x, y].enabled = squares;
            }
        }
    }
    public void UpdateDeapthColoring(Room room)
    {
        foreach (GameObject ROOM in GetComponent<DungeonGen>().rooms)
        {
            // Everything is hidden first, so the previously lit room does not stay visible after
            // the player moves on.
            EnableDepthColoring(ROOM.GetComponent<Room>(), false, 0, false);
        }
        EnableDepthColoring(room, true, 0, true);
        foreach (Room neigbor in room.neighbours)
        {
            if (neigbor.state != Room.State.undiscovered)
            {
                EnableDepthColoring(neigbor, true, 0.4f, true);
            }
            else
            {
                // Undiscovered neighbours keep their squares enabled but get no visible coloring.
                EnableDepthColoring(neigbor, false, 0.4f, true);
            }
        }
        roomLast = room;
    }
    public void UpdateRoomStates(Room room)
    {
        if(room.activateEventOnStart)
        {
            room.dungeon.orange.GetComponent<MainGameLoop>().tutorial.InitTut(room.tutName, 1);
        }
        foreach (GameObject ROOM in GetComponent<DungeonGen>().rooms)
        {
            if (ROOM.GetComponent<Room>().state == Room.State.beaten)
            {
                ROOM.GetComponent<Room>().state = Room.State.discovered;
            }
            else if (ROOM.GetComponent<Room>().state == Room.State.active)
            {
                ROOM.GetComponent<Room>().DoorTheDoors();
                // Spawners are placed for as many monsters as the room holds, before those
                // monsters are destroyed below.
                ROOM.GetComponent<Room>().PleaceSpawners(ROOM.GetComponent<Room>().monsters.Count);
                foreach (Monster monster in ROOM.GetComponent<Room>().monsters)
                {
                    if (monster.GetComponent<SetOfBuffsActivator>())
                    {
                        monster.GetComponent<SetOfBuffsActivator>().Disactivate();
                        // Each golden sheep removed here lowers the dungeon's count by one.
                        GetComponent<DungeonGen>().goldenSheepCounter--;
                    }
                    Destroy(monster.gameObject);
                }
                ROOM.GetComponent<Room>().DoorTheDoors();
                ROOM.GetComponent<Room>().state = Room.State.undiscovered;
            }
        }
    }
}
