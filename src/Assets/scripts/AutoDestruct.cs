using UnityEngine;

public class AutoDestruct : MonoBehaviour {
	private float timer;
	public float timerDur;
	// Use this for initialization
	void Start () {
		timer = Time.time + timerDur;
	}
	
	// Update is called once per frame
	void Update () {
		if(timer < Time.time){
			Destroy(gameObject);
		}
	}
}
