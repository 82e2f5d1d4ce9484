/*
 * Mediator for the chest detail popup, opened with a shop item whose chest data every button acts
 * on. The buttons start the chest's timer, open it directly, open it at once for its remaining
 * coin cost, or watch a reward ad credited through ChestManager.WatchAD. Buying and the ad's
 * result notice need network time. Starting a chest and the ad reward send REFRESH_SHOP_ITEM so
 * shop views redraw.
 */
using LTGame;
using LTGame.UI;
namespace MainGame
{
    public class UI_ChestDetailMediator : UIMediator
    {
        private ShopItem _cacheItem;
        public UI_ChestDetailMediator()
        {
        }

        protected override void _OnBindUI()
        {
            _BindUI<UI_ChestDetail>();
        }
        protected override void _OnRegistMsg()
        {
            _RegistMsg("OPEN_UI_ChestDetail", _OnOpenUI);
            _RegistMsg("CLOSE_UI_ChestDetail", _OnCloseUI);
        }
        protected override void _OnOpenUI(object o)
        {
            // A non-ShopItem payload stores null, and any button would then throw when it reads
            // chestData.
            _cacheItem = o as ShopItem;
            _GetUI<UI_ChestDetail>().cacheItem = _cacheItem;
            base._OnOpenUI(o);
        }

        protected override void _OnBindUIEvent()
        {
            base._OnBindUIEvent();
            _GetUI<UI_ChestDetail>().onClick_btn_close = _OnClickClose;
            _GetUI<UI_ChestDetail>().onClick_btn_start = _OnClickStart;
            _GetUI<UI_ChestDetail>().onClick_btn_openNow = _OnClickOpenNow;
            _GetUI<UI_ChestDetail>().onClick_btn_watchAD = _OnClickWatchAD;
            _GetUI<UI_ChestDetail>().onClick_btn_open = _OnClickOpen;
        }

        private void _OnClickOpen()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            _CloseAllUI();
            // Closes the popup first, then opens the chest and shows the open-chest view with the
            // same item.
            ChestManager.instance.ForceOpen(_cacheItem.chestData);
            LTEventCenter.SendNotifyObj("OPEN_UI_OpenChest", _cacheItem);
        }

        private void _OnClickOpenNow()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            // The popup closes before the checks, so a failed purchase leaves only the toast.
            _CloseAllUI();
            var count = _cacheItem.chestData.remainCoin;
            // Example: 50 coins remaining with 40 held shows a toast; with 50 held the purchase
            // goes ahead.
            if (count > GameManager.instance.coinCount)
            {
                //金币不足
                LTEventCenter.SendNotify("OPEN_TOAST_UI", "NOT enough coin!");
            }
            else
            {
                // Network time is checked before any coins are taken, so a failed check costs
                // nothing.
                if (!GlobalUnit.netTimeManager.isNetTimeAvaliable)
                {
                    LTEventCenter.SendNotify("OPEN_TOAST_UI","Failed to connect time server");
                    return;
                }
                
                GameManager.instance.AddCoin(-count);
                ChestManager.instance.ForceOpen(_cacheItem.chestData);
                LTEventCenter.SendNotifyObj("OPEN_UI_OpenChest", _cacheItem);
            }
        }


        private void _OnClickWatchAD()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            // Without a loaded ad only a toast appears and the popup stays open.
            if (ADManager.instance.isRwardAdsLoaded)
            {
                _CloseAllUI();
                // Audio is muted for the ad and restored in both the reward and the skip
                // callbacks.
                GlobalUnit.audioManager.MuteAudio();
                ADManager.instance.ShowRewardAds(()=>
                {
                    GlobalUnit.audioManager.RestoreAudio();
                    // The reward is credited before the network time check, so without network
                    // time it still counts; only the notice is replaced by a toast.
                    ChestManager.instance.WatchAD(_cacheItem.chestData);
                    LTGame.LTEventCenter.SendNotify("REFRESH_SHOP_ITEM");
                    
                    if (!GlobalUnit.netTimeManager.isNetTimeAvaliable)
                    {
                        LTEventCenter.SendNotify("OPEN_TOAST_UI","Failed to connect time server");
                        return;
                    }
                    // The notice text depends on whether any minutes remain after the ad is
                    // credited.
                    var content = _cacheItem.chestData.remainMinutes>0? "WATCH AD SKIPED 30 MINUTES": "WATCH AD AND YOU CAN OPEN BOX";
                    LTEventCenter.SendNotifyObj("OPEN_UI_Notice", new NoticeData { content = content, title = "SUCCESS" });
                }, () =>
                {
                    GlobalUnit.audioManager.RestoreAudio();
                });
            }
            else
            {
                LTEventCenter.SendNotify("OPEN_TOAST_UI", "No Ads Avalaible");
            }
            
        }

        private void _OnClickStart()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            ChestManager.instance.StartOpenChest(_cacheItem.chestData);
            // The popup stays open and is refreshed to show the started chest.
            _GetUI< UI_ChestDetail>().Refresh();
            LTGame.LTEventCenter.SendNotify("REFRESH_SHOP_ITEM");
        }

        private void _OnClickClose()
        {
            _CloseAllUI();
        }
    }
}
