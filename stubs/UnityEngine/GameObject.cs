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

        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false, true)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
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
            set { _layer = value; }
        }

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

        public Component GetComponent(Type type)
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

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in _components)
            {
                if (c is T t)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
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

        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t._parent)
            {
                T found = t._gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        /// <summary>The first active scene object with this name, searched from the roots down.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in Engine._roots.ToArray())
            {
                GameObject found = _Find(root, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static GameObject _Find(GameObject go, string name)
        {
            if (!go._activeSelf || go._destroyed)
            {
                return null;
            }
            if (go._name == name)
            {
                return go;
            }
            foreach (Transform child in go._transform._children)
            {
                GameObject found = _Find(child._gameObject, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
