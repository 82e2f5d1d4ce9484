// Stand-in for the LTGame framework's ConfigManager, IConfig and IConfigItem (not the studio's code): JSON tables read once.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace LTGame
{
    public interface IConfig
    {
        string GetKeyName();

        string GetLoadPath();
    }

    public interface IConfigItem
    {
        int ID();
    }

    public class ConfigManager
    {
        static ConfigManager _instance;

        public static ConfigManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ConfigManager();
                }
                return _instance;
            }
        }

        Dictionary<Type, IConfig> _configs = new Dictionary<Type, IConfig>();

        /// <summary>
        /// Reads Engine.dataRoot + GetLoadPath() (`{"dataList":[...]}`) on the first call, then gives the cached one.
        /// </summary>
        public T GetConfig<T>() where T : IConfig, new()
        {
            IConfig config;
            if (!_configs.TryGetValue(typeof(T), out config))
            {
                string path = Path.Combine(Engine.dataRoot, new T().GetLoadPath());
                config = JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
                _configs[typeof(T)] = config;
            }
            return (T)config;
        }
    }
}
