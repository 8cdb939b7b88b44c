using UnityEngine;

public class PartyMusic : MonoBehaviour
{
    public bool party;

    public void Play()
    {
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().time = 85.2f;
    }
    public void DropTheBass()
    {
        GetComponent<AudioSource>().time = 105;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
