/*
 * Spawns a trail of blood or fur stains behind a hit object and flings body-part prefabs off it.
 * Activate arms the component with a direction. After that, each Update whose timer has lapsed
 * drops one stain a step further along that direction. After stainsNumber stains the object is
 * destroyed on a death without the keep flag, and otherwise goes idle again. The stain type
 * follows the GamePhase of the object named "orange", found once in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gore : MonoBehaviour {
    GameObject orange;
    public float force;
    public int stainsNumber;
    public int stainsCounter;
    public float nextSplitDuration;
    private float nextSplitTimer;
    public bool active;
    bool death;
    Vector2 direction;
    public List<GameObject> bloodPrefs;
    public List<GameObject> partsPrefs;
    public List<GameObject> furPrefs;
    public List<GameObject> furPartsPrefs;
    bool doNotDestroyItPolx;
    void Start()
    {
        orange = GameObject.Find("orange");
        active = false;
        stainsCounter = 0;
        // This overrides any inspector value, so at normal frame rates a stain is dropped on every
        // Update.
        nextSplitDuration = 0.0005f;
    }
    public void Activate(Vector2 dir, bool death, bool doNotDestroyItPolx)
    {
        this.doNotDestroyItPolx = doNotDestroyItPolx;
        direction = dir;
        active = true;
        // Zero makes the first stain drop on the very next Update.
        nextSplitTimer = 0.0f;
        this.death = death;
        if (death) {
            transform.parent = null;
            if (!doNotDestroyItPolx)          
                for (int i = 0; i < partsPrefs.Count; i++)
                {
                    ThrowPart(i);
                }
        }
    }

    void ThrowPart(int p)
    {
        GameObject g = Instantiate(partsPrefs[p],transform.position, Quaternion.identity);
        g.transform.position = new Vector3(transform.position.x,transform.position.y,-2);
        // The push scales with force, and the spin is a random whole number from 100 to 999.
        g.GetComponent<Rigidbody2D>().AddForce(direction * 1000 * force);
        g.GetComponent<Rigidbody2D>().AddTorque(Random.Range(100,1000));
    }
    void Update()
    {
        if (active)
            if (nextSplitTimer < Time.time)
            {                                    
                if(doNotDestroyItPolx){ 
                // Blue is set on the prefab assets themselves, so only parts made before TurnRed
                // clears it come out blue.
                TurnBlue();

                    for (int i = 0; i < 3; i++)
                    {
                        // The three passes throw a part with chances of 1 in 2, 1 in 3 and 1 in 4.
                        if (Random.Range(0, 2 + i) < 1)
                        {
                            ThrowPart(Random.Range(0, partsPrefs.Count));
                        }
                    }
                    TurnRed();
                }
                // Stains step half a unit per stain along the direction, plus a 0 or 1 jitter on x
                // and y, and are turned by a multiple of 90 degrees. With stainsNumber 4 they sit
                // 0, 0.5, 1 and 1.5 units out. Any error, such as an empty prefab list, is
                // swallowed so the counter still advances.
                try{GameObject g;
                    if (orange.GetComponent<GamePhase>().GetPhase() == GamePhase.Phase.bloody)
                {
                    g = Instantiate(bloodPrefs[Random.Range(0, bloodPrefs.Count)],
                    transform.position + (Vector3)direction * stainsCounter / 2 +
                    new Vector3(1, 1, 0) * Random.Range(0, 1) + new Vector3(Random.Range(0, 2),
                    Random.Range(0, 2)), Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 5) * 90)));
                }
                else
                {  
                    g = Instantiate(furPrefs[Random.Range(0, furPrefs.Count)],
                    transform.position + (Vector3)direction * stainsCounter / 2 +
                    new Vector3(1, 1, 0) * Random.Range(0, 1) + new Vector3(Random.Range(0, 2),
                    Random.Range(0, 2)), Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 5) * 90)));
                }
                g.transform.position = new Vector3(g.transform.position.x,g.transform.position.y,-1);
                }catch{}
                // The counter is reset so that a later Activate starts a fresh trail.
                if ((++stainsCounter) >= stainsNumber)
                {
                    if (death&&!doNotDestroyItPolx)
                    {
                        Destroy(gameObject);
                    }
                    else
                        active = false;
                    stainsCounter = 0;
                }
                nextSplitTimer = Time.time + nextSplitDuration;
            }
    }
    public void TurnBlue(){
        for (int j = 0; j < partsPrefs.Count; j++)
        {
            partsPrefs[j].GetComponent<Blooding>().blue=true;
        }
    }
    public void TurnFur(){
        for (int j = 0; j < partsPrefs.Count; j++)
        {
            partsPrefs[j].GetComponent<Blooding>().fur=true;
        }
    }
    public void TurnRed(){
        for (int j = 0; j < partsPrefs.Count; j++)
        {
            partsPrefs[j].GetComponent<Blooding>().blue=false;
        }
    }
}
