/*
 * Opens on OPEN_UI_MergeItem with a ShopItem and passes it to the view. Merge asks RideManager to
 * merge the item's ride, redraws the shop and opens UI_MergeRide with the same RideData.
 */
using LTGame;
using LTGame.UI;

namespace MainGame
{
    /// <summary>
    /// The fragment dialog of a ride not yet merged; merging a full ride shows it in UI_MergeRide.
    /// </summary>
    class UI_MergeItemMediator : UIMediator
    {
        /// <summary>
        /// The item the dialog was last opened with; the merge button reads its rideData.
        /// </summary>
        private ShopItem _cacheItem;

        public UI_MergeItemMediator()
        {
        }

        protected override void _OnBindUI()
        {
            _BindUI<UI_MergeItem>();
        }

        protected override void _OnRegistMsg()
        {
            _RegistMsg("OPEN_UI_MergeItem", _OnOpenUI);
        }

        protected override void _OnOpenUI(object o)
        {
            _cacheItem = o as ShopItem;
            // The view gets the item before base._OnOpenUI runs.
            _GetUI<UI_MergeItem>().cacheItem = _cacheItem;
            base._OnOpenUI(o);
        }

        protected override void _OnBindUIEvent()
        {
            base._OnBindUIEvent();
            _GetUI<UI_MergeItem>().onClick_btn_ok = _OnClickOK;
            _GetUI<UI_MergeItem>().onClick_btn_megre = _OnClickMerge;
        }

        private void _OnClickOK()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            _CloseAllUI();
        }

        private void _OnClickMerge()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            _CloseAllUI();
            // The merge runs before REFRESH_SHOP_ITEM is sent, so the shop redraws the ride as
            // merged; UI_MergeRide then gets the same RideData that was merged.
            RideManager.instance.MergeRide(_cacheItem.rideData);
            LTEventCenter.SendNotify("REFRESH_SHOP_ITEM");
            LTEventCenter.SendNotifyObj("OPEN_UI_MergeRide", _cacheItem.rideData);
        }
    }
}
