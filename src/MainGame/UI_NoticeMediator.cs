/*
 * Opens the UI_Notice view on UI_Notice.OPEN_ID with a NoticeData payload; its OK button plays the
 * click sound and closes the view.
 */
using LTGame;
using LTGame.UI;
namespace MainGame
{
    public class UI_NoticeMediator : UIMediator
    {
        protected override void _OnBindUI()
        {
            _BindUI<UI_Notice>();
        }
        protected override void _OnRegistMsg()
        {
            _RegistMsg(UI_Notice.OPEN_ID, _OnOpenUI);
        }
        protected override void _OnOpenUI(object o)
        {
            // A payload that is not a NoticeData reaches the view as null.
            _GetUI<UI_Notice>().noticeData = o as NoticeData;
            base._OnOpenUI(o);
        }

        protected override void _OnBindUIEvent()
        {
            base._OnBindUIEvent();
            _GetUI<UI_Notice>().onClick_btn_ok = _OnClickOk;
        }

        private void _OnClickOk()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            _CloseAllUI();
        }
    }
}
