/*
 * Keeps the shop's player roster, each entry's unlock state and the selected player, and persists
 * them through LocalData under one key. InitAll builds the roster from the player stencil config
 * and registers the event handlers bound in the constructor. LoadSaveData must follow it, since it
 * reads states onto the built items and rebuilds a fresh save from the first entry when no stored
 * selection matches. Each state change goes both to ShopSaveData, which stores it as an int per
 * id, and to the matching ShopItem field, so memory and save agree. The SHOP_UNLOCK_CHECK,
 * GAME_OVER and CLOSE_SHOP_UI events drive automatic unlocking, marking the played player USED and
 * clearing NEW marks, each followed by a save.
 */
using System.Collections.Generic;
using UnityEngine;
using LTGame;
using LTGame.Utils;

namespace MainGame {
    /// <summary>
    /// Wraps one of three config sources chosen by itemType; id, name and imagePath read only the
    /// matching source, so the other two may be null. ShopManager builds only PLAYER items.
    /// </summary>
    public class ShopItem : System.IComparable<ShopItem> {
        public int id {
            get {
                switch (itemType) {
                    case EShopItemType.PLAYER:
                        return playerConfig.id;
                    case EShopItemType.RIDE:
                        return rideData.id;
                    default:
                        // CHEST has no case here and falls through to id 0.
                        return 0;
                }
            }
        }
        public string name {
            get {
                switch (itemType) {
                    case EShopItemType.PLAYER:
                        return playerConfig.name;
                    case EShopItemType.RIDE:
                        return rideData.rideName;
                    case EShopItemType.CHEST:
                        return chestData.name;
                    default:
                        return "NA-" + itemType;
                }
            }
        }
        public EShopItemType itemType;
        public string desc;

        public EShopItemSaveState unlockState;
        /// <summary>
        /// Any state but LOCKED counts as unlocked.
        /// </summary>
        public bool isUnlocked => (unlockState != EShopItemSaveState.LOCKED);

        public bool isSelected;
        public string prefabPath;
        public string imagePath {
            get {
                switch (itemType) {
                    case EShopItemType.PLAYER:
                        return playerConfig.icon_str;
                    case EShopItemType.RIDE:
                        return rideData.iconPath;
                    case EShopItemType.CHEST:
                        // A chest's icon is looked up from ChestManager by its level rather than
                        // stored on the item.
                        return ChestManager.instance.GetChestIcon(chestData.level);
                    default:
                        return "NA-" + itemType + ".png";
                }
            }
        }

        public AutoGen.PlayerStencil playerConfig;
        public RideData rideData;
        public ChestData chestData;

        /// <summary>
        /// Only two chests compare unequal; any pair involving a non-chest returns 0. Between
        /// chests the higher state value sorts first, ties broken by higher level first: this level
        /// 1 against other level 3 gives 3 - 1 = 2, so this sorts after.
        /// </summary>
        public int CompareTo(ShopItem other) {
            if (this.itemType == EShopItemType.CHEST && other.itemType == EShopItemType.CHEST) {
                if (this.chestData.state == other.chestData.state) {
                    return (int)other.chestData.level - (int)this.chestData.level;
                }
                else {
                    return (int)other.chestData.state - (int)this.chestData.state;
                }
            }
            return 0;
        }
    }

    [System.Serializable]
    public class ShopSaveData {
        public static string STORE_KEY = "SHOP_SAVE_DATA";
        /// <summary>
        /// Maps item id to an EShopItemSaveState stored as int; ids with no entry read as LOCKED.
        /// </summary>
        public Dictionary<int, int> saveData = new Dictionary<int, int>();
        /// <summary>
        /// Id of the selected player; when no roster entry matches it, LoadSaveData rebuilds the
        /// save.
        /// </summary>
        public int selectRoldID = 0;
        public int selectTailID = 0;


        public EShopItemSaveState GetItemState(int id) {
            // TryGetValue overwrites this initial value either way; the else branch is what
            // supplies LOCKED.
            int state=(int)EShopItemSaveState.LOCKED;
            if (saveData.TryGetValue(id, out state))
            {
                return (EShopItemSaveState)state;
            }
            else {
                return EShopItemSaveState.LOCKED;
            }
        }

