// Stand-in for UnityEngine's Physics2D and RaycastHit2D (written from their callers, not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// This struct carries only point and transform and has no implicit bool conversion. Unity's
    /// RaycastHit2D also has collider, normal, distance and fraction, and tests true when something
    /// was hit.
    /// </summary>
    public struct RaycastHit2D
    {
        internal Collider2D _collider;

        public Vector2 point { get; internal set; }
        public Transform transform { get { return _collider != null ? _collider.transform : null; } }
    }

    public static class Physics2D
    {
        private static HashSet<long> _touching = new HashSet<long>();
        private static HashSet<long> _nowTouching = new HashSet<long>();

        private static bool _Usable(Collider2D c)
        {
            return !c._destroyed && c._enabled && c._gameObject._inScene && c._gameObject.activeInHierarchy;
        }

        /// <summary>The nearest box (enabled, active, layer in mask) along the ray; a ray starting inside a box hits it at the origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            // Only the BoxCollider2D entries of Engine._colliders are tested, unlike Unity, which
            // casts against every 2D collider shape.
            Vector2 dir = direction.normalized;
            RaycastHit2D best = default(RaycastHit2D);
            float bestT = float.MaxValue;
            foreach (BoxCollider2D box in Engine._colliders)
            {
                if (((1 << box._gameObject.layer) & layerMask) == 0 || !_Usable(box))
                {
                    continue;
                }
                Vector2 min, max;
                box._GetBox(out min, out max);
                float t;
                if (_RayBox(origin, dir, min, max, out t) && t <= distance && t < bestT)
                {
                    bestT = t;
                    best = new RaycastHit2D { point = origin + dir * t, _collider = box };
                }
            }
            return best;
        }

        private static bool _RayBox(Vector2 o, Vector2 d, Vector2 min, Vector2 max, out float hit)
        {
            float tMin = 0;
            float tMax = float.MaxValue;
            hit = 0;
            for (int axis = 0; axis < 2; axis++)
            {
                float oa = axis == 0 ? o.x : o.y;
                float da = axis == 0 ? d.x : d.y;
                float lo = axis == 0 ? min.x : min.y;
                float hi = axis == 0 ? max.x : max.y;
                if (System.Math.Abs(da) < 1e-8f)
                {
                    if (oa < lo || oa > hi)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - oa) / da;
                float t2 = (hi - oa) / da;
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                }
                tMin = System.Math.Max(tMin, t1);
                tMax = System.Math.Min(tMax, t2);
                if (tMin > tMax)
                {
                    return false;
                }
            }
            hit = tMin;
            return true;
        }

        internal static void _Reset()
        {
            _touching.Clear();
        }

        private struct Box
        {
            public BoxCollider2D collider;
            public Vector2 min;
            public Vector2 max;
            public bool listens;
        }

        private static Box[] _boxes = new Box[64];

        /// <summary>OnTriggerEnter2D to both sides of each pair of boxes that overlap now but did not last frame.</summary>
        internal static void _CheckTriggers()
        {
            // Any two overlapping usable boxes on different objects count here, with no isTrigger
            // flag or Rigidbody2D needed, unlike Unity. Only entering is reported, never stay or
            // exit.
            List<BoxCollider2D> all = Engine._colliders;
            int n = 0;
            bool anyListener = false;
            foreach (BoxCollider2D box in all)
            {
                if (!_Usable(box))
                {
                    continue;
                }
                if (n == _boxes.Length)
                {
                    System.Array.Resize(ref _boxes, n * 2);
                }
                Box b = new Box { collider = box, listens = _Listens(box._gameObject) };
                box._GetBox(out b.min, out b.max);
                anyListener |= b.listens;
                _boxes[n++] = b;
            }
            _nowTouching.Clear();
            var entered = new List<KeyValuePair<Collider2D, Collider2D>>();
            if (anyListener)
            {
                // Sweep along x: only boxes whose x ranges overlap are compared.
                System.Array.Sort(_boxes, 0, n, _byMinX);
                for (int i = 0; i < n; i++)
                {
                    Box a = _boxes[i];
                    for (int j = i + 1; j < n && _boxes[j].min.x <= a.max.x; j++)
                    {
                        Box b = _boxes[j];
                        if ((!a.listens && !b.listens) || a.collider._gameObject == (object)b.collider._gameObject)
                        {
                            continue;
                        }
                        if (a.min.y > b.max.y || b.min.y > a.max.y)
                        {
                            continue;
                        }
                        int ia = a.collider._id;
                        int ib = b.collider._id;
                        long key = ia < ib ? ((long)ia << 32) | (uint)ib : ((long)ib << 32) | (uint)ia;
                        _nowTouching.Add(key);
                        if (!_touching.Contains(key))
                        {
                            entered.Add(ia < ib ? new KeyValuePair<Collider2D, Collider2D>(a.collider, b.collider)
                                : new KeyValuePair<Collider2D, Collider2D>(b.collider, a.collider));
                        }
                    }
                }
            }
            System.Array.Clear(_boxes, 0, n);
            HashSet<long> swap = _touching;
            _touching = _nowTouching;
            _nowTouching = swap;
            foreach (KeyValuePair<Collider2D, Collider2D> pair in entered)
            {
                _Send(pair.Key, pair.Value);
                _Send(pair.Value, pair.Key);
            }
        }

        private static readonly Comparison<Box> _byMinXComparison = (x, y) => x.min.x.CompareTo(y.min.x);
        private static readonly IComparer<Box> _byMinX = Comparer<Box>.Create(_byMinXComparison);

        private static bool _Listens(GameObject go)
        {
            foreach (Component c in go._components)
            {
                if (c is MonoBehaviour mb && mb._messages.onTriggerEnter2D != null)
                {
                    return true;
                }
            }
            return false;
        }

        private static void _Send(Collider2D self, Collider2D other)
        {
            if (!_Usable(self))
            {
                return;
            }
            foreach (Component c in self._gameObject._components.ToArray())
            {
                if (c is MonoBehaviour mb && mb._awoken && mb._messages.onTriggerEnter2D != null)
                {
                    try
                    {
                        mb._messages.onTriggerEnter2D(mb, other);
                    }
                    catch (Exception e)
                    {
                        Engine._Exception(e);
                    }
                }
            }
        }
    }
}
