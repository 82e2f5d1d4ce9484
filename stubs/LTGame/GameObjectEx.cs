// Stand-in for the LTGame framework's GameObjectEx (not the studio's code): GameObject helpers.
using UnityEngine;

namespace LTGame
{
    public static class GameObjectEx
    {
        /// <summary>
        /// Sets the layer of obj and of everything under it.
        /// </summary>
        public static void SetLayerEx(this GameObject obj, int layer)
        {
            obj.layer = layer;
            Transform transform = obj.transform;
            for (int i = 0; i < transform.childCount; i++)
            {
                SetLayerEx(transform.GetChild(i).gameObject, layer);
            }
        }

        /// <summary>
        /// SetActive only when the state changes.
        /// </summary>
        public static void SetActiveEx(this GameObject obj, bool active)
        {
            if (obj.activeSelf != active)
            {
                obj.SetActive(active);
            }
        }
    }
}
