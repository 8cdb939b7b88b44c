/*
 * Places treeCount trees, each a random prefab at a random spot, and retries spots until MapHolder
 * reports a free block nearby; Generate relies on Start having fetched the MapHolder.
 */
using System.Collections.Generic;
using UnityEngine;

public class ForestGenerator : MonoBehaviour {

    MapHolder maze;
    public int treeCount;
    public List<GameObject> treesPrefs;


    // Use this for initialization
    void Start () {
        maze = GetComponent<MapHolder>();
	}

    public void Generate() {
        for (int j = 0; j < treeCount; j++) {
            int i = 0;
            Vector2 center = new Vector2();
            MapHolder.Block block = new MapHolder.Block();
            // i counts attempts: 21 spots are checked, and on the 22nd pass the loop breaks, so
            // the tree goes at that last, unchecked spot.
            do {
                center = new Vector2(Random.Range(-15.5f, maze.GetMapSize().x), Random.Range(-maze.GetMapSize().y, 9.5f));
                if (i++ > 20) {break; }
                block = maze.GetBlockNearPosition(center);
            } while (block.type != MapHolder.BlockType.free);
            
            // A coin flip turns about half the trees 180 degrees about y, which mirrors them.
            GameObject.Instantiate(treesPrefs[Random.Range(0, treesPrefs.Count )], center, Quaternion.Euler(0, Random.Range(0,2)<1? 0:180, 0));
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
