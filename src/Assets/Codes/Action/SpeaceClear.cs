/*
 * Works as a short-lived clearing zone. Bodies overlapping its trigger are destroyed unless their
 * tag is in saveList, and the zone destroys itself half a second after Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpeaceClear : MonoBehaviour {

    public List<string> saveList;
    float timer;


    private bool IsItSave(string name) {
        for (int i = 0; i < saveList.Count; i++)
        {
            // Tags must match exactly, so an empty saveList spares nothing.
            if (saveList[i] == name) {
                return true;
            }
        }
        return false;
    }

    void OnTriggerStay2D(Collider2D body)
    {
        if (!IsItSave(body.tag))
        {
            Destroy(body.gameObject);
        }
    }

    // Use this for initialization
	void Start () {
        timer = Time.time + 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
        if (timer < Time.time)
        {
            Destroy(gameObject);
        }
	}
}
