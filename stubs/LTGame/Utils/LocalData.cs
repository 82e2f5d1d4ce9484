// Stand-in for the LTGame framework's LocalData (not the studio's code): every saved value in one JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace LTGame.Utils
{
    public class LocalData
    {
        const string FILE_NAME = "localdata.json";

        /// <summary>
        /// Folder of the save file; set it before the first use.
        /// </summary>
        public static string saveFolder = "save";

        static LocalData _instance;

        public static LocalData instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LocalData();
                }
                return _instance;
            }
        }

        // Objects are stored as Unity serializes them: public and [SerializeField] fields, no [NonSerialized] ones,
        // no properties.
        class FieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsDefined(typeof(NonSerializedAttribute), false))
                        {
                            continue;
                        }
                        if (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                        {
                            members.Add(field);
                        }
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }

        static readonly JsonSerializer _serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new FieldsResolver(),
        });

        JObject _data;

        string _filePath
        {
            get { return Path.Combine(saveFolder, FILE_NAME); }
        }

        LocalData()
        {
            _data = File.Exists(_filePath) ? JObject.Parse(File.ReadAllText(_filePath)) : new JObject();
        }

        public int GetInt(string key, int def = 0)
        {
            JToken token = _data[key];
            return token == null ? def : token.ToObject<int>();
        }

        public bool GetBool(string key, bool def)
        {
            JToken token = _data[key];
            return token == null ? def : token.ToObject<bool>();
        }

        public long GetLong(string key, long def = 0)
        {
            JToken token = _data[key];
            return token == null ? def : token.ToObject<long>();
        }

        /// <summary>
        /// A fresh copy of the stored object, or default (null) when the key is missing.
        /// </summary>
        public T GetObj<T>(string key)
        {
            JToken token = _data[key];
            return token == null ? default(T) : token.ToObject<T>(_serializer);
        }

        // Each Save* also writes the file, as PlayerPrefs would keep a value set without a Save at quit.
        public void SaveInt(string key, int value)
        {
            _data[key] = value;
            SaveAll();
        }

        public void SaveBool(string key, bool value)
        {
            _data[key] = value;
            SaveAll();
        }

        public void SaveLong(string key, long value)
        {
            _data[key] = value;
            SaveAll();
        }

        public void SaveObj(string key, object value)
        {
            _data[key] = JToken.FromObject(value, _serializer);
            SaveAll();
        }

        public void SaveAll()
        {
            Directory.CreateDirectory(saveFolder);
            File.WriteAllText(_filePath, _data.ToString(Formatting.Indented));
        }
    }
}
