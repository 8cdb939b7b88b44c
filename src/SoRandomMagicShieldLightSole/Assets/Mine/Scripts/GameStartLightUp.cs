using UnityEngine;

public class GameStartLightUp : MonoBehaviour {

    public float timer;

	// Use this for initialization
	void Start () {
        timer += Time.time;
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if(timer < Time.time)
        {
            GetComponent<PlayerMovement>().depthExec.UpdateDeapthColoring(GetComponent<SquareMovement>().squareCur.room);
            Destroy(this);
        }
	}
}
