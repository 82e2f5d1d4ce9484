/*
 * Keeps the player's rides: each ride starts as fragments that count up to a required number and,
 * once merged, becomes a usable ride shown in the shop. LoadConfig must run first, because it
 * fills the ride data list from saved data merged with the ride and chip config tables and then
 * builds one shop item per entry; before that the lists are null and the other members would
 * throw. AddFragment, MergeRide and SelectRide change this shared data, and each writes the whole
 * ride list and the selected ID back to local storage through SaveData.
 */
using AutoGen;
using LTGame;
using LTGame.Utils;
using MainGame;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MainGame
{
    /// <summary>
    /// 坐骑管理器
    /// </summary>
    class RideManager
    {
        /// <summary>
        /// Lazily created single instance; the private constructor keeps other code from making a
        /// second one.
        /// </summary>
        private static RideManager _instance;
        public static RideManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RideManager();
                }
                return _instance;
            }
        }
        private RideManager()
        {
        }
        /// <summary>
        /// 碎片已拥有数目
        /// </summary>
        private List<RideData> _rideDatas = null;
        /// <summary>
        /// 当前选中的坐骑ID
        /// </summary>
        private int _selectID;
        /// <summary>
        /// Counts shop items, which LoadConfig builds one per ride data entry.
        /// </summary>
        public int rideCount { get { return _rideList.Count; } }
        /// <summary>
        /// Set by LoadConfig to the shop item whose ID matches the saved selection, and later by
        /// SelectRide; stays null if no entry matches.
        /// </summary>
        public ShopItem currentRide { get; private set; }
        /// <summary>
        /// Shop items are built in the same order as the ride data list and each points at its ride
        /// data entry, so index i in one matches index i in the other.
        /// </summary>
        private List<ShopItem> _rideList;
        /// <summary>
        /// Storage keys for the serialized ride list and for the selected ride ID.
        /// </summary>
        private const string DATA_KEY = "RIDE_DATA_KEY";
        private const string SELECT_KEY = "RIDE_SELECT_KEY";
        /// <summary>
        /// Returns null for an index past the end; a negative index is not checked and throws.
        /// </summary>
        public ShopItem GetShopItem(int index)
        {
            if (index >= _rideList.Count)
                return null;
            return _rideList[index];
        }
        /// <summary>
        /// 添加坐骑碎片
        /// </summary>
        /// <param name="id">该坐骑碎片对应的坐骑ID</param>
        /// <param name="number">添加的碎片数目</param>
        public bool AddFragment(int id, int number)
        {
            // Every entry with a matching ID is updated, and the flag keeps the result of the last
            // match; with no match nothing changes, but the data is still saved and false is
            // returned.
            bool refreshShop = false;
            for (int i = 0; i < _rideDatas.Count; i++)
            {
                var ride = _rideDatas[i];

                if (ride.id == id)
                {
                    ride.currentCount += number;
                    if (ride.rideType == ERideState.PERFECTIVE)
                    {
                        refreshShop = false;
                    }
                    else
                    {
                        // Example: a fragment ride needing 10 with 9 held, given 1, reaches 10 and
                        // returns true; given 2 it reaches 11 and returns false. Merged rides
                        // still count up but always return false.
                        refreshShop = ride.currentCount <= ride.maxRequireCount;
                    }
                }
            }
            SaveData();
            return refreshShop;
        }

        /// <summary>
        /// Linear search by ID that throws instead of returning null, so callers must pass an ID
        /// that exists in the ride data, such as one from GetAllIDs.
        /// </summary>
        public RideData GetRideData(int rideID)
        {
            for (int i = 0; i < _rideDatas.Count; i++)
            {
                var ride = _rideDatas[i];

                if (ride.id == rideID)
                {
                    return ride;
                }
            }
            throw new Exception($"不存在的碎片ID:{rideID}");
        }

        /// <summary>
        /// 合并坐骑碎片
        /// </summary>
        public void MergeRide(RideData ride)
        {
            // Merging spends all fragments: the count goes back to zero and the ride becomes
            // usable.
            ride.currentCount = 0;
            ride.rideType = ERideState.PERFECTIVE;//合并以后就变为真正的坐骑了

            //刷新坐骑解锁状态
            for (int i = 0; i < _rideList.Count; i++)
            {
                var rideShopItem = _rideList[i];
                // Only the first shop item with the ride's ID is unlocked; the loop stops there.
                if (rideShopItem.id == ride.id)
                {
                    rideShopItem.unlockState = EShopItemSaveState.USED;
                    break;
                }
            }
            SaveData();
        }

        /// <summary>
        /// Clears the old selection flag before setting the new one so only one item stays marked;
        /// this relies on currentRide having been set by LoadConfig.
        /// </summary>
        public void SelectRide(ShopItem shopItem)
        {
            currentRide.isSelected = false;
            shopItem.isSelected = true;
            _selectID = shopItem.id;
            currentRide = shopItem;
            SaveData();
        }

        /// <summary>
        /// 获取可用碎片ID
        /// </summary>
        public List<int> GetAvailableIDs()
        {
            // Keeps rides still collectable as fragments, meaning not merged and below the
            // required count; for example, 10 needed with 10 held is left out.
            var list = new List<int>();
            for (int i = 0; i < _rideDatas.Count; i++)
            {
                var ride = _rideDatas[i];
                if (ride.rideType == ERideState.FRAGMENT && ride.currentCount < ride.maxRequireCount)
                {
                    list.Add(ride.id);
                }
            }
            return list;
        }

        /// <summary>
        /// 获取全部碎片ID
        /// </summary>
        public List<int> GetAllIDs()
        {
            // All IDs in stored order, merged or not.
            var list = new List<int>();
            for (int i = 0; i < _rideDatas.Count; i++)
            {
                var ride = _rideDatas[i];
                list.Add(ride.id);
            }
            return list;
        }

        public void LoadConfig()
        {
            // Starts from the saved list, or an empty one on first run, so saved fragment counts
            // and merge state survive a reload of the config.
            _rideDatas = LocalData.instance.GetObj<List<RideData>>(DATA_KEY);
            if (_rideDatas == null)
                _rideDatas = new List<RideData>();
            var rideStencilList = ConfigManager.instance.GetConfig<RideStencilConfig>().dataList;
            var chipStencilList = ConfigManager.instance.GetConfig<ChipStencilConfig>().dataList;

            // Each chip row yields one ride, joined to the ride row whose ID equals its rideid; a
            // chip row with no matching ride row is logged and skipped.
            for (int i = 0; i < chipStencilList.Count; i++)
            {
                var chipStencil = chipStencilList[i];

                RideStencil rideStencil = null;
                foreach (var rs in rideStencilList)
                {
                    if (rs.id == chipStencil.rideid)
                    {
                        rideStencil = rs;
                        break;
                    }
                }
                if (rideStencil == null)
                {
                    Debug.LogErrorFormat("[配置错误]碎片表中存在坐骑表不存在ID:{0},碎片ID为:{1}", chipStencil.rideid, chipStencil.id);
                    continue;
                }

                var pos = rideStencil.position.ToVector3();
                var rot = rideStencil.rotation.ToVector3();
                var sca = rideStencil.scale.ToVector3();

                var ride = new RideData()
                {
                    id = rideStencil.id,
                    currentCount = 0,
                    rideName = rideStencil.name,
                    iconPath = rideStencil.icon_str,
                    maxRequireCount = chipStencil.value,
                    valueCoin = chipStencil.money,
                    rideType = ERideState.FRAGMENT,
                    modelPath = rideStencil.model_path,
                    position = pos,
                    rotation = rot,
                    scale = sca
                };

                // The first chip row's ride is built already merged with a full count, so a new
                // save starts with one usable ride.
                if (i == 0)
                {
                    ride.rideType = ERideState.PERFECTIVE;
                    ride.currentCount = ride.maxRequireCount;
                }

                // Matching uses RideData's Equals. When a saved entry matches, only config-driven
                // fields are refreshed and its count and state are kept, so the first ride's grant
                // applies only to an entry new to the list.
                if (_rideDatas.Contains(ride))
                {
                    var index = _rideDatas.IndexOf(ride);
                    _rideDatas[index].maxRequireCount = chipStencil.value;
                    _rideDatas[index].iconPath = rideStencil.icon_str;
                    _rideDatas[index].modelPath = rideStencil.model_path;
                    _rideDatas[index].rideName = rideStencil.name;
                    _rideDatas[index].valueCoin = ride.valueCoin;
                    _rideDatas[index].position = ride.position;
                    _rideDatas[index].rotation = ride.rotation;
                    _rideDatas[index].scale = ride.scale;
                }
                else
                {
                    _rideDatas.Add(ride);
                }
            }

            // The saved selection defaults to the first entry's ID; with an empty list,
            // _rideDatas[0] throws.
            _selectID = LocalData.instance.GetInt(SELECT_KEY, _rideDatas[0].id);

            _rideList = new List<ShopItem>();

            for (int i = 0; i < _rideDatas.Count; i++)
            {
                var ride = _rideDatas[i];

                // Merged rides show as used and all others as locked.
                var item = new ShopItem()
                {
                    unlockState = ride.rideType==ERideState.PERFECTIVE?EShopItemSaveState.USED: EShopItemSaveState.LOCKED,
                    itemType = EShopItemType.RIDE,
                    rideData = _rideDatas[i],
                    isSelected = _selectID == ride.id,
                };
                _rideList.Add(item);

                if (item.isSelected)
                {
                    currentRide= item;
                }
            }
            // Saves at once so config changes and a new default selection are persisted.
            SaveData();
        }

        /// <summary>
        /// Writes both keys and then flushes all local data.
        /// </summary>
        public void SaveData()
        {
            LocalData.instance.SaveObj(DATA_KEY, _rideDatas);
            LocalData.instance.SaveInt(SELECT_KEY, _selectID);
            LocalData.instance.SaveAll();
        }

    }
}
