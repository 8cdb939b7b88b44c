/*
 * Blends the sprite between its starting day color and night.
 */
using UnityEngine;

public class BackGroundColor : MonoBehaviour {
	public Color night;
	private Color day;

	// Use this for initialization
	void Start () {
		day = GetComponent<SpriteRenderer> ().color;
	}

	public void UpColor(float dayCounter){
		// dayCounter 25 gives 75% day, 25% night.
		GetComponent<SpriteRenderer> ().color = ((100 - dayCounter)* day + dayCounter* night) /100;
	}
}
