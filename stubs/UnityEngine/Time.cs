// Stand-in for UnityEngine's Time (written from its callers, not Unity's code). All values are simulated time.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get { return time; } }
        public static float unscaledDeltaTime { get { return deltaTime; } }
        public static float unscaledTime { get { return time; } }
        public static int frameCount { get; internal set; }
    }
}
