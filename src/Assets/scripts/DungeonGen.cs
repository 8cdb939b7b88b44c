/*
 * Builds each dungeon level as a chain of rectangular rooms and joins touching rooms with door
 * squares. Start makes a small starting room, then DestroyDungeon and GenerateNextDungeon begin a
 * level. After that, Update calls GenerateSlow once per timer tick. Each call draws a RoomPref
 * from the current DungeonPref, MakeRoom finds a free rectangle near the last built room, and
 * ConstructRoom fills it and runs DoorBreak against every existing room. These steps share the
 * rooms list, roomCounter, currnetLvl and the newRoomDownLeft/newRoomUpRight pair, and TrapPlayer
 * and DestroyDungeon clear a level around one kept room before the next one grows from it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DungeonGen : MonoBehaviour {
    public GameObject orange;
    public List<GameObject> roomsPrefs = new List<GameObject>();
    public GameObject dungeonPrefsHolder;
    public List<DungeonPref> dungeonPrefs = new List<DungeonPref>();
    public RoomPref roomPrefCurrent;
    /// <summary>
    /// Rooms in build order; index 0 is the kept room a level grows from, and MakeRoom seeds each
    /// new room from rooms[roomCounter], which is the room added last while the list starts a level
    /// with one entry.
    /// </summary>
    public List<GameObject> rooms = new List<GameObject>();
    public float size = 1;
    /// <summary>
    /// Output of MakeRoom: the chosen rectangle including a one-cell margin that ConstructRoom
    /// strips off.
    /// </summary>
    public Vector2 newRoomDownLeft = new Vector2();
    public Vector2 newRoomUpRight = new Vector2();
    /// <summary>
    /// Rooms built so far in the current level; also the index MakeRoom starts from.
    /// </summary>
    private int roomCounter = 0;
    public List<CreatureType.Type> WorldInsenityMonsters;
    public List<int> WorldInsenityComponents;
    /// <summary>
    /// Zero-based index into dungeonPrefs; GetCurrentLVL turns it into the shown level number.
    /// </summary>
    public int currnetLvl = 0;
    public bool genereting = false;
    /// <summary>
    /// Time.time after which Update may build the next room.
    /// </summary>
    private float timer = 0;
    public float timerDur;
    private SquareMovement player;
    public GameObject bossBar;
    public Text lvlText;
    public SquareMonsterSpawnGenerator spawnerGen;
    public GameObject generatingText;

    public Bosses bossesManager;

    public GameObject ghostSheep;
    public GameObject goldenSheep;
    public int goldenSheepChance;
    public int goldenSheepCounter = 0;
    public bool bossFightActive = false;

    bool demo = false;

    /// <summary>
    /// Order matters: the pref holder must create its DungeonPref children before they are
    /// collected, and the starting room must be in rooms before DestroyDungeon keeps it and
    /// GenerateNextDungeon grows the first level from it.
    /// </summary>
    void Start () {
        bossFightActive = false;
        currnetLvl = 0;
        player = GameObject.Find("player").GetComponent<SquareMovement>();
        genereting = false;
        dungeonPrefsHolder.GetComponent<InfiniteRoomPrefs>().Generate();

        for (int i = 0; i < dungeonPrefsHolder.transform.childCount; i++)
        {
            dungeonPrefs.Add(dungeonPrefsHolder.transform.GetChild(i).GetComponent<DungeonPref>());
        }

        ConstructRoom(new Vector2(0, 0), new Vector2(6, 6), MainGameLoop.GenType.forest, false);
        // Square [2,3] is where the player is placed at the end, so anything generated on it is
        // removed.
        if (rooms[0].GetComponent<Room>().squares[2, 3].objOnIt)
        {
            Destroy(rooms[0].GetComponent<Room>().squares[2, 3].objOnIt);
        }
        rooms[0].GetComponent<Room>().state = Room.State.beaten;

        dungeonPrefs[currnetLvl].GenerateRoomsList();
        // With only this room in the list nothing is destroyed and the level text is left
        // unchanged; the call just starts generation.
        DestroyDungeon(rooms[0].GetComponent<Room>());
        bossBar.SetActive(false);
        player.GetComponent<SquareMovement>().Pleace(rooms[0].GetComponent<Room>().squares[2, 3]);
    }

    /// <summary>
    /// Spawns the room prefab under this object and sizes its square table from the corners plus
    /// two; corners (1,1) and (5,5) give a 6 by 6 table.
    /// </summary>
    public Room CreateNewRoom(Vector2 downLeftCorner, Vector2 upRightCorner)
    {
        GameObject roomObject = Instantiate(roomsPrefs[0], Vector2.zero, Quaternion.identity);
        roomObject.GetComponent<Room>().UpRightCorner = upRightCorner;
        roomObject.GetComponent<Room>().DownLeftCorner = downLeftCorner;
        roomObject.transform.parent = transform;
        roomObject.GetComponent<Room>().MakeSquaresTable((int)(upRightCorner.x - downLeftCorner.x + 2), (int)(upRightCorner.y - downLeftCorner.y + 2));
        
        return roomObject.GetComponent<Room>();
    }

    /// <summary>
    /// The UpRightCorner parameter carries the new room's size, not a position. The rectangle is
    /// first seeded at a random point at least two cells inside rooms[roomStart], so it overlaps
    /// that room. While it overlaps any room, it is moved flush against the first overlapping room
    /// on a randomly picked allowed side, and the scan restarts. The loop has no other exit than
    /// finding no overlap.
    /// </summary>
    void MakeRoom(Vector2 UpRightCorner, Vector2 DownLeftCorner, bool up, bool down, bool right, bool left, int roomStart)
    {
        List<Room> specificRooms = new List<Room>();
        specificRooms.Add(rooms[roomStart].GetComponent<Room>());
        Room newRoom = new Room();
        newRoom.UpRightCorner = UpRightCorner;
        newRoom.DownLeftCorner = DownLeftCorner;

        // Random point inside the start room, truncated to whole cells, used as the first
        // lower-left corner.
        Vector2 newRoomSize = new Vector2((int)Random.Range(specificRooms[0].DownLeftCorner.x + 2, specificRooms[0].UpRightCorner.x - 2), (int)Random.Range(specificRooms[0].DownLeftCorner.y + 2, specificRooms[0].UpRightCorner.y - 2));
        newRoom.UpRightCorner += newRoomSize;
        newRoom.DownLeftCorner = newRoomSize;

        // Codes are 0 up, 1 down, 2 right, 3 left; at least one flag must be set or the pick below
        // indexes an empty list.
        List<int> directions = new List<int>();
        if (up)
            directions.Add(0);
        if (down)
            directions.Add(1);
        if (right)
            directions.Add(2);
        if (left)
            directions.Add(3);
        List<int> selectedDirections = new List<int>();
        bool notColliding = true;
        for (; ;)
        {
            notColliding = true;
            foreach (GameObject ob in rooms)
            {
                Room currnetRoom = ob.GetComponent<Room>();
                // Inclusive overlap test, so rectangles sharing an edge count as colliding.
                if (newRoom.UpRightCorner.x >= currnetRoom.DownLeftCorner.x && newRoom.UpRightCorner.y >= currnetRoom.DownLeftCorner.y && newRoom.DownLeftCorner.x <= currnetRoom.UpRightCorner.x && newRoom.DownLeftCorner.y <= currnetRoom.UpRightCorner.y)
                {
                    selectedDirections.Add(directions[Random.Range(0, directions.Count)]);
                    notColliding = false;
                    // Subtracting the current lower-left corner turns the upper-right back into
                    // the pure size before repositioning.
                    newRoom.UpRightCorner -= newRoomSize;
                    switch (selectedDirections[selectedDirections.Count - 1])
                    {
                        case 0:
                            // Up: the room sits one cell above the hit room with at least two
                            // units of horizontal overlap; for a hit room spanning x 10..20 and
                            // size.x 8, x is drawn from 4 to 18.
                            newRoom.DownLeftCorner = new Vector2((int)Random.Range(currnetRoom.DownLeftCorner.x - newRoom.UpRightCorner.x + 2, currnetRoom.UpRightCorner.x - 2), currnetRoom.UpRightCorner.y + 1);
                            break;
                        case 1:
                            // Down mirrors up, with the new top edge one cell below the hit room's
                            // bottom.
                            newRoom.DownLeftCorner = new Vector2((int)Random.Range(currnetRoom.DownLeftCorner.x - newRoom.UpRightCorner.x + 2, currnetRoom.UpRightCorner.x - 2), currnetRoom.DownLeftCorner.y - 1 - newRoom.UpRightCorner.y);
                            break;
                        case 2:
                            // Right and left place the room one cell past the hit room's side with
                            // the same two-unit overlap along y.
                            newRoom.DownLeftCorner = new Vector2(currnetRoom.UpRightCorner.x + 1, (int)Random.Range(currnetRoom.DownLeftCorner.y - newRoom.UpRightCorner.y + 2, currnetRoom.UpRightCorner.y - 2));
                            break;
                        case 3:
                            newRoom.DownLeftCorner = new Vector2(currnetRoom.DownLeftCorner.x - 1 - newRoom.UpRightCorner.x, (int)Random.Range(currnetRoom.DownLeftCorner.y - newRoom.UpRightCorner.y + 2, currnetRoom.UpRightCorner.y - 2));
                            break;
                    }
                    // Rebuild the upper-right from the new corner and keep the corner so the next
                    // collision can undo it again.
                    newRoom.UpRightCorner += newRoom.DownLeftCorner;
                    newRoomSize = newRoom.DownLeftCorner;
                    // Restart the scan from the first room, since the move may create new
                    // overlaps.
                    break;
                }
            }
            if (notColliding)
                break;
        }
        newRoomUpRight = newRoom.UpRightCorner;
        newRoomDownLeft = newRoom.DownLeftCorner;
    }

    /// <summary>
    /// For each doorable square of randomRoom, looks for a doorable square of roomNew two units
    /// away in direction dir. Each match links the two rooms as neighbours in both directions and
    /// turns both squares into doors facing each other.
    /// </summary>
    void DoorBreak(Room randomRoom, Room roomNew, int dir)
    {
        Vector2 dirSquare = Vector2.zero;
        Square.Dir dirSquare2 = Square.Dir.xM;
        switch (dir)
        {
            case 0:
                dirSquare2 = Square.Dir.yP;
                dirSquare = new Vector2(0, 1);
                break;
            case 1:
                dirSquare2 = Square.Dir.yM;
                dirSquare = new Vector2(0, -1);
                break;
            case 2:
                dirSquare2 = Square.Dir.xP;
                dirSquare = new Vector2(1, 0);
                break;
            case 3:
                dirSquare2 = Square.Dir.xM;
                dirSquare = new Vector2(-1, 0);
                break;
        }
        dirSquare *= 2;
        foreach (Square square in randomRoom.Doorable)
        {
            Square tempS = ReturnColliding(roomNew, square.transform.position + new Vector3(dirSquare.x, dirSquare.y));
            if (tempS)
            {
                roomNew.AddNeighbour(square.room);
                square.room.AddNeighbour(roomNew);
                DoorSquare(square, tempS, dirSquare);
                DoorSquare(tempS, square, dirSquare * -1);
            }
        }
    }

    /// <summary>
    /// Turns square into a door toward colSquare. Its first child is pushed by dirSquare only while
    /// it still sits on the square, so it is never shifted twice. The child is then rotated to face
    /// the direction with a random 180° flip, and each square records the other's room as
    /// neighbourRoom.
    /// </summary>
    void DoorSquare(Square square, Square colSquare, Vector2 dirSquare)
    {
        if ((Vector2)square.transform.GetChild(0).transform.position == (Vector2)square.transform.position)
            square.transform.GetChild(0).transform.position += new Vector3(dirSquare.x, dirSquare.y);
        // The child's DepthColoring, if any, is registered in the square's DepthColoringPackHolder
        // list.
        if (square.transform.GetChild(0).GetComponent<DepthColoring>())
        {
            square.GetComponent<DepthColoringPackHolder>().depths.Add(square.transform.GetChild(0).GetComponent<DepthColoring>());
        }
        if (dirSquare.x < 0)
        {
            square.transform.GetChild(0).transform.rotation = Quaternion.Euler(Random.Range(0, 2) * 180, 180, 0);
        }
        else if (dirSquare.x > 0)
        {
            square.transform.GetChild(0).transform.rotation = Quaternion.Euler(Random.Range(0, 2) * 180, 0, 0);
        }
        else if (dirSquare.y < 0)
        {
            square.transform.GetChild(0).transform.rotation = Quaternion.Euler(0, Random.Range(0, 2) * 180, -90);
        }
        else if (dirSquare.y > 0)
        {
            square.transform.GetChild(0).transform.rotation = Quaternion.Euler(0, Random.Range(0, 2) * 180, 90);
        }

        square.neighbourRoom = colSquare.room;
        colSquare.neighbourRoom = square.room;
        square.type = Square.Type.door;
        square.FillGap(colSquare.GetComponent<Square>());
        square.objOnIt.SetActive(false);
    }

    /// <summary>
    /// True when pose equals one of the room's four corners; &amp;&amp; binds tighter than ||, so
    /// the last two terms test the mixed corners.
    /// </summary>
    public bool IsItCorner(Room room, Vector2 pose)
    {
        return pose == room.UpRightCorner || pose == room.DownLeftCorner || pose.x == room.UpRightCorner.x && pose.y == room.DownLeftCorner.y || pose.x == room.DownLeftCorner.x && pose.y == room.UpRightCorner.y;
    }
    /// <summary>
    /// Returns the first doorable square strictly within half a unit of pose on both axes, or null;
    /// a square at (4,6) matches (4.3,5.8) but not (4.5,6).
    /// </summary>
    public Square ReturnColliding(Room room, Vector2 pose)
    {
        for (int i = 0; i < room.Doorable.Count; i++)
        {
            if (room.Doorable[i].transform.position.x + 0.5f > pose.x)
            {
                if (room.Doorable[i].transform.position.x - 0.5f < pose.x)
                {
                    if (room.Doorable[i].transform.position.y + 0.5f > pose.y)
                    {
                        if (room.Doorable[i].transform.position.y - 0.5f < pose.y)
                        {
                            return room.Doorable[i];
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the one-based level shown to the player: index 0 outside a boss fight gives 1, and
    /// once TrapPlayer has raised the index to 1 the boss fight still gives 1.
    /// </summary>
    public int GetCurrentLVL()
    {
        int get;
        if (bossFightActive == false)
        {
            get = currnetLvl + 1;
        }
        else {
            get = currnetLvl;
        }
        return get;
    }

    /// <summary>
    /// Only starts timed generation for currnetLvl; Update builds the rooms afterwards.
    /// </summary>
    public void GenerateNextDungeon()
    {
        bossFightActive = false;

        // In demo mode past level index 2, the player takes twenty hits, the end text is shown and
        // no level is built.
        if (demo && currnetLvl > 2) //WERSJA DEMO***************************************************
        {
            for (int i = 0; i < 20; i++)
            {
                player.GetComponent<Death>().DemagePlayer();
            }
            orange.GetComponent<MainGameLoop>().demoText.text = "END OF DEMO";
            return;
        }

        orange.GetComponent<MainGameLoop>().player.GetComponent<PlayerNeeds>().EventHandler(PlayerNeeds.Event.lvlFinish);
        orange.GetComponent<ScoreBoard>().CheckForHighScore();

        genereting = true;
        generatingText.active = true;
        roomCounter = 0;
        // The first room comes 1.5 seconds later; later rooms are spaced by timerDur.
        timer = Time.time + 1.5f;
        // Refills the pref list GenerateSlow draws from and may lower roomsCount to its size.
        dungeonPrefs[currnetLvl].GenerateRoomsList();
    }

    public enum Direction
    {
        up, down, right, left
    }

    void Update()
    {
        // Debug key: traps the player in the kept room and starts the next level at once.
        if(Input.GetKeyDown("o")) //for debug
        {
            TrapPlayer(rooms[0].GetComponent<Room>());
            GenerateNextDungeon();
        }
        if (genereting && timer < Time.time)
        {
            timer = Time.time + timerDur;
            // Always grows to the right; GenerateSlow returns false once the level has its room
            // count.
            if (!GenerateSlow(Direction.right, dungeonPrefs[currnetLvl].roomsCount))
            {
                genereting = false;
                generatingText.active = false;
            }
        }
    }

    /// <summary>
    /// Builds at most one room per call, sized from the drawn pref's sizeX and sizeY ranges
    /// truncated to integers. Depth coloring is refreshed around the player's room after each room
    /// and once more when done.
    /// </summary>
    bool GenerateSlow(Direction dir, int roomCount)
    {
        if (roomCounter < roomCount)
        {
            roomPrefCurrent = dungeonPrefs[currnetLvl].GetRoomPref();
            switch (dir)
            {
                case Direction.up:
                    MakeRoom(new Vector2(Random.Range(10, 20), Random.Range(10, 20)), new Vector2(0, 0), true, false, false, false, roomCounter);
                    break;
                case Direction.down:
                    MakeRoom(new Vector2(Random.Range(10, 20), Random.Range(10, 20)), new Vector2(0, 0), false, true, false, false, roomCounter);
                    break;
                case Direction.right:
                    // Right growth allows up, down and right moves, never left.
                    MakeRoom(new Vector2((int)Random.Range(roomPrefCurrent.sizeX.x, roomPrefCurrent.sizeX.y), (int)Random.Range(roomPrefCurrent.sizeY.x, roomPrefCurrent.sizeY.y)), rooms[0].GetComponent<Room>().DownLeftCorner, true, true, true, false, roomCounter);
                    break;
                case Direction.left:
                    MakeRoom(new Vector2(Random.Range(10, 20), Random.Range(10, 20)), new Vector2(0, 0), false, false, false, true, roomCounter);
                    break;
                default:
                    break;
            }
            ConstructRoom(newRoomDownLeft, newRoomUpRight, MainGameLoop.GenType.forest, true);
        }
        else
        {
            GetComponent<DungeonDepthColorignExec>().UpdateDeapthColoring(player.square.room);
            return false;
        }
        GetComponent<DungeonDepthColorignExec>().UpdateDeapthColoring(player.square.room);
        roomCounter++;
        return true;
    }

    /// <summary>
    /// Builds all rooms in one call instead of one per tick, then refreshes depth coloring from the
    /// kept room.
    /// </summary>
    public void GenerateDoungeon(Direction dir, int roomCount)
    {
        roomCounter = 0;
        roomCounter = 0;
        while (roomCounter < roomCount)
        {
            roomPrefCurrent = dungeonPrefs[currnetLvl].GetRoomPref();
            switch (dir)
            {
                case Direction.up:
                    MakeRoom(new Vector2(Random.Range(10, 20), Random.Range(10, 20)), new Vector2(0, 0), true, false, false, false, roomCounter);
                    break;
                case Direction.down:
                    MakeRoom(new Vector2(Random.Range(10, 20), Random.Range(10, 20)), new Vector2(0, 0), false, true, false, false, roomCounter);
                    break;
                case Direction.right:
                    MakeRoom(new Vector2((int)Random.Range(roomPrefCurrent.sizeX.x, roomPrefCurrent.sizeX.y), (int)Random.Range(roomPrefCurrent.sizeY.x, roomPrefCurrent.sizeY.y)), rooms[0].GetComponent<Room>().DownLeftCorner, true, true, true, false, roomCounter);
                    break;
                case Direction.left:
                    MakeRoom(new Vector2(Random.Range(10, 20), Random.Range(10, 20)), new Vector2(0, 0), false, false, false, true, roomCounter);
                    break;
                default:
                    break;
            }
            ConstructRoom(newRoomDownLeft, newRoomUpRight, MainGameLoop.GenType.forest, true);
            roomCounter++;
        }
        GetComponent<DungeonDepthColorignExec>().UpdateDeapthColoring(rooms[0].GetComponent<Room>());
    }

    /// <summary>
    /// The corners include a one-cell margin that is stripped first: corners (0,0) and (6,6) give a
    /// room from (1,1) to (5,5), and the map holder gets (2,10) and (4,4). Interior generation uses
    /// the level's biome and roomPrefCurrent, which must already be set.
    /// </summary>
    public void ConstructRoom(Vector2 DownleftCorner, Vector2 UpRightCorner, MainGameLoop.GenType type, bool maze)
    {
        Room newRoom = CreateNewRoom(DownleftCorner + new Vector2(1, 1), UpRightCorner - new Vector2(1, 1));
        orange.GetComponent<MapHolder>().ResetMap((new Vector2(DownleftCorner.x + 1, UpRightCorner.y - 1) * 2), (new Vector2(UpRightCorner.x - 1, UpRightCorner.y - 1) - new Vector2(DownleftCorner.x + 1, DownleftCorner.y + 1)));
        orange.GetComponent<MainGameLoop>().GenerateRoomInside(dungeonPrefs[currnetLvl].biom, newRoom, roomPrefCurrent.maze, roomPrefCurrent.mazeSize);
        newRoom.MakeNeigbourReferences();
        roomPrefCurrent.GenerateInside(newRoom);
        newRoom.MoveDepthPacks();
        // Doors are tested against every existing room in all four directions before the new room
        // joins the list, so it is never paired with itself.
        foreach (GameObject ob in rooms)
        {
            Room theRoom = ob.GetComponent<Room>();
            for (int i = 0; i < 4; i++)
            {
                DoorBreak(theRoom, newRoom, i);
            }
        }
        rooms.Add(newRoom.gameObject);
    }

    /// <summary>
    /// Enters the boss fight: advances the level index and destroys every neighbour room of
    /// expectionRoom, then clears its neighbour list.
    /// </summary>
    public void TrapPlayer(Room expectionRoom)
    {
        bossFightActive = true;
        currnetLvl++;
        for (int i = 0; i < expectionRoom.neighbours.Count; i++)
        {
            if (expectionRoom.neighbours[i])
            {
                // Unity destroys the object at the end of the frame, so it can still be removed
                // from rooms right after; i-- makes up for the shift after RemoveAt.
                Destroy(expectionRoom.neighbours[i].gameObject);
                rooms.Remove(expectionRoom.neighbours[i].gameObject);
                expectionRoom.neighbours.RemoveAt(i);
                i--;
            }
        }
        expectionRoom.neighbours.Clear();

        orange.GetComponent<Action>().SetTimerAction(Action.Name.updateDepthColoring, 0.5f);
    }

    /// <summary>
    /// Drops entries whose objects were destroyed, which Unity's == reports as null; i-- makes up
    /// for each shift.
    /// </summary>
    public void CleanRoomList()
    {
        for (int i = 0; i < rooms.Count; i++)
        {
            if(rooms[i] == null)
            {
                rooms.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Destroys every room except expection, then starts the next level.
    /// </summary>
    public void DestroyDungeon(Room expection)
    {
        if(currnetLvl > 0)
        {
            bossesManager.ChoseNewBoss();
        }
        if(rooms.Count > 1)
        {
            // Single-digit levels get a padding space: index 4 shows "Lvl 5" and index 11 shows
            // "Lvl12".
            lvlText.text = "Lvl" + (currnetLvl + 1 < 10 ? " " : string.Empty) + (currnetLvl + 1);
        }
        for(int i = 0; i < rooms.Count; i++)
        {
            // Null entries are skipped and stay in the list.
            if(rooms[i] && rooms[i].GetComponent<Room>() != expection)
            {
                Destroy(rooms[i]);
                rooms.RemoveAt(i);
                i--;
            }
        }
        GenerateNextDungeon();
    }

    /// <summary>
    /// Destroys one randomly picked room; if the pick is expection, nothing happens.
    /// </summary>
    public void DestroyDungeonRoom(Room expection)
    {
        Room rand = rooms[Random.Range(0, rooms.Count)].GetComponent<Room>();
        if (rand && rand != expection)
        {
            Destroy(rand.gameObject);
            rooms.Remove(rand.gameObject);
        }
    }

}
