using UnityEngine;

public class PleaceHolder : MonoBehaviour {

    public GameObject pleaceHolder;

	// Use this for initialization
	void Start () {
        pleaceHolder = (GameObject)Instantiate(new GameObject(), transform.position, Quaternion.identity);
        pleaceHolder.transform.parent = transform.parent;
	}

    public void MakeNewPleaceHolder()
    {
        Destroy(pleaceHolder);
          pleaceHolder = (GameObject)Instantiate(new GameObject(), transform.position, Quaternion.identity);
          pleaceHolder.transform.parent = transform.parent;
    }

    public void CenterToPleaceHolder()
    {
        transform.position = pleaceHolder.transform.position;
    }

    public void CenterToPleaceHolder(GameObject target)
    {
        target.transform.position = pleaceHolder.transform.position;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
