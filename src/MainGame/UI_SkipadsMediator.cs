/*
 * Opens a no-ads offer on OPEN_UI_Skipads. OK closes it and starts the purchase through ADManager,
 * whose callback either tells the idle menu that ads are gone or shows a toast.
 */
using LTGame;
using LTGame.UI;
namespace MainGame
{
    class UI_SkipadsMediator : UIMediator
    {
        public UI_SkipadsMediator()
        {
        }

        protected override void _OnBindUI()
        {
            _BindUI<UI_Skipads>();
        }

        protected override void _OnRegistMsg()
        {
            _RegistMsg("OPEN_UI_Skipads", _OnOpenUI);
        }

        protected override void _OnBindUIEvent()
        {
            base._OnBindUIEvent();

            UI_Skipads ui = _GetUI<UI_Skipads>();
            // The texts are set once, when the events are bound, not on each open.
            ui.text_title.text = "NO ADS";
            ui.text_content.text = "Remove all ads from the game.";
            ui.onClick_btn_ok = _OnClickOk;
        }

        private void _OnClickOk()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            // The dialog is already closed when the purchase starts, so only _OnPurchased reports
            // the result.
            _CloseAllUI();
            ADManager.instance.BuyRemoveAds(_OnPurchased);
        }

        private void _OnPurchased(bool isPaid)
        {
            if (isPaid)
            {
                // The idle menu hides its no-ads button.
                LTEventCenter.SendNotify("UPDATE_NO_ADS");
            }
            else
            {
                LTEventCenter.SendNotify("OPEN_TOAST_UI", "Purchase failed");
            }
        }
    }
}
