// Stand-in for the LTGame framework's UIManager (not the studio's code): one instance per view type, their prefabs under UIRoot.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LTGame.UI
{
    public class UIManager
    {
        static UIManager _instance;

        public static UIManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UIManager();
                }
                return _instance;
            }
        }

        Dictionary<Type, BaseUGUI> _uis = new Dictionary<Type, BaseUGUI>();
        List<BaseUGUI> _shownUIs = new List<BaseUGUI>();

        /// <summary>
        /// The views being shown, by sortOrder (then by the order they were shown). Host/test API, not Unity's.
        /// </summary>
        public IEnumerable<BaseUGUI> shownUIs
        {
            get { return _shownUIs.OrderBy(ui => ui.sortOrder).ToList(); }
        }

        /// <summary>
        /// The one instance of view T (null if no mediator bound it).
        /// </summary>
        public T Get<T>() where T : BaseUGUI
        {
            BaseUGUI ui;
            _uis.TryGetValue(typeof(T), out ui);
            return ui as T;
        }

        internal T _Bind<T>() where T : BaseUGUI, new()
        {
            BaseUGUI ui;
            if (!_uis.TryGetValue(typeof(T), out ui))
            {
                ui = new T();
                _uis[typeof(T)] = ui;
            }
            return (T)ui;
        }

        internal GameObject _LoadRoot(string pkgName, string uiName)
        {
            GameObject rootObj = UnityEngine.Object.Instantiate(Engine.LoadAsset(pkgName) as GameObject);
            rootObj.name = uiName;
            rootObj.transform.SetParent(UIRoot.instance.transform, false);
            return rootObj;
        }

        internal void _AddShown(BaseUGUI ui)
        {
            _shownUIs.Add(ui);
        }

        internal void _RemoveShown(BaseUGUI ui)
        {
            _shownUIs.Remove(ui);
        }
    }
}
