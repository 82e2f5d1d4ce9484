// Stand-in for UnityEngine's Screen (written from its callers, not Unity's code). A fixed portrait phone screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }
}
