// Stand-in for the LTGame framework's UISeeker (not the studio's code): finds nodes under a view's root by path.
using UnityEngine;

namespace LTGame.UI
{
    public class UISeeker
    {
        Transform _root;

        public UISeeker(Transform root)
        {
            _root = root;
        }

        /// <summary>
        /// path: child names under the root split on '/', matched exactly ("*btn_ok" is a node's whole name).
        /// T GameObject gives the node, any other T its component.
        /// </summary>
        public T SeekUI<T>(string path)
        {
            Transform node = _root.Find(path);
            if (node == null)
            {
                Debug.LogError("UISeeker: " + _root.name + " has no " + path);
                return default(T);
            }
            if (typeof(T) == typeof(GameObject))
            {
                return (T)(object)node.gameObject;
            }
            return node.GetComponent<T>();
        }
    }
}