        /// <summary>
        /// Returns whether the stored state changed. Setting LOCKED on an id with no entry returns
        /// false and stores nothing, since a missing entry already reads as LOCKED.
        /// </summary>
        public bool SetPlayerState(int id, EShopItemSaveState newState = EShopItemSaveState.NEW) {
            EShopItemSaveState curState = GetItemState(id);
            if (curState == newState) {
                return false;
            }
            saveData[id] = (int)newState;
            return true;
        }

        public bool IsPlayerSelected(int id) {
            return selectRoldID == id;
        }

        public bool IsTailSelected(int id) {
            return selectTailID == id;
        }
    }

    class ShopManager {

        /// <summary>
        /// Roster in config order; entry 0 is the default player of a freshly built save.
        /// </summary>
        List<ShopItem> _playerList;
        private ShopItem _selectPlayer;
        public int playerCount { get { return _playerList.Count; } }
        public ShopItem currentPlayer { get { return _selectPlayer; } }

        /// <summary>
        /// Remembered even when not in the roster, so UnlockSignPlayer can add it later.
        /// </summary>
        public ShopItem signPlayer { get; private set; }
        /// <summary>
        /// Count of NEW players; recomputed only by the shop unlock check and zeroed on shop close.
        /// </summary>
        public int newItemCount { get; private set; }
        public bool hasNew {
            get {
                if (newItemCount > 0) {
                    return true;
                }
                else if (ChestManager.instance.hasNew) {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Number of USED players, recomputed at the start of each _RefreshShopItems; it feeds
        /// unlock type 1011 and the achievement progress text.
        /// </summary>
        public int playedItemCount { get; private set; }

        private ShopSaveData _saveData;
        private bool _isInited;
        private LTEventContainer _eventContainer;
        
        private static ShopManager _instance;
        /// <summary>
        /// Created on first access.
        /// </summary>
        public static ShopManager instance { get {
                if (_instance == null) {
                    _instance = new ShopManager();
                }
                return _instance;
        } }

        private ShopManager() {
            _playerList = new List<ShopItem>();
            _eventContainer = new LTEventContainer();
            // Handlers are only bound here; they start receiving events once InitAll calls
            // RegistAll.
            _eventContainer.BindEvent("SHOP_UNLOCK_CHECK", _HandleShopUnlockCheck);
            _eventContainer.BindEvent("GAME_OVER", _HandleGameOver);
            _eventContainer.BindEvent("CLOSE_SHOP_UI", _HandleShopClose);
            _isInited = false;
        }


        private void _HandleGameOver(object o) {
            // Playing a round moves the current player from NEW or UNUSED to USED, and saves it.
            this.UsePlayer(currentPlayer);
            SaveAll();
        }

        private void _HandleShopClose(object o) {
            // Records whether any NEW player was cleared, so the count notice goes out only then;
            // newItemCount is zeroed regardless.
            bool isRem = false;
            foreach (var player in _playerList) {
                if (player.unlockState == EShopItemSaveState.NEW) {
                    this.WatchPlayer(player);
                    isRem = true;
                }
            }
            newItemCount = 0;
            SaveAll();
            if (isRem) {
                LTEventCenter.SendNotify("NEW_ITEM_COUNT_CHANGED");
            }
        }

        private void _HandleShopUnlockCheck(object o) {
            // Saving and recounting happen only when something unlocked; the notice fires only if
            // the recount differs, e.g. 2 held against 3 counted sets 3 and notifies.
            bool shopChanged = _RefreshShopItems();
            if (shopChanged) {
                SaveAll();
                var newNum = _CountNewItemNum();
                if (newItemCount != newNum) {
                    newItemCount = newNum;
                    LTEventCenter.SendNotify("NEW_ITEM_COUNT_CHANGED");
                }
            }
        }

        private int _CountNewItemNum() {
            int num = 0;
            foreach (var item in _playerList) {
                if (item.unlockState == EShopItemSaveState.NEW) {
                    num += 1;
                }
            }
            return num;
        }

        private bool _RefreshShopItems() {
            var changed = false;
            // Counted before the loop, so players unlocked in this pass become NEW, not USED, and
            // don't raise this count until played.
            playedItemCount = _playerList.FindAll(item => item.unlockState == EShopItemSaveState.USED).Count;
            foreach (var shopItem in _playerList) {
                // Already unlocked items are skipped, so this pass never turns USED or UNUSED back
                // into NEW.
                if (shopItem.isUnlocked) {
                    continue;
                }

                var isUnlock = false;
                // Each type code compares one GameManager counter, or playedItemCount, with numb
                // as a threshold met at >=. Codes without a case, including the sign-in type 1012,
                // never unlock here.
                switch (shopItem.playerConfig.unlock_type) {
                    case 1002:
                        if (GameManager.instance.highestScore >= shopItem.playerConfig.numb) {
                            UnlockPlayer(shopItem);
                            isUnlock = true;
                        }
                        break;
                    case 1003:
                        if (GameManager.instance.throughCircleCount >= shopItem.playerConfig.numb) {
                            UnlockPlayer(shopItem);
                            isUnlock = true;
                        }
                        break;
                    case 1004:
                        if (GameManager.instance.throughCircleCenterCount >= shopItem.playerConfig.numb) {
                            UnlockPlayer(shopItem);
                            isUnlock = true;
                        }
                        break;
                    case 1005:
                        if (GameManager.instance.gameCount >= shopItem.playerConfig.numb) {
                            UnlockPlayer(shopItem);
                            isUnlock = true;
                        }
                        break;
                    case 1006:
                        if (GameManager.instance.continueCircleCount >= shopItem.playerConfig.numb) {
                            UnlockPlayer(shopItem);
                            isUnlock = true;
                        }
                        break;
                    case 1007:
                        if (GameManager.instance.continueCircleCenterCount >= shopItem.playerConfig.numb) {
                            UnlockPlayer(shopItem);
                            isUnlock = true;
                        }
                        break;
                    case 1008:
                        if (GameManager.instance.continueOpenDay >= shopItem.playerConfig.numb) {
                            UnlockPlayer(shopItem);
                            isUnlock = true;
                        }
                        break;
                    case 1009:
                        if (GameManager.instance.reliveCount >= shopItem.playerConfig.numb) {
                            UnlockPlayer(shopItem);
                            isUnlock = true;
                        }
                        break;
                    case 1010:
                        if (GameManager.instance.reliveScore >= shopItem.playerConfig.numb) {
                            UnlockPlayer(shopItem);
                            isUnlock = true;
                        }
                        break;
                    case 1011:
                        if (playedItemCount >= shopItem.playerConfig.numb) {
                            UnlockPlayer(shopItem);
                            isUnlock = true;
                        }
                        break;
                }

                if (isUnlock) {
                    changed = true;
                    // One notice per newly unlocked item, carrying its desc.
                    LTEventCenter.SendNotify("NEW_ITEM_UNLOCKED", shopItem.desc);
                }
            }

            return changed;
        }

        public void InitAll() {
            // Later calls are no-ops, so the roster is built and events registered once.
            if (_isInited) {
                return;
            }
            _isInited = true;
            // Ride and chest configs are loaded before the roster is built.
            RideManager.instance.LoadConfig();
            ChestManager.instance.LoadConfig();
            
            var playerList = ConfigManager.instance.GetConfig<AutoGen.PlayerStencilConfig>().dataList;
            foreach (var playerConfig in playerList) {
                ShopItem item = new ShopItem()
                {
                    desc = playerConfig.intro,
                    prefabPath = playerConfig.model_path,
                    playerConfig = playerConfig,
                    itemType = EShopItemType.PLAYER,
                };
                // The sign-in player is always remembered but joins the roster at init only when
                // the current sign day is at least 4; otherwise UnlockSignPlayer adds it.
                if (playerConfig.unlock_type ==  1012) {
                    this.signPlayer = item;
                    var nowSign = GlobalUnit.signManager.GetCurrentSignDay();
                    if (nowSign.signDay >= 4) {
                        _playerList.Add(item);
                    }
                }
                else {
                    _playerList.Add(item);
                }
            }
            
            _eventContainer.RegistAll();
        }


        public void LoadSaveData() {
            // A missing save yields a fresh one with the first roster entry USED and selected.
            _saveData = LocalData.instance.GetObj<ShopSaveData>(ShopSaveData.STORE_KEY);
            if (_saveData == null) {
                _saveData = _GenNewSaveData();
            }

            bool selectedFlag = false;

            // SelectPlayer saves on a match, which also writes the loaded data back.
            foreach (var item in _playerList) {
                item.unlockState = _saveData.GetItemState(item.id);
                var selected = _saveData.IsPlayerSelected(item.id);
                if (selected) {
                    SelectPlayer(item);
                    selectedFlag = true;
                }
            }

            if (!selectedFlag) {
                // The rebuilt save drops all earlier unlocks and selects the first player, so an
                // unmatched selection resets progress, in memory as in the save.
                _saveData = _GenNewSaveData();
                foreach (var item in _playerList) {
                    item.unlockState = _saveData.GetItemState(item.id);
                    var selected = _saveData.IsPlayerSelected(item.id);
                    if (selected) {
                        SelectPlayer(item);
                        selectedFlag = true;
                    }
                }
            }

            // NEW marks from an earlier session become UNUSED at load; newItemCount is not touched
            // here.
            foreach (var item in _playerList) {
                if (item.unlockState == EShopItemSaveState.NEW) {
                    WatchPlayer(item);
                }
            }
        }

        public ShopItem GetPlayerItem(int index) {
            // Out-of-range indices give null instead of throwing.
            if (index < 0) {
                return null;
            }
            if (index >= _playerList.Count) {
                return null;
            }
            return _playerList[index];
        }

        public void UsePlayer(ShopItem item) {
            // Neither UsePlayer nor WatchPlayer writes to storage; callers follow with SaveAll.
            _saveData.SetPlayerState(item.id, EShopItemSaveState.USED);
            item.unlockState = EShopItemSaveState.USED;
        }

        public void WatchPlayer(ShopItem item) {
            _saveData.SetPlayerState(item.id, EShopItemSaveState.UNUSED);
            item.unlockState = EShopItemSaveState.UNUSED;
        }

        public void UnlockSignPlayer() {
            // Contains keeps the sign-in player from being added twice when it already joined at
            // InitAll.
            if (!_playerList.Contains(this.signPlayer)) {
                _playerList.Add(this.signPlayer);
            }
            _saveData.SetPlayerState(this.signPlayer.id, EShopItemSaveState.NEW);
            this.signPlayer.unlockState = EShopItemSaveState.NEW;
            SaveAll();
        }

        //解锁角色，获取后
        public void UnlockPlayer(ShopItem item) {
            // Sets NEW whatever the current state; _RefreshShopItems passes it only locked items.
            _saveData.SetPlayerState(item.id, EShopItemSaveState.NEW);
            item.unlockState = EShopItemSaveState.NEW;
        }

        /// <summary>
        /// Storage always gets NEW, but the in-memory state is NEW or UNUSED by isNew, and the
        /// player becomes selected, which saves. If storage already held NEW, it returns early
        /// without selecting.
        /// </summary>
        public void UnlockPlayer(int id, bool isNew=true) {
            var hasChange = _saveData.SetPlayerState(id, EShopItemSaveState.NEW);
            if (!hasChange) {
                return;
            }
            foreach (var player in _playerList) {
                if (player.id == id) {
                    player.unlockState = (isNew) ?(EShopItemSaveState.NEW) : (EShopItemSaveState.UNUSED);
                    SelectPlayer(player);
                    break;
                }
            }
        }

        /// <summary>
        /// Moves the isSelected flag, records the id and saves on each call.
        /// </summary>
        public void SelectPlayer(ShopItem item) {
            if (_selectPlayer != null) {
                _selectPlayer.isSelected = false;
            }
            _selectPlayer = item;
            _selectPlayer.isSelected = true;
            _saveData.selectRoldID = _selectPlayer.id;
            SaveAll();
        }

        public void SaveAll() {
            // Stores the object under STORE_KEY, then flushes LocalData.
            LocalData.instance.SaveObj(ShopSaveData.STORE_KEY, _saveData);
            LocalData.instance.SaveAll();
        }

        /// <summary>
        /// Requires a non-empty player list; the first player starts USED and is selected.
        /// </summary>
        private ShopSaveData _GenNewSaveData() {
            ShopSaveData data = new ShopSaveData();
            data.saveData = new Dictionary<int, int>();
            data.saveData[_playerList[0].id] = (int)EShopItemSaveState.USED;
            data.selectRoldID = _playerList[0].id;
            return data;
        }
    }
}
