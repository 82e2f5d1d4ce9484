/*
 * Keeps the player's chests as a list of ShopItem wrappers, each holding the ChestData that is the
 * saved part, all under one LocalData key. LoadConfig reads the BoxStencil rows and rebuilds the
 * wrappers from the saved list. AddChest fills a new chest from its level's row, and
 * StartOpenChest, WatchAD and ForceOpen change its timing on network time. Each change ends in
 * SaveData, which writes the whole list back.
 */
using System;
using System.Collections.Generic;
using AutoGen;
using LTGame;
using LTGame.Utils;

namespace MainGame
{
    /// <summary>
    /// Lazy singleton keeping the chests earned in runs as chest shop items; every change is saved
    /// at once. LoadConfig must run before anything else.
    /// </summary>
    class ChestManager
    {
        private static ChestManager _instance;
        public static ChestManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ChestManager();
                }
                return _instance;
            }
        }
        private ChestManager()
        {
        }

        private const string DATA_KEY = "CHEST_DATA_KEY";
        /// <summary>
        /// Minutes one reward ad takes off the wait.
        /// </summary>
        private const int AD_SKIP_MINUTES = 30;

        private List<BoxStencil> _configs;
        private List<ShopItem> _chestList;

        public int chestCount { get { return _chestList.Count; } }

        /// <summary>
        /// True while any chest is still NEW_GET (not seen in the chest tab).
        /// </summary>
        public bool hasNew
        {
            get
            {
                foreach (var item in _chestList)
                {
                    if (item.chestData.state == EChestState.NEW_GET)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public void LoadConfig()
        {
            _configs = ConfigManager.instance.GetConfig<BoxStencilConfig>().dataList;
            // When GetObj returns null the list is still created empty, so chestCount, hasNew and
            // GetShopItem work before any chest was ever saved.
            var datas = LocalData.instance.GetObj<List<ChestData>>(DATA_KEY);
            _chestList = new List<ShopItem>();
            if (datas == null)
            {
                return;
            }
            foreach (var data in datas)
            {
                _chestList.Add(new ShopItem() { itemType = EShopItemType.CHEST, chestData = data });
            }
        }

        public string GetChestIcon(EChestType level)
        {
            return _GetConfig(level).icon;
        }

        public void SortShopItem()
        {
            // Uses ShopItem's default ordering, so an index taken from GetShopItem before a sort
            // can point at a different chest after it.
            _chestList.Sort();
        }

        public ShopItem GetShopItem(int index)
        {
            // Past the end gives null rather than throwing, so a caller can fill slots until the
            // chests run out.
            if (index >= _chestList.Count)
            {
                return null;
            }
            return _chestList[index];
        }

        /// <summary>
        /// The chest tab has been seen: every NEW_GET chest becomes NO_OPEN.
        /// </summary>
        public void TouchAllItem()
        {
            bool changed = false;
            foreach (var item in _chestList)
            {
                if (item.chestData.state == EChestState.NEW_GET)
                {
                    item.chestData.state = EChestState.NO_OPEN;
                    changed = true;
                }
            }
            // Nothing is saved or announced when no chest was new; NEW_ITEM_COUNT_CHANGED makes a
            // shown idle menu refresh its red dot.
            if (changed)
            {
                SaveData();
                LTEventCenter.SendNotify("NEW_ITEM_COUNT_CHANGED");
            }
        }

        public void AddChest(EChestType level)
        {
            var config = _GetConfig(level);
            // needTime and needCoin are copied from the level's row into the chest, so what is
            // saved does not depend on later config; startTicks stays 0 until opening starts.
            var data = new ChestData()
            {
                name = config.name,
                level = level,
                state = EChestState.NEW_GET,
                needTime = config.unlock_time,
                needCoin = config.unlock_coin,
            };
            _chestList.Add(new ShopItem() { itemType = EShopItemType.CHEST, chestData = data });
            SaveData();
        }

        public void RemoveChest(ShopItem item)
        {
            _chestList.Remove(item);
            SaveData();
        }

        public void StartOpenChest(ChestData data)
        {
            data.state = EChestState.OPENING;
            // The wait counts from this network time; ChestData reads startTicks only while its
            // state is OPENING.
            data.startTicks = GlobalUnit.netTimeManager.netTime.Ticks;
            SaveData();
        }

        public void WatchAD(ChestData data)
        {
            // Moving the start earlier makes more time count as passed: with needTime 60 and 10
            // minutes gone, 50 minutes are left, and after one ad 20; with needCoin 100 the price
            // drops to ceil(100 * 1200 / 3600) = 34.
            data.startTicks -= TimeSpan.FromMinutes(AD_SKIP_MINUTES).Ticks;
            SaveData();
        }

        /// <summary>
        /// Ends the wait and rolls the rewards into data.rewards: the row's coins (id 0), then one
        /// ride fragment picked by the row's odds.
        /// </summary>
        public void ForceOpen(ChestData data)
        {
            data.state = EChestState.OPENING;
            // Backdating the start by the whole wait leaves 0 seconds at once, so remainCoin is 0
            // and the shop cell reads OPEN.
            data.startTicks = GlobalUnit.netTimeManager.netTime.Ticks - TimeSpan.FromMinutes(data.needTime).Ticks;

            var config = _GetConfig(data.level);
            data.rewards = new List<ChestReward>() { new ChestReward() { id = 0, number = config.reward_coin } };
            // reward_item, num and odds are parallel comma lists: entry i of each describes the
            // same fragment reward.
            var items = config.reward_item.Split(',');
            var nums = config.num.Split(',');
            var odds = config.odds.Split(',');
            int total = 0;
            foreach (var odd in odds)
            {
                total += int.Parse(odd);
            }
            // Range with ints excludes the top, so roll is 0 to total-1. With odds 50,30,20 and
            // roll 65: 65-50=15, then 15-30=-15 is below 0, so entry 1 is given.
            int roll = UnityEngine.Random.Range(0, total);
            for (int i = 0; i < items.Length; i++)
            {
                roll -= int.Parse(odds[i]);
                if (roll < 0)
                {
                    data.rewards.Add(new ChestReward() { id = int.Parse(items[i]), number = int.Parse(nums[i]) });
                    break;
                }
            }
            SaveData();
        }

        private BoxStencil _GetConfig(EChestType level)
        {
            // Find gives null when no row has this level.
            return _configs.Find(config => config.level == (int)level);
        }

        public void SaveData()
        {
            var datas = new List<ChestData>();
            foreach (var item in _chestList)
            {
                datas.Add(item.chestData);
            }
            // The whole list is written in its current order each time, then flushed to storage
            // with SaveAll.
            LocalData.instance.SaveObj(DATA_KEY, datas);
            LocalData.instance.SaveAll();
        }
    }
}
