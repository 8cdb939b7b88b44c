// Stand-in for the Unity engine (not Unity's code): SceneManager, loading scenes the host registered as builders.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void RegisterScene(int index, Action build) => EngineLoop.scenes[index] = build;

        public static void LoadScene(int sceneBuildIndex) => EngineLoop.RequestScene(sceneBuildIndex);
    }
}
