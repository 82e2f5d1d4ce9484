using LTGame;
using LTGame.UI;

namespace MainGame
{
    /// <summary>
    /// Opens the daily sign-in popup over the idle menu when today's reward is due; OK claims it.
    /// </summary>
    public class UI_SignMediator : UIMediator
    {
        protected override void _OnBindUI()
        {
            _BindUI<UI_Sign>();
        }

        protected override void _OnRegistMsg()
        {
            _RegistMsg("OPEN_IDLE_UI", _OnOpenIdle);
        }

        protected override void _OnBindUIEvent()
        {
            base._OnBindUIEvent();
            _GetUI<UI_Sign>().onClick_btn_ok = _OnClickOk;
        }

        private void _OnOpenIdle()
        {
            if (GlobalUnit.signManager.GetCurrentSignDay().shouldShow && !_GetUI<UI_Sign>().isShowing)
            {
                _OnOpenUI(null);
            }
        }

        private void _OnClickOk()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            var signData = GlobalUnit.signManager.GetCurrentSignDay();
            signData.shouldShow = false;
            // Saved before the reward, whose own save flushes LocalData to disk.
            GlobalUnit.signManager.SaveData();
            int coin = GlobalUnit.signManager.coinArray[signData.signDay - 1];
            if (coin > 0)
            {
                GameManager.instance.AddCoin(coin);
            }
            else
            {
                ShopManager.instance.UnlockSignPlayer();
            }
            _CloseAllUI();
        }
    }
}
