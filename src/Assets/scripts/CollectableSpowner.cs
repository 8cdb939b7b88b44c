/*
 * Spawns one random prefab per unit of the named collectable's count, scattered within ±1 around
 * this position. It registers with the holder on "orange" at Start. Despwan destroys and forgets
 * the tracked objects. The L key spawns again on top of the existing objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectableSpowner : MonoBehaviour {
	public List<GameObject> prefs;
	public CollectableInfo.Name name;
	private CollectableInfo info;

	private CollectableSpownerHolder holder;
	public List<GameObject> objects;

	// Use this for initialization
	void Start () {
		GameObject orange = GameObject.Find ("orange");
		info = orange.GetComponent<CollectableInfo>();
		holder = orange.GetComponent<CollectableSpownerHolder> ();
		holder.spowners.Add (this);
		objects = new List<GameObject> ();
		Spawn ();
	}

	public void Spawn(){
		// The count is read every iteration, and zero or a negative count spawns nothing.
		for(int i = 0; i < info.GetCount (name); i++){
			objects.Add (Instantiate (prefs [Random.Range (0, prefs.Count)], (Vector2)transform.position + new Vector2 (Random.Range (-1f, 1f), Random.Range (-1f, 1f)), Quaternion.identity));
		}
	}

	public void Despwan(){
		for (int i = 0; i < objects.Count; i++) {
			Destroy (objects [i]);
		}
		objects.Clear ();
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.L)){
			Spawn();
		}
	}
}
