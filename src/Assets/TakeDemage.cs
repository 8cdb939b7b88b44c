using UnityEngine;

public class TakeDemage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter2D(Collision2D body)
    {
        if (body.gameObject.tag == "bullet")
        {
            GetComponent<Death>().KillIt(Death.DeathType.bullet,body.gameObject);
            Destroy(gameObject);
        }
    }
}
