/*
 * Shows a small notice whose text is the string sent with NEW_ITEM_UNLOCKED; OK plays the click
 * sound and closes it.
 */
using LTGame;
using LTGame.UI;
namespace MainGame
{
    class UI_SmallNoticeMediator : UIMediator
    {
        public UI_SmallNoticeMediator()
        {
        }

        protected override void _OnBindUI()
        {
            _BindUI<UI_SmallNotice>();
        }

        protected override void _OnRegistMsg()
        {
            // ShopManager sends the unlocked player's description.
            _RegistMsg("NEW_ITEM_UNLOCKED", _OnOpenUI);
        }

        protected override void _OnOpenUI(object o)
        {
            // A payload that is not a string leaves the text null.
            _GetUI<UI_SmallNotice>().contextStr = o as string;
            base._OnOpenUI(o);
        }

        protected override void _OnBindUIEvent()
        {
            base._OnBindUIEvent();

            _GetUI<UI_SmallNotice>().onClick_btn_ok = _OnClickOk;
        }

        private void _OnClickOk()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            _CloseAllUI();
        }
    }
}
