// Part of the UnityEngine stand-in (not Unity's code): the MonoBehaviour messages of one script type, found by reflection once.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class Messages
    {
        private static readonly Dictionary<Type, Messages> _cache = new Dictionary<Type, Messages>();

        public Action<MonoBehaviour> awake;
        public Action<MonoBehaviour> onEnable;
        public Action<MonoBehaviour> start;
        public Action<MonoBehaviour> update;
        public Action<MonoBehaviour> lateUpdate;
        public Action<MonoBehaviour> onDisable;
        public Action<MonoBehaviour> onDestroy;
        public Action<MonoBehaviour, Collider2D> onTriggerEnter2D;

        /// <summary>
        /// Only these eight messages are looked up. Others, such as FixedUpdate, OnTriggerStay2D or
        /// OnTriggerExit2D, are never called here, unlike in Unity.
        /// </summary>
        public static Messages For(Type type)
        {
            Messages m;
            if (!_cache.TryGetValue(type, out m))
            {
                m = new Messages();
                m.awake = _Find(type, "Awake");
                m.onEnable = _Find(type, "OnEnable");
                m.start = _Find(type, "Start");
                m.update = _Find(type, "Update");
                m.lateUpdate = _Find(type, "LateUpdate");
                m.onDisable = _Find(type, "OnDisable");
                m.onDestroy = _Find(type, "OnDestroy");
                MethodInfo trigger = _Method(type, "OnTriggerEnter2D", new[] { typeof(Collider2D) });
                if (trigger != null)
                {
                    ParameterExpression self = Expression.Parameter(typeof(MonoBehaviour), "self");
                    ParameterExpression other = Expression.Parameter(typeof(Collider2D), "other");
                    m.onTriggerEnter2D = Expression.Lambda<Action<MonoBehaviour, Collider2D>>(
                        Expression.Call(Expression.Convert(self, trigger.DeclaringType), trigger, other), self, other).Compile();
                }
                _cache[type] = m;
            }
            return m;
        }

        private static MethodInfo _Method(Type type, string name, Type[] args)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, args, null);
                if (mi != null)
                {
                    return mi;
                }
            }
            return null;
        }

        private static Action<MonoBehaviour> _Find(Type type, string name)
        {
            MethodInfo mi = _Method(type, name, Type.EmptyTypes);
            if (mi == null)
            {
                return null;
            }
            ParameterExpression self = Expression.Parameter(typeof(MonoBehaviour), "self");
            Expression call = Expression.Call(Expression.Convert(self, mi.DeclaringType), mi);
            return Expression.Lambda<Action<MonoBehaviour>>(call, self).Compile();
        }
    }
}
