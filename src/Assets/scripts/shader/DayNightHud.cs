/*
 * Steps a sprite renderer through a list of sprites and mirrors it around Y wherever the matching
 * rotated flag is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class DayNightHud : MonoBehaviour {
	public List<Sprite> sprites;
	public List<bool> rotated;
	int index;
	// Use this for initialization
	void Start () {
		index = 0;
	}
	public void UpIt()
	{
		index ++;
		// Wraps back to the first sprite after the last one.
		if (index >= sprites.Count)
			index = 0;
		GetComponent<SpriteRenderer> ().sprite = sprites [index];
		if (rotated [index])
			transform.rotation = Quaternion.Euler (0, 180, 0);
			else
			transform.rotation = Quaternion.Euler (0, 0, 0);
	}
}
