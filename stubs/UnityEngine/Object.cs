// Stand-in for UnityEngine's Object (written from its callers, not Unity's code).
namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;

        internal readonly int _id = ++_nextId;
        internal string _name;
        internal bool _destroyed;
        internal bool _destroyQueued;

        public string name
        {
            get { return _GetName(); }
            set { _SetName(value); }
        }

        internal virtual string _GetName()
        {
            return _name;
        }

        internal virtual void _SetName(string value)
        {
            _name = value;
        }

        /// <summary>
        /// Only a GameObject can be cloned here, since any other type fails the cast with
        /// InvalidCastException. Unity also clones a component's whole object and returns the
        /// copied component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)Cloner.Instantiate((GameObject)(Object)original, null, false);
        }

        /// <summary>Destroyed at the end of the current frame (of the next Engine.Step when called between frames).</summary>
        public static void Destroy(Object obj)
        {
            Engine._QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine._DestroyNow(obj);
        }

        /// <summary>As in Unity, a destroyed object compares equal to null.</summary>
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null) || x._destroyed;
            bool yNull = ReferenceEquals(y, null) || y._destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        /// <summary>
        /// This tests reference identity only, so a destroyed object is not Equal to null here,
        /// unlike with == and unlike Unity's Equals, which applies the same destroyed-as-null test.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return _id;
        }

        public override string ToString()
        {
            return _GetName() + " (" + GetType().FullName + ")";
        }
    }
}
