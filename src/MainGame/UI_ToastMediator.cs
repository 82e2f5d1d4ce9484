using LTGame;
using LTGame.UI;
namespace MainGame
{
    class UI_ToastMediator : UIMediator
    {
        /// <summary>
        /// Seconds a toast stays before it slides out; a new toast starts the wait again.
        /// </summary>
        const float SHOW_TIME = 2f;

        string _content;
        int _hideTimerID;

        public UI_ToastMediator()
        {
        }

        protected override void _OnBindUI()
        {
            _BindUI<UI_Toast>();
        }

        protected override void _OnRegistMsg()
        {
            _RegistMsg("OPEN_TOAST_UI", _OnOpenUI);
        }

        protected override void _OnOpenUI(object o)
        {
            _content = o as string;
            UI_Toast toast = _GetUI<UI_Toast>();
            if (toast.isShowing)
            {
                // A toast already shows: it takes the new text and shakes instead of sliding in.
                LTTimeManager.instance.RemoveTimer(_hideTimerID);
                toast.ShakeAnim();
            }
            else
            {
                base._OnOpenUI(o);
            }
            _hideTimerID = LTTimeManager.instance.AddTimer(SHOW_TIME, _CloseAllUI, 1);
        }

        protected override void _OnBindUIEvent()
        {
            base._OnBindUIEvent();

            UI_Toast toast = _GetUI<UI_Toast>();
            toast.onPreShow = () => {
                toast.text_content.text = _content;
            };
        }
    }
}
