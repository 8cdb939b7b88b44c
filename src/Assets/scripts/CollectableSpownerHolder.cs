/*
 * Forwards spawn and despawn calls to every listed spawner, in list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectableSpownerHolder : MonoBehaviour {
	public List<CollectableSpowner> spowners;

	public void Spown(){
		for(int i = 0; i < spowners.Count; i++){
			spowners[i].Spawn();
		}
	}

	public void Despown(){
		for(int i = 0; i < spowners.Count; i++){
			spowners[i].Despwan();
		}
	}
}
