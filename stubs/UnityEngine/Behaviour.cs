// Stand-in for UnityEngine's Behaviour (written from its callers, not Unity's code).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (this is MonoBehaviour mb)
                {
                    Engine._EnabledChanged(mb);
                }
            }
        }

        /// <summary>
        /// Internal here; in Unity this property is public.
        /// </summary>
        internal bool isActiveAndEnabled
        {
            get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy; }
        }
    }
}
