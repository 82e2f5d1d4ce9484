// Stand-in for the LTGame framework's LTMultiLoader (not the studio's code): loads a list of assets through Engine.LoadAsset.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LTGame.Res
{
    public class LTMultiLoader
    {
        List<string> _paths = new List<string>();
        Dictionary<string, UnityEngine.Object> _assets = new Dictionary<string, UnityEngine.Object>();

        public void AddLoadData(string path)
        {
            _paths.Add(path);
        }

        /// <summary>
        /// Loads every added path, then calls onAllLoaded at once.
        /// </summary>
        public void StartLoad(Action<LTMultiLoader> onAllLoaded)
        {
            foreach (string path in _paths)
            {
                _assets[path] = Engine.LoadAsset(path);
            }
            onAllLoaded(this);
        }

        public UnityEngine.Object GetObj(string path)
        {
            return _assets[path];
        }

        public GameObject GetInstance(string path)
        {
            return UnityEngine.Object.Instantiate(_assets[path] as GameObject);
        }
    }
}
