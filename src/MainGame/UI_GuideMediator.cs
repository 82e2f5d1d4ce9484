/*
 * Mediator for the guide popup, which opens at most once per mediator instance: the first open
 * message sets a flag and later ones are ignored, and the OK button closes the popup.
 */
using LTGame;
using LTGame.UI;
namespace MainGame
{
    public class UI_GuideMediator : UIMediator
    {
        bool _hasShowed = false;
        public UI_GuideMediator()
        {
        }

        protected override void _OnBindUI()
        {
            _BindUI<UI_Guide>();
        }

        protected override void _OnRegistMsg()
        {
            _RegistMsg("OPEN_UI_Guide", _OnOpenUI);
            _RegistMsg("CLOSE_UI_Guide", _OnCloseUI);
        }
        protected override void _OnOpenUI(object o)
        {
            // The flag is set before opening and never cleared, so closing the popup does not
            // allow it to show again.
            if (_hasShowed)
                return;
            _hasShowed = true;
            base._OnOpenUI(o);
        }

        protected override void _OnBindUIEvent()
        {
            base._OnBindUIEvent();

            _GetUI<UI_Guide>().onClick_btn_ok = _OnClickOk;
        }

        private void _OnClickOk(){
            _CloseAllUI();
        }
    }
}
