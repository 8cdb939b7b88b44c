/*
 * Caches the scene object named "orange" when it starts.
 */
using UnityEngine;

public class Thing : MonoBehaviour {

    GameObject orange;

	// Use this for initialization
	void Start () {
        orange = GameObject.Find("orange");
	}
	
	void OnDestroy () {
        try
        {
        }
        catch { }
	}
}
