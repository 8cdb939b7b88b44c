/*
 * Leaves stain prefabs behind a moving body. While its speed is above 0.3, it spawns one stain
 * every 0.1 s. In the bloody phase a non-fur body leaves blood. A "blue" body moving faster than 5
 * becomes deadly and tinted, and otherwise it loses blue and deadliness. Outside that phase, or
 * for fur, it leaves fur stains. After 3 s, once the body is slow and DoNotStopIt is false, it
 * removes its physics components and itself, leaving a static object.
 */
using UnityEngine;
using System.Collections.Generic;

public class Blooding : MonoBehaviour {
	public bool blue;
	public bool fur;
	private GameObject orange;
	public List <GameObject> stainsBlood;
	public List <GameObject> stainsBlueBlood;
	public List <GameObject> stainsFur;
	private float nextStainTimer;
	private float liveTimer;
	private float spread;

	public bool DoNotStopIt;

	// Use this for initialization
	void Start () {
		orange = GameObject.Find ("orange");
		liveTimer = Time.time + 3;
		spread = 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
		// The whole object is destroyed as soon as "orange" or its GamePhase is missing.
		if (!orange || !orange.GetComponent<GamePhase> ()) {
			Destroy (gameObject);
			return;
		}
		if (GetComponent<Rigidbody2D> ().velocity.magnitude > 0.3f) {
			if(nextStainTimer < Time.time){
				nextStainTimer = Time.time + 0.1f;
				if(orange.GetComponent<GamePhase>().GetPhase() == GamePhase.Phase.bloody && !fur){
					// Only the fast blue case keeps the body deadly; the else branch below clears
					// it.
					if(blue && GetComponent<Rigidbody2D> ().velocity.magnitude >5){
						if(GetComponent<DepthColoring>()){
							GetComponent<Deadly>().deadly = true;
						}
						if(GetComponent<DepthColoring>()){
							GetComponent<DepthColoring>().baseColor = new Color(0.5f,0.5f,0,0);
						}
						Instantiate(stainsBlood[Random.Range (0,stainsBlood.Count)], transform.position + new Vector3(0,0,-0.5f) + new Vector3 (Random.Range(-spread,spread),Random.Range(-spread,spread)), Quaternion.Euler(0,0,Random.Range(0,5)*90));
					}
					else{
						Instantiate(stainsBlood[Random.Range (0,stainsBlood.Count)], transform.position + new Vector3(0,0,-1f) + new Vector3 (Random.Range(-spread,spread),Random.Range(-spread,spread)), Quaternion.Euler(0,0,Random.Range(0,5)*90));
						GetComponent<DepthColoring>().baseColor = new Color(0,0,0,0);
						if(GetComponent<DepthColoring>()){
							GetComponent<Deadly>().deadly = false;
						}
						// Clearing blue is permanent, so a blue body that drops to speed 5 or
						// below in the bloody phase never returns to the deadly branch.
						blue = false;
					}
				}
				else{
					// Random.Range(0,5) yields 0 to 4, so the rotation is a multiple of 90
					// degrees.
					Instantiate(stainsFur[Random.Range (0,stainsFur.Count)], transform.position + new Vector3(0,0,1f), Quaternion.Euler(0,0,Random.Range(0,5)*90));
				}
			}
		}
		else if(liveTimer < Time.time && !DoNotStopIt){
			Destroy (GetComponent<Rigidbody2D>());
			Destroy (GetComponent<BoxCollider2D>());
			Destroy (GetComponent<PseudoCollision>());
			Destroy (this);
		}
	}

	public void SpreadBlood(){
		for(int i = 0; i < 1; i++){
			// The doubled offset scatters collision stains up to ±1 per axis when spread is 0.5.
			Instantiate(stainsBlood[Random.Range (0,stainsBlood.Count)], transform.position + new Vector3(0,0,-0.5f) + 2f * new Vector3 (Random.Range(-spread,spread),Random.Range(-spread,spread)), Quaternion.Euler(0,0,Random.Range(0,5)*90));
		}
	}

	void OnCollisionEnter2D(Collision2D body){
		SpreadBlood ();
	}
}
