/*
 * Waits a set duration, then turns on DepthColoring and removes itself.
 */
using UnityEngine;

public class DepthColoringActivateor : MonoBehaviour {
	float timer;
	public void Activate(float duration)
	{
		timer = Time.time + duration;
		enabled = true;
	}
	// Update is called once per frame
	void Update () {
		if (timer < Time.time) {
			GetComponent<DepthColoring>().enabled = true;
			Destroy (this);
		}
	}
}
