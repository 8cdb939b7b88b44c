using UnityEngine;
using UnityEngine.UI;

public class ReputationInfo : MonoBehaviour {

    public float farmerReputation;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
