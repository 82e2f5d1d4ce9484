// Stand-in for UnityEngine's MonoBehaviour (written from its callers, not Unity's code).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;
        // True between the OnEnable and OnDisable calls: the behaviour is active and enabled in the scene.
        internal bool _live;
        internal Messages _messages;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!_gameObject._inScene || !_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine._StartCoroutine(this, routine);
        }
    }
}
