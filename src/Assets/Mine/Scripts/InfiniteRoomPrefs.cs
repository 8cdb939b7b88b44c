/*
 * Builds 99 copies of the third child's DungeonPref under this object. Copy i adds i times this
 * object's DungeonPref values to the template's, e.g. template roomsCount 10 and scheme 2 give
 * copy 3 a roomsCount of 16.
 */
using UnityEngine;

public class InfiniteRoomPrefs : MonoBehaviour {

    DungeonPref modificationScheme;
	public void Generate ()
    {
        modificationScheme = GetComponent<DungeonPref>();
        GameObject clone = transform.GetChild(2).gameObject;
	    for(int i = 1; i < 100; i++)
        {
           DungeonPref clonePref = Instantiate(clone, transform.position, Quaternion.identity).GetComponent< DungeonPref >();
           clonePref.gameObject.transform.parent = this.transform;
           clonePref.roomsCount += modificationScheme.roomsCount * i;
           clonePref.enemysCountMod += modificationScheme.enemysCountMod * i;
           // Both lists on the template and on the scheme need at least roomChanceMod.Count
           // entries.
           for(int j = 0; j < modificationScheme.roomChanceMod.Count; j++)
            {
                clonePref.roomChanceMod[j] += modificationScheme.roomChanceMod[j] * i;
                clonePref.roomMinMaxMod[j] += modificationScheme.roomMinMaxMod[j] * i;
            }
                
        }
    }
}
