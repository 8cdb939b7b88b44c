// Stand-in for the Unity engine (not Unity's code): Time, advanced by EngineLoop.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float time => (float)now;
        public static float deltaTime { get; internal set; } = 1f / 60;
        public static float unscaledDeltaTime { get; internal set; } = 1f / 60;
        public static float timeScale { get; set; } = 1;
    }
}
