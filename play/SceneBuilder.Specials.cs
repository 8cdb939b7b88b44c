// The start: the rooms' specials (bed, food, people).
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneBuilder
{
    // The special rooms of every level.
    static List<RoomPref> SpecialRooms()
    {
        return new List<RoomPref>();
    }
}
