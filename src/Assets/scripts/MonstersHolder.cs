/*
 * Keeps the GameObjects of the monsters in one place and answers queries over them. It reports
 * whether any dangerous monster remains or a tag is present, and applies actions to every monster
 * with a tag. Start replaces the list with an empty one, so entries added before Start are lost.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonstersHolder : MonoBehaviour
{
    public bool safe;
    public List<GameObject> monsters;
    private int counter;
    public void AddMonster(GameObject monster)
    {
        monsters.Add(monster);
    }
    public void RemoveMonster(GameObject monster)
    {
        monsters.Remove(monster);
    }
    public int GetCount()
    {
        return monsters.Count;
    }
    void Start()
    {
        monsters = new List<GameObject>();
        counter = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.O))
        {
            for (int i = 0; i < monsters.Count; i++)
            {
                // Pressing O destroys every listed monster, but the entries stay in the list;
                // Unity destroys the objects at the end of the frame.
                Destroy(monsters[i]);
            }
        }
    }
    public void CheckForNoMonsters()
    {
        print("checking for no monsters");
        for (int i = 0; i < monsters.Count; i++)
        {
            // Every entry needs a Monster component here and in IsItSafe.
            if (monsters[i].GetComponent<Monster>().dangerous)
            {

                safe = false;
                return;
            }
        }
        // An empty list also counts as safe.
        safe = true;
    }
    public void DisactivateFarmers()
    {
        for (int i = 0; i < monsters.Count; i++)
        {
            if (monsters[i].tag == "farmer")
                monsters[i].GetComponent<FarmerShooting>().enabled = false;
        }
    }
    public void GlitchMonstersOfTag(string name)
    {
        for (int i = 0; i < monsters.Count; i++)
        {
            if (monsters[i].tag == name)
                monsters[i].transform.GetChild(1).GetComponent<ObjectGlitch>().enabled = true;
        }
    }
    public void EvolveMonstersOfTag(string name)
    {
        for (int i = 0; i < monsters.Count; i++)
        {
            if (monsters[i].tag == name)
                monsters[i].GetComponent<Skills>().Evolve();
        }
    }
    public bool IsThereA(string name)
    {
        for (int i = 0; i < monsters.Count; i++)
        {
            if (monsters[i].tag == name)
                return true;
        }
        return false;
    }
    public GameObject GetMonsterOfTag(string name)
    {
        // counter makes repeated calls step through matches. With the tag at indices 1 and 3,
        // calls return index 1, then 3, then null. The null call resets counter to 0, so the next
        // call starts over. counter is shared by all tags, so changing the tag mid-walk starts the
        // search after the previous tag's match.
        for (int i = counter; i < monsters.Count; i++)
        {
            if (monsters[i].tag == name)
            {
                counter = i + 1;
                return monsters[i];
            }
        }
        counter = 0;
        return null;
    }
    public bool IsItSafe()
    {
        for (int i = 0; i < monsters.Count; i++)
            if (monsters[i].GetComponent<Monster>().dangerous)
                return false;
        return true;
    }

}
