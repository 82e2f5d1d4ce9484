using LTGame;
using LTGame.Res;
using LTGame.UI;
using UnityEngine;
using UnityEngine.UI;

namespace MainGame
{
    /// <summary>
    /// One cell of a shop row: shows a character, a ride or a chest, and a click on the cell's
    /// Button does what that kind of item needs.
    /// </summary>
    class UIShopItem : MonoBehaviour
    {
        public Image m_icon;
        public Text m_name;
        public GameObject m_lock;
        public GameObject m_new;
        public GameObject m_select;
        /// <summary>
        /// Fragment progress of a ride not yet merged.
        /// </summary>
        public Slider m_progress;
        public Text m_progressText;
        /// <summary>
        /// A chest's state and the time left while it opens.
        /// </summary>
        public Text m_state;
        public Text m_time;

        private ShopItem _data;

        void Awake()
        {
            GetComponent<Button>().onClick.AddListener(_OnClick);
        }

        public void SetWithData(ShopItem data)
        {
            _data = data;
            // UI_Shop hides the slots past the end of the list, so a reused row turns them back on.
            gameObject.SetActive(true);
            m_name.text = data.name;
            m_icon.sprite = LTABLoader.instance.LoadDataImmediate<Sprite>(data.imagePath);
            bool isChest = data.itemType == EShopItemType.CHEST;
            m_lock.SetActive(!isChest && !data.isUnlocked);
            m_new.SetActive(isChest ? data.chestData.state == EChestState.NEW_GET : data.unlockState == EShopItemSaveState.NEW);
            m_select.SetActive(data.isSelected);

            bool isFragment = data.itemType == EShopItemType.RIDE && data.rideData.rideType == ERideState.FRAGMENT;
            m_progress.gameObject.SetActive(isFragment);
            m_progressText.gameObject.SetActive(isFragment);
            if (isFragment)
            {
                m_progress.value = data.rideData.progress;
                m_progressText.text = data.rideData.progressStr;
            }

            m_state.gameObject.SetActive(isChest);
            m_time.gameObject.SetActive(isChest && data.chestData.state == EChestState.OPENING);
            if (isChest)
            {
                m_state.text = _GetChestStateStr(data.chestData);
                m_time.text = data.chestData.remainTime;
            }
        }

        /// <summary>
        /// A chest whose wait is over stays OPENING with nothing left to pay: it reads OPEN.
        /// </summary>
        private string _GetChestStateStr(ChestData chest)
        {
            switch (chest.state)
            {
                case EChestState.NEW_GET:
                case EChestState.NO_OPEN:
                    return "START";
                case EChestState.OPENING:
                    return chest.remainCoin > 0 ? "OPENING" : "OPEN";
                default:
                    return "OPEN";
            }
        }

        private void _OnClick()
        {
            GlobalUnit.audioManager.PlayOneShot(7200000);
            switch (_data.itemType)
            {
                case EShopItemType.PLAYER:
                    _ClickPlayer();
                    break;
                case EShopItemType.RIDE:
                    _ClickRide();
                    break;
                case EShopItemType.CHEST:
                    LTEventCenter.SendNotifyObj("OPEN_UI_ChestDetail", _data);
                    break;
            }
        }

        /// <summary>
        /// unlock_type 2 is bought with coins, 3 with a reward ad; the others are achievements.
        /// </summary>
        private void _ClickPlayer()
        {
            if (_data.isUnlocked)
            {
                ShopManager.instance.SelectPlayer(_data);
                LTEventCenter.SendNotify("REFRESH_SHOP_ITEM");
                return;
            }
            switch (_data.playerConfig.unlock_type)
            {
                case 2:
                    LTEventCenter.SendNotifyObj("OPEN_UI_BuyItem", _data);
                    break;
                case 3:
                    _WatchAdForPlayer();
                    break;
                default:
                    LTEventCenter.SendNotifyObj("OPEN_UI_AcheiveUnlock", _data);
                    break;
            }
        }

        private void _WatchAdForPlayer()
        {
            if (!ADManager.instance.isRwardAdsLoaded)
            {
                LTEventCenter.SendNotify("OPEN_TOAST_UI", "No Ads Avalaible");
                return;
            }
            var item = _data;
            GlobalUnit.audioManager.MuteAudio();
            ADManager.instance.ShowRewardAds(() =>
            {
                GlobalUnit.audioManager.RestoreAudio();
                UIManager.instance.Get<UI_Shop>().WatchedAds();
                // Unlocks and selects it, as buying does.
                ShopManager.instance.UnlockPlayer(item.id, false);
                LTEventCenter.SendNotify("REFRESH_SHOP_ITEM");
            }, () =>
            {
                GlobalUnit.audioManager.RestoreAudio();
            });
        }

        private void _ClickRide()
        {
            if (_data.rideData.rideType == ERideState.PERFECTIVE)
            {
                RideManager.instance.SelectRide(_data);
                LTEventCenter.SendNotify("REFRESH_SHOP_ITEM");
            }
            else
            {
                LTEventCenter.SendNotifyObj("OPEN_UI_MergeItem", _data);
            }
        }
    }
}
