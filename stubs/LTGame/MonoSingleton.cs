// Stand-in for the LTGame framework's MonoSingleton<T> (not the studio's code): a MonoBehaviour made on its own GameObject on first use.
using UnityEngine;

namespace LTGame
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        static T _instance;

        public static T instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _instance;
            }
        }
    }
}
