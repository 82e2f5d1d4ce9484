// Stand-in for UnityEngine's Component (written from its callers, not Unity's code).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;

        public Component()
        {
            // Set by the engine while it creates a component, so constructors can already reach it.
            _gameObject = Engine._constructingFor;
        }

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject._transform; } }

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        internal override string _GetName()
        {
            return _gameObject != null ? _gameObject._name : _name;
        }

        internal override void _SetName(string value)
        {
            if (_gameObject != null)
            {
                _gameObject._name = value;
            }
            else
            {
                _name = value;
            }
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return _gameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return _gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return _gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return _gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return _gameObject.GetComponentInParent<T>();
        }

        public bool CompareTag(string tag)
        {
            return _gameObject.tag == tag;
        }
    }
}
