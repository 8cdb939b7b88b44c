/*
 * Lays out a room's ground tiles. Start caches the MapHolder three levels up and registers with
 * the MainGameLoop there. GenerateGround later fills a grid with grass prefabs and stores each
 * tile's Square in the room and in the map's block array.
 */
using UnityEngine;

public class GrassGenerator : MonoBehaviour {
    public bool curveGrass;
    public GameObject grassPref;
    Vector2 mapSize;
    MapHolder map;
	// Use this for initialization
	void Start () {
        map = transform.parent.parent.parent.GetComponent<MapHolder>();
        mapSize = transform.parent.parent.parent.GetComponent<MapHolder>().mapSize;
        transform.parent.parent.parent.GetComponent<MainGameLoop>().grassGens.Add(this.gameObject);
        
    }

    public void GenerateGround(Room room)
    {
        mapSize = transform.parent.parent.parent.GetComponent<MapHolder>().mapSize;
        float columnOffset;
        // The grid runs one tile past each edge on a 2-unit spacing, so mapSize 16 by 10 makes 18
        // by 12 tiles, and room.squares must be sized mapSize plus two.
        for (int x = -1; x < mapSize.x + 1; x++)
        {
            columnOffset = Random.Range(-1f / 2f, 1f / 2f);
            for (int y = -1; y < mapSize.y + 1; y++)
            {
                GameObject g;
                if (curveGrass)
                {
                    g = Instantiate(grassPref, new Vector3(-15.5f + x * 2, 9.5f - y * 2), Quaternion.identity);
                }
                else
                {
                    g = Instantiate(grassPref, new Vector3(-15.5f + x * 2, 9.5f - y * 2 + columnOffset, 20), Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 5) * 90)));
                }

                g.transform.position += (Vector3)map.roomPose + new Vector3(0, 0, 10);
                room.squares[x + 1, y + 1] = g.GetComponent<Square>();
                room.squares[x + 1, y + 1].room = room;

                // Border indices of -1 or mapSize fall outside the blocks array, throw, and are
                // skipped here.
                try
                {
                    map.blocks[x, y].ground = g;
                }
                catch { }

            }
        }

    }
    // Update is called once per frame
    void Update () {
    }
}
