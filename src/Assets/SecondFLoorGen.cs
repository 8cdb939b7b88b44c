using UnityEngine;

/// <summary>
/// Start and Update have empty bodies, so this component has no behaviour.
/// </summary>
public class SecondFLoorGen : MonoBehaviour
{
    public void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
