using UnityEngine;

public class IDoNotWantToDayAccidently : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnDestroy()
    {
        // The clone carries this component too, so destroying it spawns yet another copy on the
        // same square.
        GameObject copy = Instantiate(gameObject, transform.position, Quaternion.identity);
        copy.GetComponent<SquareMovement>().Pleace(GetComponent<SquareMovement>().square);
    }

}
