// Stand-in for UnityEngine's Time (written from its callers, not Unity's code). All values are simulated time.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get { return time; } }
        internal static int frameCount { get; set; }
    }
}
