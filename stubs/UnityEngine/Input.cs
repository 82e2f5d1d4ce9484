// Stand-in for UnityEngine's Input (written from its callers, not Unity's code). Set by Engine.PointerDown/PointerUp.
namespace UnityEngine
{
    public static class Input
    {
        internal static bool _held;

        public static bool GetMouseButton(int button)
        {
            return button == 0 && _held;
        }

        internal static void _Reset()
        {
            _held = false;
        }
    }
}
