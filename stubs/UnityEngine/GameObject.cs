// Stand-in for UnityEngine's GameObject (written from its callers, not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal Transform _transform;
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        // True for objects in the scene; false for assets (templates from Engine.LoadAsset), which get no messages.
        internal bool _inScene;
        private int _layer;

        public GameObject(string name) : this(name, false, true)
        {
        }

        internal GameObject(string name, bool rect, bool inScene)
        {
            _name = name;
            _transform = (Transform)Engine._CreateComponent(rect ? typeof(RectTransform) : typeof(Transform), this);
            _inScene = inScene;
            if (inScene)
            {
                Engine._roots.Add(this);
            }
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = _transform; t != null; t = t._parent)
                {
                    if (!t._gameObject._activeSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public int layer
        {
            get { return _layer; }
            // Any int is stored here, while Unity accepts only layers 0 to 31.
            set { _layer = value; }
        }

        /// <summary>
        /// On a destroyed object this only flips the flag and sends no messages, while Unity throws
        /// MissingReferenceException on any use of a destroyed object.
        /// </summary>
        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (_inScene && !_destroyed && was != activeInHierarchy)
            {
                if (value)
                {
                    Engine._Activate(this);
                }
                else
                {
                    Engine._Deactivate(this);
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = Engine._CreateComponent(componentType, this);
            if (_inScene && c is MonoBehaviour mb && activeInHierarchy)
            {
                Engine._Wake(mb);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        /// <summary>
        /// This lookup is internal here, while Unity's GetComponent(Type) is public.
        /// </summary>
        internal Component GetComponent(Type type)
        {
            foreach (Component c in _components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>First match on this object or below, depth first; inactive objects only with includeInactive.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            _Collect(this, includeInactive, list, true);
            return list.Count > 0 ? list[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            _Collect(this, includeInactive, list, false);
            return list.ToArray();
        }

        private static void _Collect<T>(GameObject go, bool includeInactive, List<T> list, bool firstOnly)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go._components)
            {
                if (c is T t)
                {
                    list.Add(t);
                    if (firstOnly)
                    {
                        return;
                    }
                }
            }
            foreach (Transform child in go._transform._children)
            {
                _Collect(child._gameObject, includeInactive, list, firstOnly);
                if (firstOnly && list.Count > 0)
                {
                    return;
                }
            }
        }
    }
}
