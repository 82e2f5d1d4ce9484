// Stand-in for the LTGame framework's LTABLoader (not the studio's code): single assets through Engine.LoadAsset.
using System;
using UnityEngine;

namespace LTGame.Res
{
    public class LTABLoader
    {
        static LTABLoader _instance;

        public static LTABLoader instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LTABLoader();
                }
                return _instance;
            }
        }

        public T LoadDataImmediate<T>(string path) where T : UnityEngine.Object
        {
            return Engine.LoadAsset(path) as T;
        }

        /// <summary>
        /// Calls onLoaded(found, asset) at once.
        /// </summary>
        public void LoadDataAsync(string path, Action<bool, UnityEngine.Object> onLoaded)
        {
            UnityEngine.Object asset = Engine.LoadAsset(path);
            onLoaded(asset != null, asset);
        }
    }
}
