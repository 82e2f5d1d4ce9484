/*
 * Mediator for the buy dialog, opened with the shop item to buy. The buy button deducts the item's
 * coin cost, unlocks it in the shop, asks shop views to refresh and closes the dialog; the OK
 * button only closes it.
 */
using LTGame;
using LTGame.UI;
namespace MainGame
{
    class UI_BuyItemMediator : UIMediator
    {
        private ShopItem _cacheItem;
        public UI_BuyItemMediator()
        {
        }

        protected override void _OnBindUI()
        {
            _BindUI<UI_BuyItem>();
        }
        protected override void _OnRegistMsg()
        {
            _RegistMsg("OPEN_UI_BuyItem", _OnOpenUI);
        }
        protected override void _OnOpenUI(object o)
        {
            _cacheItem = o as ShopItem;
             _GetUI<UI_BuyItem>().cacheItem = _cacheItem;
            base._OnOpenUI(o);
        }

        protected override void _OnBindUIEvent()
        {
            base._OnBindUIEvent();

            _GetUI<UI_BuyItem>().onClick_btn_ok = _OnClickBack;
            _GetUI<UI_BuyItem>().onClick_btn_buy = _OnClickBuy;
        }

       

        private void _OnClickBuy()
        {
            // Returns early when the payload was missing or was not a ShopItem.
            if (_cacheItem == null)
                return;
            GlobalUnit.audioManager.PlayOneShot(7200001);
            // The cost is passed as a negative amount; no balance check happens here.
            GameManager.instance.AddCoin(-_cacheItem.playerConfig.cost_coin);

            ShopManager.instance.UnlockPlayer(_cacheItem.id, false);

            // Sent after the unlock so shop views redraw with the new state.
            LTEventCenter.SendNotify("REFRESH_SHOP_ITEM");

            _CloseAllUI();
        }

        private void _OnClickBack()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            _CloseAllUI();
        }
    }
}
