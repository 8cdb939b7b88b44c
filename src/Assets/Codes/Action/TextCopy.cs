using UnityEngine;
using UnityEngine.UI;

public class TextCopy : MonoBehaviour {

    public Text text;
    TextMesh myText;

	// Use this for initialization
	void Start () {
        myText = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
        myText.text = text.text;
	}
}
