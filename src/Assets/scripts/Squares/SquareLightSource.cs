using UnityEngine;

public class SquareLightSource : MonoBehaviour
{
    public void UpIt()
    {
        GetComponent<SquareMovement>().squareCur.GetComponent<DepthColoring>().FadeDarkAction(10);
    }

    void LightUp(bool yP, bool xP, bool yM, bool xM)
    {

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
