/*
 * Once at start, adds a random tint to the sprite, bounded per channel by color, with alpha
 * untouched.
 */
using UnityEngine;

public class RandomizeColoring : MonoBehaviour {

    public Color color;
	// Use this for initialization
	void Start () {
        GetComponent<SpriteRenderer>().color += new Color(Random.Range(0, color.r), Random.Range(0, color.g), Random.Range(0, color.b), 0);
	}

}
