/*
 * Data-only holder of an animator controller, sprite and wiggle flag.
 */
using UnityEngine;

public class AnimationHolder : MonoBehaviour {
	public RuntimeAnimatorController anim;
	public bool wiggle;
	public Sprite sprite;
}
