using UnityEngine;

public class ItemAnim : MonoBehaviour {
    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        transform.position += new Vector3(0,1*Time.deltaTime);
        GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b,GetComponent<SpriteRenderer>().color.a-Time.deltaTime*1);
    }
}
