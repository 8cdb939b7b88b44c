using UnityEngine;

public class SpriteSwaper : MonoBehaviour {

    public Sprite spritePref;

	// Use this for initialization
	void Start () {
        Destroy(this);
	}

    public void Swap() {
    }
}
