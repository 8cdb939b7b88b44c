/*
 * Keeps an empty GameObject under the same parent at a saved position so that this object, or
 * another one, can later be moved back there.
 */
using UnityEngine;

public class PleaceHolder : MonoBehaviour {

    public GameObject pleaceHolder;

	// Use this for initialization
	void Start () {
        pleaceHolder = new GameObject();
        pleaceHolder.transform.position = transform.position;
        pleaceHolder.transform.parent = transform.parent;
	}

    /// <summary>
    /// Destroys the old marker before making one at the current position, so only one exists.
    /// </summary>
    public void MakeNewPleaceHolder()
    {
        Destroy(pleaceHolder);
          pleaceHolder = new GameObject();
          pleaceHolder.transform.position = transform.position;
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
