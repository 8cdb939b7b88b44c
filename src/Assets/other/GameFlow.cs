using UnityEngine;
using UnityEngine.SceneManagement;

public class GameFlow : MonoBehaviour {

    bool test;
    int level;
    float nextEndGameCheck;

    // Use this for initialization
    void Start () {
        if (Time.time < 0.5f) {
            PlayerPrefs.SetInt("level", 0);
        }
        test = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (nextEndGameCheck < Time.time) {
            nextEndGameCheck = Time.time + 2;
        }
	}
}
