/*
 * Builds a room's border ring. It walks a grid one cell wider than the MapHolder map size on every
 * side, spawns a randomly rotated box on each border cell relative to the room position, stores
 * the box on the matching room square and parents one random wall sprite to it. Start must run
 * before Generate, because Start creates the list that Generate clears.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxWallSetUp : MonoBehaviour {
    public int wight, height;
    public GameObject boxPref, destrotroyerPref;
    MainGameLoop main;
    List<GameObject> boxElements;
    public DungeonGen dungeonGen;
    public List<GameObject> wallPrefs;

    void Start() {
        main = GameObject.Find("orange").GetComponent<MainGameLoop>();
        boxElements = new List<GameObject>();
    }
    public void Generate(float xOffset, Room room) {
        boxElements.Clear();
        wight = (int)GetComponent<MapHolder>().mapSize.x;
        height = (int)GetComponent<MapHolder>().mapSize.y;
        // The loops run from -1 to the size inclusive, so a 16x10 map gives 18x12 cells, and the
        // +1 shift maps them onto room.squares indices 0..17 and 0..11.
        for (int y = -1; y < height + 1; y++) {
            for (int x = -1; x < wight + 1; x++) {
                GameObject box = null;
                if (x < 0 || y < 0 || x > wight - 1 || y > height - 1) {
                    
                    box = Instantiate(boxPref, new Vector3(-15.5f + x*2+ xOffset, 9.5f - y*2, 5) + (Vector3)GetComponent<MapHolder>().roomPose, Quaternion.Euler(new Vector3(0, 0, Random.Range(0,5) * 90)));
                    // The four corners are left out of door candidates. With width 16, (-1,-1) and
                    // (16,-1) are skipped, while (3,-1) is added.
                    if (!(x == -1 && y == -1) && !(x == wight && y == height) && !(x == wight && y == -1) && !(x == -1 && y == height))
                            room.Doorable.Add(room.squares[x + 1, y + 1]);
                    room.squares[x + 1, y + 1].objOnIt = box;
                    for(int i = 0; i<1;i++) {
                        GameObject wall = Instantiate(wallPrefs[Random.Range(0, wallPrefs.Count)], box.transform.position + new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), -3), Quaternion.identity);
                        wall.transform.parent = box.transform;
                        box.GetComponent<DepthColoringPackHolder>().Move(wall.GetComponent<DepthColoringPackHolder>());
                    }
                }
                if (box)
                    boxElements.Add(box);
                
            }
        }
    }
    void Update() {
        
    }
}
