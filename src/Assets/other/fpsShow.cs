using UnityEngine;

public class fpsShow : MonoBehaviour {

    float deltaTime = 0.0f;

    // Update is called once per frame
    void Update () {
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
        GetComponent<TextMesh>().text = "fps: " + (int)(1.0f / deltaTime);
    }
}
