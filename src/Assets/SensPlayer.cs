using UnityEngine;

public class SensPlayer : MonoBehaviour {


    public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerStay2D(Collider2D body)
    {
        if (body.tag == "Player")
        {
            transform.parent.gameObject.GetComponent<FarmerMovement>().Move((transform.position-body.transform.position)*Time.deltaTime*speed);
        }
    }
}
