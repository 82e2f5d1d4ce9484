// Stand-in for the LTGame framework's LTEventCenter (not the studio's code): one static message table.
using System;
using System.Collections.Generic;

namespace LTGame
{
    public static class LTEventCenter
    {
        static readonly Dictionary<string, List<Delegate>> _listeners = new Dictionary<string, List<Delegate>>();

        internal static void AddListener(string id, Delegate handler)
        {
            List<Delegate> list;
            if (!_listeners.TryGetValue(id, out list))
            {
                list = new List<Delegate>();
                _listeners[id] = list;
            }
            list.Add(handler);
        }

        internal static void RemoveListener(string id, Delegate handler)
        {
            List<Delegate> list;
            if (_listeners.TryGetValue(id, out list))
            {
                list.Remove(handler);
            }
        }

        public static void SendNotify(string id)
        {
            _Dispatch(id, null);
        }

        public static void SendNotify(string id, int value)
        {
            _Dispatch(id, value);
        }

        public static void SendNotify(string id, string value)
        {
            _Dispatch(id, value);
        }

        public static void SendNotifyObj(string id, object value)
        {
            _Dispatch(id, value);
        }

        static void _Dispatch(string id, object payload)
        {
            List<Delegate> list;
            if (!_listeners.TryGetValue(id, out list))
            {
                return;
            }
            // A copy, so listeners added or removed by a handler do not disturb this dispatch.
            foreach (Delegate handler in list.ToArray())
            {
                Action action = handler as Action;
                if (action != null)
                {
                    action();
                }
                else
                {
                    ((Action<object>)handler)(payload);
                }
            }
        }
    }
}
