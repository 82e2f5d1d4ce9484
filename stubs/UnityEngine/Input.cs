// Stand-in for UnityEngine's Input (written from its callers, not Unity's code). Set by Engine.PointerDown/PointerUp.
namespace UnityEngine
{
    public static class Input
    {
        internal static bool _held;
        internal static int _downFrame = -1;
        internal static int _upFrame = -1;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && _held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _downFrame == Time.frameCount;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _upFrame == Time.frameCount;
        }

        internal static void _Reset()
        {
            _held = false;
            _downFrame = -1;
            _upFrame = -1;
            mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }
    }
}
