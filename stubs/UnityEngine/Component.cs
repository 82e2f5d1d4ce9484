// Stand-in for UnityEngine's Component (written from its callers, not Unity's code).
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

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return _gameObject.GetComponentInChildren<T>(includeInactive);
        }

    }
}
