using UnityEngine;

public class Condisioner : MonoBehaviour {
	public enum Condision{
		playerNeedsSkill
	}
	public bool Check(Condision cond){
		return false;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
