// Stand-in for UnityEngine.EventSystems' EventTrigger (written from its callers, not Unity's code). Engine.PointerDown/PointerUp invoke the entries.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        [SerializeField] private List<Entry> _triggers = new List<Entry>();

        public List<Entry> triggers
        {
            get { return _triggers; }
            set { _triggers = value; }
        }

        /// <summary>
        /// Unity's EventTrigger has no such member. There, entries run from pointer handler methods
        /// such as OnPointerDown, which this stub lacks.
        /// </summary>
        internal void _Invoke(EventTriggerType type, BaseEventData data)
        {
            foreach (Entry entry in _triggers.ToArray())
            {
                if (entry.eventID == type && entry.callback != null)
                {
                    entry.callback.Invoke(data);
                }
            }
        }
    }
}
