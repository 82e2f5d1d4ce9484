// Stand-in for the LTGame framework's BaseUGUI and its UIData (not the studio's code): one screen built from a UI prefab.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LTGame.UI
{
    public class UIData
    {
        public string uiName;
        // The UI prefab's path.
        public string pkgName;
        public int sortOrder;
        public GameObject rootObj;
    }

    /// <summary>
    /// Show: root active, _eventContainer registered, _onPreShow (_OnPreShow, then onPreShow) -> _PlayEnterAnim -> base
    /// -> _OnShowed. Showing a view already shown runs _onPreShow again only.
    /// Hide: _AutoAddTimer timers removed, _eventContainer unregistered, _PlayHideAnim -> base -> root inactive -> _OnHidden.
    /// </summary>
    public abstract class BaseUGUI
    {
        protected UIData _uiData = new UIData();
        protected UISeeker _uiSeeker;
        protected LTEventContainer _eventContainer = new LTEventContainer();
        protected Action _onPreShow;

        /// <summary>
        /// A mediator's pre-show fill, run after _OnPreShow on every show (and by the _onPreShow hook).
        /// </summary>
        public Action onPreShow;

        List<int> _timerIds = new List<int>();

        protected BaseUGUI()
        {
            _onPreShow = () =>
            {
                _OnPreShow();
                onPreShow?.Invoke();
            };
        }

        public string uiName
        {
            get { return _uiData.uiName; }
        }

        public GameObject rootObj
        {
            get { return _uiData.rootObj; }
        }

        public int sortOrder
        {
            get { return _uiData.sortOrder; }
        }

        public bool isShowing { get; private set; }

        internal bool _isLoaded
        {
            get { return _uiData.rootObj != null; }
        }

        protected static T Instantiate<T>(T o) where T : UnityEngine.Object
        {
            return UnityEngine.Object.Instantiate(o);
        }

        internal void _Load()
        {
            _uiData.rootObj = UIManager.instance._LoadRoot(_uiData.pkgName, _uiData.uiName);
            _OnLoaded();
            _uiData.rootObj.SetActive(false);
        }

        internal void _Show()
        {
            if (isShowing)
            {
                _onPreShow();
                return;
            }
            isShowing = true;
            UIManager.instance._AddShown(this);
            _uiData.rootObj.SetActive(true);
            _eventContainer.RegistAll();
            _onPreShow();
            _PlayEnterAnim();
        }

        internal void _Hide()
        {
            isShowing = false;
            UIManager.instance._RemoveShown(this);
            foreach (int id in _timerIds)
            {
                LTTimeManager.instance.RemoveTimer(id);
            }
            _timerIds.Clear();
            _eventContainer.UnRegistAll();
            _PlayHideAnim();
        }

        /// <summary>
        /// Like LTTimeManager.AddTimer, but the timer ends when this view hides.
        /// </summary>
        protected void _AutoAddTimer(float sec, Action cb, int loop = -1)
        {
            _timerIds.Add(LTTimeManager.instance.AddTimer(sec, cb, loop));
        }

        protected virtual void _OnLoaded()
        {
        }

        protected virtual void _OnPreShow()
        {
        }

        protected virtual void _PlayEnterAnim()
        {
            _OnShowed();
        }

        protected virtual void _OnShowed()
        {
        }

        protected virtual void _PlayHideAnim()
        {
            // A view shown again while its hide animation played stays up.
            if (isShowing)
            {
                return;
            }
            _uiData.rootObj.SetActive(false);
            _OnHidden();
        }

        protected virtual void _OnHidden()
        {
        }
    }
}
