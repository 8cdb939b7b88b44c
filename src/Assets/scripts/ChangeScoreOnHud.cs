/*
 * Shows a score appended to the text mesh's text as it was at Start; ChangeText needs Start to
 * have run.
 */
using UnityEngine;

public class ChangeScoreOnHud : MonoBehaviour {
	private string startText;
	public int currentScore;

	// Use this for initialization
	void Start () {
		startText = GetComponent<TextMesh> ().text;
	}

	public void ChangeText (int score) {
		currentScore = score;
		GetComponent<TextMesh> ().text = startText + score;
	}

	public void ChangeColor(Color color) {
		GetComponent<TextMesh> ().color = color;
	}
}
