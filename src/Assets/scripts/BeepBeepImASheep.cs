/*
 * Tells the player's PlayerNeeds when this sheep spawns and again when it is destroyed.
 */
using UnityEngine;

public class BeepBeepImASheep : MonoBehaviour {
	private PlayerNeeds needs;
	// Use this for initialization
	void Start () {
		needs = GameObject.Find ("player").GetComponent<PlayerNeeds>();
		needs.EventHandler (PlayerNeeds.Event.sheepSpawn);

	}

	void OnDestroy(){
		needs.EventHandler (PlayerNeeds.Event.sheepDeath);
	}
}
