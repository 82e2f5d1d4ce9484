// Part of the UnityEngine stand-in (not Unity's code): the size of the simulated screen, a portrait phone.
namespace UnityEngine
{
    internal static class Screen
    {
        internal const int width = 1080;
        internal const int height = 1920;
    }
}
