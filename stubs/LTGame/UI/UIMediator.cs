// Stand-in for the LTGame framework's UIMediator (not the studio's code): opens and closes a group of views on messages.
using System;
using System.Collections.Generic;

namespace LTGame.UI
{
    /// <summary>
    /// The ctor runs _OnBindUI then _OnRegistMsg (registrations live forever). _OnOpenUI loads the bound views not yet
    /// loaded (_OnLoaded), runs _OnBindUIEvent once, shows each view, then _OnAllUIShowed. _CloseAllUI hides each
    /// shown view, then _OnAllUIHide.
    /// </summary>
    public abstract class UIMediator
    {
        List<BaseUGUI> _uis = new List<BaseUGUI>();
        bool _isUIEventBound;

        public UIMediator()
        {
            _OnBindUI();
            _OnRegistMsg();
        }

        protected virtual void _OnBindUI()
        {
        }

        protected virtual void _OnRegistMsg()
        {
        }

        protected virtual void _OnBindUIEvent()
        {
        }

        protected virtual void _OnOpenUI(object o)
        {
            foreach (BaseUGUI ui in _uis)
            {
                if (!ui._isLoaded)
                {
                    ui._Load();
                }
            }
            if (!_isUIEventBound)
            {
                _isUIEventBound = true;
                _OnBindUIEvent();
            }
            foreach (BaseUGUI ui in _uis)
            {
                ui._Show();
            }
            _OnAllUIShowed();
        }

        protected virtual void _OnCloseUI(object o)
        {
            _CloseAllUI();
        }

        protected virtual void _OnAllUIShowed()
        {
        }

        protected virtual void _OnAllUIHide()
        {
        }

        protected void _CloseAllUI()
        {
            foreach (BaseUGUI ui in _uis)
            {
                if (ui.isShowing)
                {
                    ui._Hide();
                }
            }
            _OnAllUIHide();
        }

        /// <summary>
        /// Binds view T: the one instance of T, made with new T() by the first mediator that binds it.
        /// </summary>
        protected void _BindUI<T>() where T : BaseUGUI, new()
        {
            _uis.Add(UIManager.instance._Bind<T>());
        }

        protected T _GetUI<T>() where T : BaseUGUI
        {
            return UIManager.instance.Get<T>();
        }

        protected void _RegistMsg(string id, Action<object> handler)
        {
            LTEventCenter.AddListener(id, handler);
        }

        protected void _RegistMsg(string id, Action handler)
        {
            LTEventCenter.AddListener(id, handler);
        }
    }
}
