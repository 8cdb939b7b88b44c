/*
 * Registers this sprite with the SkillsBox on "orange", hides it, then removes this component.
 */
using UnityEngine;

public class AddToSkillBox : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject.Find ("orange").GetComponent<SkillsBox>().allSpritesOfBox.Add(GetComponent<SpriteRenderer> ());
		GetComponent<SpriteRenderer>().enabled = false;
		Destroy (this);
	}
}
