/*
 * Places one randomly chosen object from objects into a room. Its footprint is marked as wall
 * squares tied to the clone, and its ActionerPleacer gets the corner square.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialItemSpowner : MonoBehaviour
{
    public List<GameObject>objects;
    public List<Vector2> size;
    public void Spawn(Room room)
    {
        int rand = Random.Range(0, objects.Count);
        // size is paired with objects by index. A one-square margin keeps the footprint inside,
        // e.g. wight 12 and width 3 give x from 1 to 8.
        int x = (int)Random.Range(1, room.wight - 1 - size[rand].x);
        int y = (int)Random.Range(1, room.hight - 1 - size[rand].y);
        Square s = room.squares[x, y];
        GameObject clone = Instantiate(objects[rand], s.transform.position, Quaternion.identity);
       

        for (int i = 0; i < size[rand].x; i++)
        {
            for (int j = 0; j < size[rand].y; j++)
            {
                room.squares[x + i, y + j].type = Square.Type.wall;
                room.squares[x + i, y + j].objOnIt = clone;
            }
        }

        clone.GetComponent<ActionerPleacer>().square = s;
    }
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
