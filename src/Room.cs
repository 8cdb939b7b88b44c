/*
 * Holds one room of the dungeon grid: its squares, linked rooms, live monsters and combat state.
 * MakeSquaresTable sizes the grid and MakeNeigbourReferences links the filled squares and walls
 * the edge. PleaceSpawners marks spawn squares, and SpawnMonsters turns them into monsters and
 * makes the room active. RemoveMonster counts kills until the room is beaten and its door squares
 * are restored. Game-wide state is reached through dungeon, which Start takes from the parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class Room : MonoBehaviour
{
    /// <summary>
    /// AddNeighbour keeps this list free of duplicates. OnDestroy walks these rooms to close their
    /// doorable squares that lead here.
    /// </summary>
    public List < Room > neighbours;

    public List < Monster > monsters;

    public enum State { undiscovered, active, beaten, discovered }
    public State state;
    public Vector2 UpRightCorner;
    public Vector2 DownLeftCorner;
    public List<Square> Doorable;
    public int hight;
    public int wight;
    /// <summary>
    /// Indexed [x, y]. MakeSquaresTable allocates one extra column and row, but the grid loops
    /// visit only 0..wight-1 and 0..hight-1, while the foreach loops visit every cell and skip
    /// nulls.
    /// </summary>
    public Square [ , ] squares;
    public GameObject monsterSpawnerPref;
    public DungeonGen dungeon;
    /// <summary>
    /// Filled once in SpawnMonsters with the squares then typed door, so their types can be
    /// restored after RemoveMonster clears them.
    /// </summary>
    public List < Square > doors;
    public bool activateEventOnStart = false;
    public Tutorial.EventName tutName;

    public GameObject actionerRef;

    public bool bossFightActive;

    public GameObject goldenSheep;

    /// <summary>
    /// Reads every entry without skipping destroyed monsters, so call CleanMonsters first when some
    /// may be gone. Each monster needs a CreatureType.
    /// </summary>
    public bool IsThereMonsterOfType(CreatureType.Type type)
    {
        foreach(Monster monste in monsters)
        {
            if(monste.GetComponent<CreatureType>().type == type)
            {
                return true;
            }
        }
        return false;
    }

    public Square GetRandomSquare()
    {

        // Makes up to 1000 tries and keeps two squares from each edge: with wight 10, x runs 2 to
        // 7. Returns null when no empty square is hit.
        for (int i = 0; i < 1000; i++)
        {
            Square square = squares[UnityEngine.Random.Range(2, wight - 2), UnityEngine.Random.Range(2, hight - 2)];
            if (square && square.type == Square.Type.empty) return square;
        }
        return null;
    }

    public void CleanMonsters()
    {
        for (int i = 0; i < monsters.Count; i++)
        {
            // Destroyed Unity objects test false. Stepping i back keeps the element shifted into
            // slot i from being skipped.
            if (!monsters[i]) monsters.RemoveAt(i--);
        }
    }

    /// <summary>
    /// Prunes the destroyed entries it passes and returns the first live monster of the type, or
    /// null.
    /// </summary>
    public GameObject GetMonsterOfType(CreatureType.Type type)
    {
        for (int i = 0; i < monsters.Count; i++)
        {
            Monster monster = monsters[i];
            if(!monster)
            {
                monsters.RemoveAt(i--);
                continue;
            }
            if (monster.GetComponent<CreatureType>().type == type)
            {
                return monster.gameObject;
            }
        }
        return null;
    }

    public void AddNeighbour(Room room)
    {
        foreach(Room neighb in neighbours)
        {
            if (neighb == room) return;
        }
        neighbours.Add(room);
    }

    public Vector2 ReturnCenter()
    {
        // A missing or unfilled grid makes this lookup throw, and the player's position is used
        // instead.
        try
        {
            return squares[wight / 2, hight / 2].transform.position;
        }
        catch
        {
            return dungeon.orange.GetComponent<MainGameLoop>().player.transform.position;
        }
    }

    public void RemoveMonster(Monster monster,bool killedByBullet)
    {
        // Integer Range gives 0–99, so draws 51–99 fire the kill event, 49 times in 100.
        if (UnityEngine.Random.Range(0, 100) > 50) dungeon.orange.GetComponent<MainGameLoop>().player.GetComponent<PlayerNeeds>().EventHandler(PlayerNeeds.Event.monsterKilled);
        if(state == State.active) dungeon.GetComponent<DungeonDepthColorignExec>().UpdateDeapthColoring(this);
        bool sheepRequest = false;
        // A multiheaded sheep above level 0 keeps the room from counting as cleared on this
        // removal.
        if(monster.GetComponent<MultiheadedSheep>() && monster.GetComponent<MultiheadedSheep>().sheepLvl > 0) sheepRequest = true;
        monsters.Remove(monster);
        for (int i = 0; i < monsters.Count; i++)
        {
            if (!monsters[i]) monsters.RemoveAt(i--);
        }
        
        if(state == State.active || bossFightActive)
        {
            if (monsters.Count == 0 && !sheepRequest)
            {
                // Clearing a boss room queues two skill actions besides the one below, so three in
                // all, and destroys the dungeon.
                if(bossFightActive)
                {
                    dungeon.orange.GetComponent<Action>().actionsQueaue.Add(Action.Name.giveNewSkillInit);
                    dungeon.orange.GetComponent<Action>().actionsQueaue.Add(Action.Name.giveNewSkillInit);
                    dungeon.DestroyDungeon(this);
                    bossFightActive = false;
                }
                state = State.beaten;
                dungeon.orange.GetComponent<Action>().actionsQueaue.Add(Action.Name.giveNewSkillInit);
                foreach (Square square in doors) square.type = Square.Type.door;
            }
            else
            {
                // While monsters remain, every door-typed square becomes empty. The doors list
                // keeps these squares so they can be set back.
                foreach (Square square in squares) if (square && square.type == Square.Type.door) square.type = Square.Type.empty;

            }
        }
    }

    public void DoorTheDoors()
    {
        foreach (Square square in doors) square.type = Square.Type.door;
    }

    public void MoveDepthPacks()
    {
        for(int i = 0; i < wight; i++)
        {
            for (int j = 0; j < hight; j++)
            {
                // Each square whose object carries a DepthColoringPackHolder must carry one
                // itself, because the square's own holder receives the object's.
                if (squares[i, j].objOnIt && squares[i,j].objOnIt.GetComponent<DepthColoringPackHolder>() ) squares[i, j].GetComponent<DepthColoringPackHolder>().Move(squares[i, j].objOnIt.GetComponent<DepthColoringPackHolder>());
            }
        }
    }

    public void PleaceSpawners(int count)
    {
        TESTnumOfMonst = count;
        // All spawners share one 1000-try budget rather than getting one each. Once it is used up,
        // the remaining spawners are skipped.
        int i = 0;
        for (int j = 0; j < count; j++)
        {
            while (i < 1000)
            {
                Square square = squares[UnityEngine.Random.Range(2, wight - 2), UnityEngine.Random.Range(2, hight - 2)];
                if (square && square.type == Square.Type.empty)
                {
                    square.objOnIt = Instantiate(monsterSpawnerPref, square.transform.position, Quaternion.identity);
                    // SpawnMonsters later turns every spawn-typed square into a monster through
                    // its SquareMonsterSpawn.
                    square.type = Square.Type.spawn;
                    square.objOnIt.GetComponent<SquareMonsterSpawn>().square = square;
                    break;
                }
                i++;
            }
        }
    }

    public int TESTnumOfMonst;

    private void GoldenSheep()
    {
        // goldenSheepChance is a percent, e.g. 10 passes for draws 0–9. The dungeon-wide counter
        // allows at most three golden sheep.
        if(PlayerPrefs.GetInt("gold") == 1 && dungeon.goldenSheepChance > Random.Range(0,100) && dungeon.goldenSheepCounter < 3)
        {
            dungeon.goldenSheepCounter++;
            GameObject sheep = Instantiate(dungeon.goldenSheep, transform.position, Quaternion.identity);
            sheep.GetComponent<SquareMovement>().Pleace(GetRandomSquare());
            sheep.GetComponent<EnemyPortal>().control.Prepare();
            goldenSheep = sheep;
            // Added to monsters, so it must be killed before the room is beaten.
            monsters.Add(sheep.GetComponent<Monster>());
        }
    }

    private void ParanoiaSpawns()
    {
        if (dungeon.orange.GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.psychosis))
        {
            // Spawns zero to five ghost sheep. They are not added to monsters, so they never hold
            // the room open.
            int spawnsNums = UnityEngine.Random.Range(0, 6);
            for (int i = 0; i < spawnsNums; i++)
            {
                GameObject sheep = Instantiate(dungeon.ghostSheep, transform.position, Quaternion.identity);
                sheep.GetComponent<SquareMovement>().Pleace(GetRandomSquare());
                sheep.GetComponent<EnemyPortal>().control.Prepare();
            }
        }
    }

    public void SpawnMonsters()
    {
        dungeon.orange.GetComponent<PlayerSkills>().currentFullFildConditions.Clear();
        GoldenSheep();
        ParanoiaSpawns();
        monsterSpawnerPref = dungeon.spawnerGen.GenerateSpawner();
        state = State.active;
        for (int i = 0; i < wight; i++)
        {
            for (int j = 0; j < hight; j++)
            {
                if (squares[i, j].type == Square.Type.spawn)
                {
                    monsters.Add(squares[i, j].objOnIt.GetComponent<SquareMonsterSpawn>().Spawn());
                    // Registers the new monster's second child DepthColoring with the holder on
                    // squares[0, 0], so each spawned monster needs that child.
                    squares[0, 0].GetComponent<DepthColoringPackHolder>().depths.Add(monsters[monsters.Count - 1].transform.GetChild(1).GetComponent<DepthColoring>());
                }
            }
        }

        foreach(Monster mons in monsters)mons.GetComponent<EnemyPortal>().control.Prepare();

        if (monsters.Count > 0)
        {
            // Doors are collected only the first time the room fills, before RemoveMonster can
            // clear their types.
            if (doors.Count == 0) foreach (Square square in squares) if (square && square.type == Square.Type.door) doors.Add(square);
            MakeMonstersInsain();
            List < Monster > shepAble = new List< Monster > ();
            foreach(Monster monster in monsters)
            {
                if(monster.GetComponent<CreatureType>().type == CreatureType.Type.shapheard)
                {
                    // If any monster is already a shepherd, none is promoted, and this return ends
                    // the method.
                    return;
                }
                if (monster.GetComponent<CreatureType>().type == CreatureType.Type.farmer) shepAble.Add(monster);
            }
            if (shepAble.Count > 0) shepAble[Random.Range(0, shepAble.Count)].GetComponent<CreatureType>().type = CreatureType.Type.shapheard;
        }
    }

    private void MakeMonstersInsain()
    {
        float senity = dungeon.orange.GetComponent<MainGameLoop>().player.GetComponent<PlayerNeeds>().senity;
        if(senity <= 50)
        {
            // Reapplies every type and recipe-index pair recorded by earlier rooms. The two
            // dungeon lists are parallel and must match in length.
            for(int i = 0; i < dungeon.WorldInsenityComponents.Count; i++)
            {
                ApplyInsenity(dungeon.WorldInsenityMonsters[i], dungeon.WorldInsenityComponents[i]);
            }

            // The chance is 100 - sanity percent, e.g. sanity 40 passes for draws 0–59, which is
            // 60%.
            if (Random.Range(0,100) <  100 - senity)
            {
                Monster mons = monsters[Random.Range(0, monsters.Count)];
                switch(Random.Range(0,2))
                {
                    case 0:
                        // Makes between zero and recipe count minus one GoInsain calls, each on a
                        // random monster, so one monster can be hit more than once.
                        int count = Random.Range(0, mons.GetComponent<EnemyInsenity>().insenityRecipe.Count);
                        for (int i = 0; i < count; i++)
                        {
                            monsters[Random.Range(0, monsters.Count)].GetComponent<EnemyInsenity>().GoInsain();
                        }
                        break;
                    case 1:
                        MonoBehaviour.print("insaining");
                        CreatureType.Type type = mons.GetComponent<CreatureType>().type;
                        int index = Random.Range(0, mons.GetComponent<EnemyInsenity>().insenityRecipe.Count);
                        ApplyInsenity(type , index);
                        
                        // Below sanity 30, a second roll with the same odds records the pair on
                        // the dungeon so later rooms repeat it.
                        if(senity < 30 && Random.Range(0,100) < 100 - senity)
                        {
                            dungeon.WorldInsenityMonsters.Add(type);
                            dungeon.WorldInsenityComponents.Add(index);
                        }
                            
                        break;


                }
            }
        }
    }

    private void ApplyInsenity(CreatureType.Type monsterType, int insenityComponentIndex)
    {
        foreach(Monster mobster in monsters)
        {
            if(mobster.GetComponent<CreatureType>().type == monsterType)
            {
                mobster.GetComponent<EnemyInsenity>().GoInsain(insenityComponentIndex);
            }
        }
    }

    public void FixType()
    {
        for(int i = 0; i < wight; i++)
        {
            for(int j = 0; j < hight; j++)
            {
                // Any square without an object reverts to empty, including the edge walls set by
                // MakeNeigbourReferences.
                if (!squares[i, j].objOnIt) squares[i, j].type = Square.Type.empty;
            }
        }
    }

    public void MakeSquaresTable(int wight, int hight)
    {
        this.hight = hight;
        this.wight = wight;

        // Only sizes the table; the squares are created elsewhere.
        squares = new Square[wight + 1, hight + 1];
    }

    public void MakeNeigbourReferences()
    {
        for(int i = 0; i < wight; i++)
        {
            for(int j = 0; j < hight; j++)
            {
                // Every square in range must already exist. The neighbour at j-1 is linked as yP
                // and the one at j+1 as yM. A square missing a neighbour in any direction lies on
                // the edge and becomes a wall, so the outer ring is walls.
                if (j > 0) squares[i, j].AddNeighbour(squares[i, j - 1],Square.Dir.yP);
                else
                {
                    squares[i, j].type = Square.Type.wall;
                }
                if (i < wight - 1) squares[i, j].AddNeighbour(squares[i + 1, j], Square.Dir.xP);
                else
                {
                    squares[i, j].type = Square.Type.wall;
                }
                if (i > 0) squares[i, j].AddNeighbour(squares[i - 1, j], Square.Dir.xM);
                else
                {
                    squares[i, j].type = Square.Type.wall;
                }
                if (j < hight - 1) squares[i, j].AddNeighbour(squares[i, j + 1], Square.Dir.yM);
                else
                {
                    squares[i, j].type = Square.Type.wall;
                }
            }
        }
    }

    private void Start()
    {
        // Resets doors and monsters on start, while neighbours and Doorable keep their contents.
        doors = new List<Square>();
        monsters = new List<Monster>();   
        dungeon = transform.parent.GetComponent<DungeonGen>();
    }

    private void OnDestroy()
    {
       // Destroys this room's squares, then turns the neighbours' doorable squares that lead here
       // back into walls with their object shown, and finally removes the room from dungeon.rooms.
       for(int i = 0; i < wight; i++)
        {
            for(int j = 0; j < hight; j++)
            {
                if (squares[i, j]) Destroy(squares[i, j].gameObject);
            }
        }
        foreach (Room room in neighbours)
        {
            foreach(Square square in room.Doorable)
            {
               if(square && square.objOnIt && square.neighbourRoom == this)
                {
                    square.objOnIt.SetActive(true);
                    square.type = Square.Type.wall; 
                }
            }
        }
        dungeon.rooms.Remove(gameObject);
    }
}
