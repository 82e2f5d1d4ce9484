// Part of the UnityEngine stand-in (not Unity's code): Instantiate's deep copy and the rule for which fields are serialized.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// A null original throws a NullReferenceException here at its first use, while Unity's
    /// Instantiate throws an ArgumentException.
    /// </summary>
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>
        /// Fields Unity would serialize: instance fields, public or [SerializeField], not [NonSerialized], readonly or const,
        /// of a serializable type.
        /// </summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] result;
            if (_fields.TryGetValue(type, out result))
            {
                return result;
            }
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0)
                    {
                        continue;
                    }
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                    {
                        continue;
                    }
                    if (IsSerializableType(f.FieldType))
                    {
                        list.Add(f);
                    }
                }
            }
            result = list.ToArray();
            _fields[type] = result;
            return result;
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string))
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && _IsElementType(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return _IsElementType(t.GetGenericArguments()[0]);
            }
            if (t.IsValueType && t.Namespace == "UnityEngine")
            {
                return true;
            }
            if (t.IsAbstract || t.IsGenericTypeDefinition || typeof(Delegate).IsAssignableFrom(t) || typeof(IDictionary).IsAssignableFrom(t))
            {
                return false;
            }
            return (t.Attributes & TypeAttributes.Serializable) != 0 && (t.Namespace == null || !t.Namespace.StartsWith("System", StringComparison.Ordinal));
        }

        private static bool _IsElementType(Type t)
        {
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                return false;
            }
            return IsSerializableType(t);
        }

        /// <summary>The game instantiates GameObjects only.</summary>
        internal static GameObject Instantiate(GameObject original, Transform parent, bool hasParent)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = _CloneNode(original, map, pairs);
            clone._name = original._name + "(Clone)";
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                if (pair.Key is Behaviour b)
                {
                    ((Behaviour)pair.Value)._enabled = b._enabled;
                }
                _CopyFields(pair.Key, pair.Value, map, 0);
            }

            Transform t = clone._transform;
            if (hasParent && parent != null)
            {
                t._parent = parent;
                parent._children.Add(t);
                _SetInScene(clone, parent._gameObject._inScene);
            }
            else
            {
                if (!hasParent)
                {
                    t._localPosition = original._transform.position;
                    t._localRotation = original._transform.rotation;
                }
                _SetInScene(clone, true);
                Engine._roots.Add(clone);
            }
            if (clone._inScene && clone.activeInHierarchy)
            {
                Engine._Activate(clone);
            }
            return clone;
        }

        private static void _SetInScene(GameObject go, bool inScene)
        {
            go._inScene = inScene;
            foreach (Transform child in go._transform._children)
            {
                _SetInScene(child._gameObject, inScene);
            }
        }

        private static GameObject _CloneNode(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(source._name, source._transform is RectTransform, false);
            go._activeSelf = source._activeSelf;
            go.layer = source.layer;
            go._transform._CopyFrom(source._transform);
            map[source] = go;
            map[source._transform] = go._transform;
            foreach (Component c in source._components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component copy = Engine._CreateComponent(c.GetType(), go);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in source._transform._children)
            {
                GameObject childCopy = _CloneNode(child._gameObject, map, pairs);
                childCopy._transform._parent = go._transform;
                go._transform._children.Add(childCopy._transform);
            }
            return go;
        }

        private static void _CopyFields(object source, object target, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                f.SetValue(target, _CopyValue(f.GetValue(source), map, depth));
            }
        }

        private static object _CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            // A null stays null in the copy, whereas Unity's serializer gives the clone an empty
            // array or list, or a new instance of a plain serializable class, in place of null.
            if (value == null)
            {
                return null;
            }
            if (value is Object uo)
            {
                object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            Type t = value.GetType();
            if (t.IsValueType || value is string)
            {
                return value;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(_CopyValue(array.GetValue(i), map, depth), i);
                }
                return copy;
            }
            if (value is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                {
                    copy.Add(_CopyValue(item, map, depth));
                }
                return copy;
            }
            if (depth >= 10)
            {
                return null;
            }
            object result = _NewInstance(t);
            _CopyFields(value, result, map, depth + 1);
            return result;
        }

        internal static object _NewInstance(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(t, true);
            }
            return RuntimeHelpers.GetUninitializedObject(t);
        }
    }
}
