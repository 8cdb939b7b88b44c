/*
 * Carries one string for other code to read from this object.
 */
using UnityEngine;

public class CollectableRef : MonoBehaviour {
	public string text;
}
