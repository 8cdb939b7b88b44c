using UnityEngine;

public class ScriptsDisactivator : MonoBehaviour
{

    public Music script;
    public KeyCode kay;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(kay))
        {
           script.Stop(script.enabled);
        }
	}
}
