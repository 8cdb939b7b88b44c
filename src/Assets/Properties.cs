using UnityEngine;

public class Properties : MonoBehaviour {

    public float lightRangeMap;
    public float lightRangeGame;

    public float GetLightRange()
    {
        return lightRangeGame;
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
