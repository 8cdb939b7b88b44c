using UnityEngine;

public class Ordering : MonoBehaviour
{
    public bool movable;
    public int layer;
    public float currentZ;
    // Start is called before the first frame update
    void Start()
    {
        if(!movable)
        {
            OrderIt();
            Destroy(this);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(movable)
        {
            OrderIt();
        }
    }
    public void OrderIt()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, -9 + transform.position.y / 100);
    }
}
