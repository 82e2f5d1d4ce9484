// Stand-in for UnityEngine's Collider2D and BoxCollider2D (written from their callers, not Unity's code). Boxes are axis-aligned: rotation is ignored.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual bool _GetBox(out Vector2 min, out Vector2 max)
        {
            min = max = default(Vector2);
            return false;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>World box: position + offset * scale, size * scale.</summary>
        internal override bool _GetBox(out Vector2 min, out Vector2 max)
        {
            Transform t = transform;
            Vector3 scale = t.lossyScale;
            Vector3 pos = t.position;
            float sx = System.Math.Abs(scale.x);
            float sy = System.Math.Abs(scale.y);
            float cx = pos.x + offset.x * scale.x;
            float cy = pos.y + offset.y * scale.y;
            float hx = size.x * sx * 0.5f;
            float hy = size.y * sy * 0.5f;
            min = new Vector2(cx - hx, cy - hy);
            max = new Vector2(cx + hx, cy + hy);
            return true;
        }
    }
}
