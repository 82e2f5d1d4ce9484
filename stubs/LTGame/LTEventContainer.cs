// Stand-in for the LTGame framework's LTEventContainer (not the studio's code): bindings added to LTEventCenter together.
using System;
using System.Collections.Generic;

namespace LTGame
{
    public class LTEventContainer
    {
        class Binding
        {
            public string id;
            public Delegate handler;
            public bool autoUnRegist;
            public bool registered;
        }

        List<Binding> _bindings = new List<Binding>();

        // autoUnRegist: true (default) = UnRegistAll removes the binding; false = once RegistAll has added it, it stays
        // registered for the container's life. BaseUGUI registers its container on every show and unregisters it on
        // hide, so a view's `false` bindings (UI_Fight) keep hearing their messages after the first show, hidden or not.
        public void BindEvent(string id, Action handler, bool autoUnRegist = true)
        {
            _bindings.Add(new Binding { id = id, handler = handler, autoUnRegist = autoUnRegist });
        }

        public void BindEvent(string id, Action<object> handler, bool autoUnRegist = true)
        {
            _bindings.Add(new Binding { id = id, handler = handler, autoUnRegist = autoUnRegist });
        }

        public void RegistAll()
        {
            foreach (Binding binding in _bindings)
            {
                if (!binding.registered)
                {
                    LTEventCenter.AddListener(binding.id, binding.handler);
                    binding.registered = true;
                }
            }
        }

        public void UnRegistAll()
        {
            foreach (Binding binding in _bindings)
            {
                if (binding.registered && binding.autoUnRegist)
                {
                    LTEventCenter.RemoveListener(binding.id, binding.handler);
                    binding.registered = false;
                }
            }
        }
    }
}
