using LTGame;
using LTGame.UI;
namespace MainGame
{
    /// <summary>
    /// Shows a chest that ChestManager.ForceOpen has opened; open plays it and pays its rewards,
    /// collect closes it. UI_Coin is shown with it: the opening flies coins to its icon.
    /// </summary>
    public class UI_OpenChestMediator : UIMediator
    {
        private ShopItem _cacheItem;

        protected override void _OnBindUI()
        {
            _BindUI<UI_OpenChest>();
            _BindUI<UI_Coin>();
        }
        protected override void _OnRegistMsg()
        {
            _RegistMsg(UI_OpenChest.OPEN_ID, _OnOpenUI);
        }
        protected override void _OnOpenUI(object o)
        {
            _cacheItem = o as ShopItem;
            _GetUI<UI_OpenChest>().cacheItem = _cacheItem;
            base._OnOpenUI(o);
        }

        protected override void _OnAllUIShowed()
        {
            base._OnAllUIShowed();
            _GetUI<UI_Coin>().img_token.gameObject.SetActive(false);
        }

        protected override void _OnBindUIEvent()
        {
            base._OnBindUIEvent();
            _GetUI<UI_OpenChest>().onClick_btn_open = _OnClickOpen;
            _GetUI<UI_OpenChest>().onClick_btn_collect = _OnClickCollect;
        }

        /// <summary>
        /// Coins go to GameManager and fragments to RideManager; a fragment of a ride that
        /// UI_OpenChest shows as coins (complete, or over its count) pays the ride's coin value.
        /// </summary>
        private void _OnClickOpen()
        {
            GlobalUnit.audioManager.PlayOneShot(7200018);
            var rewards = _cacheItem.chestData.rewards;
            foreach (var reward in rewards)
            {
                if (reward.id == 0)
                {
                    GameManager.instance.AddCoin(reward.number);
                    continue;
                }
                var rideData = RideManager.instance.GetRideData(reward.id);
                if (rideData.currentCount > rideData.maxRequireCount || rideData.rideType == ERideState.PERFECTIVE)
                {
                    GameManager.instance.AddCoin(rideData.valueCoin);
                }
                else
                {
                    RideManager.instance.AddFragment(reward.id, reward.number);
                }
            }
            // Removed (and saved) with its rewards paid, so a restart before collect pays nothing twice.
            ChestManager.instance.RemoveChest(_cacheItem);
            _GetUI<UI_OpenChest>().OpenChest(rewards);
        }

        private void _OnClickCollect()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            _GetUI<UI_OpenChest>().CollectChest(() =>
            {
                _CloseAllUI();
                LTEventCenter.SendNotify("REFRESH_SHOP_ITEM");
            });
        }
    }
}
