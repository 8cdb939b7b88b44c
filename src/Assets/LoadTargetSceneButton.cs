/*
 * Loads the scene with the given build index when called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadTargetSceneButton : MonoBehaviour
{
    public void LoadSceneNum(int num)
    {
        SceneManager.LoadScene(num);
    }
}
