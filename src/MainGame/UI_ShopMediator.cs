using LTGame;
using LTGame.UI;

namespace MainGame
{
    /// <summary>
    /// Opens the shop, switches its tabs, redraws it on REFRESH_SHOP_ITEM and makes the player's
    /// model follow the selected character and ride.
    /// </summary>
    class UI_ShopMediator : UIMediator
    {
        /// <summary>
        /// The character and ride the player's model was last loaded with.
        /// </summary>
        private ShopItem _shownPlayer;
        private ShopItem _shownRide;

        public UI_ShopMediator()
        {
        }

        protected override void _OnBindUI()
        {
            _BindUI<UI_Shop>();
        }

        protected override void _OnRegistMsg()
        {
            _RegistMsg("OPEN_UI_Shop", _OnOpenUI);
            _RegistMsg("REFRESH_SHOP_ITEM", _OnRefreshShopItem);
        }

        protected override void _OnOpenUI(object o)
        {
            // Only the shop changes the selection, so on opening the model shows the current one.
            _shownPlayer = ShopManager.instance.currentPlayer;
            _shownRide = RideManager.instance.currentRide;
            base._OnOpenUI(o);
        }

        protected override void _OnBindUIEvent()
        {
            base._OnBindUIEvent();
            _GetUI<UI_Shop>().onClick_btn_back = _OnClickBack;
            _GetUI<UI_Shop>().onClick_btn_charactor = () => _OnClickTab(EShopItemType.PLAYER);
            _GetUI<UI_Shop>().onClick_btn_ride = () => _OnClickTab(EShopItemType.RIDE);
            _GetUI<UI_Shop>().onClick_btn_chest = () => _OnClickTab(EShopItemType.CHEST);
        }

        private void _OnClickTab(EShopItemType showType)
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            _GetUI<UI_Shop>().UpdateShopItems(showType);
        }

        private void _OnClickBack()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            _CloseAllUI();
            // NEW characters count as seen before the idle menu redraws its red dot.
            LTEventCenter.SendNotify("CLOSE_SHOP_UI");
            LTEventCenter.SendNotify("OPEN_IDLE_UI");
        }

        /// <summary>
        /// Sent after a select, a buy, an ad unlock, a merge or a chest change.
        /// </summary>
        private void _OnRefreshShopItem(object o)
        {
            _FollowSelection();
            if (_GetUI<UI_Shop>().isShowing)
            {
                _GetUI<UI_Shop>().UpdateShopItems(_GetUI<UI_Shop>().showType);
            }
        }

        private void _FollowSelection()
        {
            var player = GlobalUnit.followCamera.m_target;
            if (_shownPlayer != ShopManager.instance.currentPlayer)
            {
                _shownPlayer = ShopManager.instance.currentPlayer;
                player.LoadPlayer(_shownPlayer);
            }
            if (_shownRide != RideManager.instance.currentRide)
            {
                _shownRide = RideManager.instance.currentRide;
                player.LoadRide(_shownRide);
            }
        }
    }
}
