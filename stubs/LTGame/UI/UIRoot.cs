// Stand-in for the LTGame framework's UIRoot (not the studio's code): the "UIRoot" GameObject that holds every view, with its camera.
using System;
using UnityEngine;

namespace LTGame.UI
{
    public class UIRoot : MonoSingleton<UIRoot>
    {
        const float LOGO_TIME = 1f;

        public Camera uiCamera { get; private set; }

        void Awake()
        {
            uiCamera = gameObject.AddComponent<Camera>();
        }

        /// <summary>
        /// No logo is drawn here: logs "logo" and calls onDone after LOGO_TIME seconds.
        /// </summary>
        public void StartPlayLogo(Action onDone)
        {
            Debug.Log("logo");
            LTTimeManager.instance.AddTimer(LOGO_TIME, onDone, 1);
        }
    }
}
