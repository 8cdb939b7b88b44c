/*
 * On start, switches the Music component on the object named "orange" to this clip.
 */
using UnityEngine;

public class GameOverMusicActivator : MonoBehaviour {
    public AudioClip clip;

	// Use this for initialization
	void Start () {
        GameObject.Find("orange").GetComponent<Music>().ChangeClip(clip, false);
    }
}
