/*
 * Debug overlay that shows frame time and frame rate. While its view is shown, an update callback
 * counts frames and adds up elapsed time; once at least one second has passed, it writes the
 * averages and starts a new window.
 */
using LTGame;
using LTGame.UI;
using UnityEngine;

namespace MainGame
{
    class UI_DebugMediator : UIMediator
    {
        public const float showTime = 1f; //更新帧率的时间间隔

        int count = 0;        //帧数
        float deltaTime = 0;  //帧间隔时间

        protected override void _OnBindUI()
        {
            _BindUI<UI_Debug>();
        }

        protected override void _OnRegistMsg()
        {
            _RegistMsg("OPEN_DEBUG_UI", _OnOpenUI);
            _RegistMsg("CLOSE_DEBUG_UI", _CloseAllUI);
        }

        protected override void _OnAllUIShowed()
        {
            base._OnAllUIShowed();

            // The update callback is hooked only while the overlay is shown, so a hidden overlay
            // does no per-frame work.
            MonoSingleton<MonoHelper>.instance.AddAction(EActionType.UPDATE, _Update);
        }

        protected override void _OnAllUIHide()
        {
            base._OnAllUIHide();

            MonoSingleton<MonoHelper>.instance.RemoveAction(EActionType.UPDATE, _Update);
        }

        void _Update()
        {
            count++;
            deltaTime += Time.deltaTime;

            if (deltaTime >= showTime)
            {
                // Example: 60 frames in 1.02 s gives about 58.82 fps and 17.0 ms per frame.
                float fps = count / deltaTime;
                float ms = deltaTime * 1000f / count;

                string text = string.Format(" 当前每帧渲染间隔：{0:0.0} ms ({1:0.00} 帧每秒)", ms, fps);

                _GetUI<UI_Debug>().text_bttom.text = text;

                // Both values reset together so each reading covers only its own window.
                count = 0;
                deltaTime = 0;

            }
        }
    }
}
