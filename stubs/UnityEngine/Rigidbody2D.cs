// Stand-in for UnityEngine's Rigidbody2D (written from its callers, not Unity's code). Holds values only; nothing is simulated.
namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
    }
}
