using UnityEngine;

public class Deadly : MonoBehaviour {
	public bool deadly;
	// Use this for initialization
	void Start () {
		deadly = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter2D(Collision2D body)
	{
		if(body.gameObject.tag == "Player" && deadly)
		{
			body.gameObject.GetComponent<Death>().KillIt (Death.DeathType.bullet, gameObject);
			Destroy (gameObject);
		}
	}
}
