/*
 * Assigns one random sprite at start, then removes this component.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomSprite : MonoBehaviour
{
    public List<Sprite> sprites;

	void Start ()
    {
        // Integer Range excludes its max, so each index fits; an empty list throws.
        GetComponent<SpriteRenderer>().sprite = sprites[UnityEngine.Random.Range(0, sprites.Count)];
        Destroy(this);
    }
}
