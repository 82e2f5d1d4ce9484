/*
 * Drives a shop screen with player, ride and chest tabs that share one LoopListView2, whose rows
 * each hold several item slots. UpdateShopItems switches the tab, disables the current tab's
 * button and refreshes the list. The list gets its count and each item by flat index from
 * ShopManager, RideManager or ChestManager. While the chest tab is open the list is re-sorted and
 * refreshed on a 0.1 timer. On hide, ChestManager.TouchAllItem runs if the chest tab was open then
 * or was left during this visit.
 */
using LTGame.Res;
using LTGame.UI;
using System;
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;
using static LTGame.UI.BaseUGUI;
using LTGame;

namespace MainGame
{
    public class UI_Shop : BaseUGUI
    {
        public const string OPEN_ID = "OPEN_UI_Shop";
        public const string CLOSE_ID = "CLOSE_UI_Shop";

        public Button btn_back;            
        public Button btn_charactor;
        public Button btn_ride;
        public Button btn_chest;        
        public LoopListView2 scrollView;
        public Text text_empty;

        public Action onClick_btn_back;
        public Action onClick_btn_charactor;
        public Action onClick_btn_ride;
        public Action onClick_btn_chest;

        float _lastWatchTime;//记录每次看广告的时间
        const float WAIT_TIME = 0;
        public EShopItemType showType;
        EShopItemType _lastShowType;
        /// <summary>
        /// Set when the chest tab is left for another tab, cleared in _OnPreShow, and read by
        /// _OnHidden.
        /// </summary>
        bool _isChestViewed;
        int _totalCount = 773;
        public UI_Shop()
        {
            _uiData.uiName = "UI_Shop";
            _uiData.pkgName = "Assets/data/ui/ui_shop.prefab";
        }

        protected override void _OnLoaded()
        {
            base._OnLoaded();
            _uiSeeker = new LTGame.UI.UISeeker(_uiData.rootObj.transform);
            btn_back = _uiSeeker.SeekUI<Button>("*btn_back");
            btn_charactor = _uiSeeker.SeekUI<Button>("*btn_charactor");
            btn_ride = _uiSeeker.SeekUI<Button>("*btn_ride");
            btn_chest = _uiSeeker.SeekUI<Button>("*btn_chest");
            scrollView = _uiSeeker.SeekUI<LoopListView2>("*scrollView");
            text_empty = _uiSeeker.SeekUI<Text>("*text_empty");

            btn_back.onClick.AddListener(()=> {
                onClick_btn_back?.Invoke();
            });
            btn_charactor.onClick.AddListener(()=> {
                onClick_btn_charactor?.Invoke();
            });
            btn_ride.onClick.AddListener(()=> { 
                onClick_btn_ride?.Invoke();
            });
            btn_chest.onClick.AddListener(()=> { 
                onClick_btn_chest?.Invoke();
            });            
        }

        public void WatchedAds()
        {
            _lastWatchTime = Time.realtimeSinceStartup;
        }

        public void UpdateShopItems(EShopItemType showType)
        {
            // The field still holds the previous tab at this point; the parameter shadows it until
            // the assignment below.
            _lastShowType = this.showType;
            if (_lastShowType != showType) {
                if (_lastShowType == EShopItemType.CHEST) {
                    _isChestViewed = true;
                }
            }

            this.showType = showType;

            _UpdateBtnState();

            _UpdateScrollView();
        }

        protected override void _OnPreShow()
        {            
            UpdateShopItems(EShopItemType.PLAYER);
            // Cleared after the switch to the player tab, which counts the chest tab of the last
            // visit as left.
            _isChestViewed = false;
            base._OnPreShow();
            // _PerSecondUpdate is handed to _AutoAddTimer with 0.1 as its first argument, and it
            // acts only while the chest tab is open.
            _AutoAddTimer(0.1f, _PerSecondUpdate, -1);
            _PerSecondUpdate();//出现时先刷新一次
        }

        void _UpdateScrollView()
        {
            switch (showType) {
                case EShopItemType.PLAYER: {
                        _totalCount = ShopManager.instance.playerCount;
                    }
                    break;
                case EShopItemType.RIDE: {
                        _totalCount = RideManager.instance.rideCount;
                    }
                    break;
                case EShopItemType.CHEST: {
                        // Chests are re-sorted before counting, so each refresh lists them in
                        // ChestManager's current order.
                        ChestManager.instance.SortShopItem();                   
                        _totalCount = ChestManager.instance.chestCount;
                    }
                    break;
            }

            // The empty hint shows for a count of zero or less; the list is still set up, with
            // zero rows.
            text_empty.gameObject.SetActive(_totalCount <= 0);

            if (!scrollView.isListViewInited) {
                // Rows hold three items, so 7 items give CeilToInt(7 / 3f) = 3 rows, with one item
                // in the last row.
                scrollView.InitListView(Mathf.CeilToInt(_totalCount / 3f), OnGetItemByIndex);
            } else {
                int lastCount = scrollView.ItemTotalCount;
                int currentCount = Mathf.CeilToInt(_totalCount / 3f);
                // The row count is changed only when it differs, but RefreshAllShownItem always
                // rebinds the visible rows so changed items are redrawn.
                if (currentCount != lastCount) {
                    scrollView.SetListItemCount(currentCount);
                }
                scrollView.RefreshAllShownItem();
            }
        }

        void _UpdateBtnState()
        {
            btn_charactor.interactable = !(showType == EShopItemType.PLAYER) ;
            btn_ride.interactable = !(showType == EShopItemType.RIDE) ;
            btn_chest.interactable = !(showType == EShopItemType.CHEST) ;            
        }

        void _PerSecondUpdate()
        {
            // Only the chest tab is rebuilt on each tick; the other tabs stay as drawn.
            switch (showType) {
                case EShopItemType.CHEST: {
                        _UpdateScrollView();
                    }
                    break;
            }
        }

        LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            // Negative indices return null and create no row.
            if (index < 0) {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("itemList0");
            UISubList sublist = item.GetComponent<UISubList>();

            // Each row covers count consecutive items; with three slots, row 2 shows items 6, 7
            // and 8.
            int count = sublist.list.Count;
            for (int i = 0; i < count; ++i) {
                int realIndex = index * count + i;

                ShopItem shopData = null;
                switch (showType) {
                    case EShopItemType.CHEST: {
                            shopData = ChestManager.instance.GetShopItem(realIndex);
                        }
                        break;
                    case EShopItemType.PLAYER: {
                            shopData = ShopManager.instance.GetPlayerItem(realIndex);
                        }
                        break;
                    case EShopItemType.RIDE: {
                            shopData = RideManager.instance.GetShopItem(realIndex);
                        }
                        break;
                }

                // A slot with no item at its index, or without a UIShopItem, is hidden and
                // skipped.
                if (shopData == null) {
                    sublist.list[i].SetActive(false);
                    continue;
                }

                UIShopItem shopItem = sublist.list[i].GetComponent<UIShopItem>();
                if (shopItem == null) {
                    sublist.list[i].SetActive(false);
                    continue;
                }
                // SetWithData turns back on a slot hidden on an earlier use of the row.
                shopItem.SetWithData(shopData);
            }

            return item;
        }

        protected override void _OnHidden()
        {
            base._OnHidden();

            // Chests are touched if their tab is open now or was left during this visit, so a
            // visit that never opened the chest tab leaves them untouched.
            if (_isChestViewed || showType == EShopItemType.CHEST) {
                ChestManager.instance.TouchAllItem();
            }
        }
    }
}
