using System;
using System.Collections.Generic;

namespace MainGame
{
    /// <summary>
    /// One chest the player holds (saved by ChestManager). Its wait runs on network time from
    /// startTicks once opening starts; the price to open at once is the unlock coin share of the
    /// wait left.
    /// </summary>
    [Serializable]
    public class ChestData
    {
        public string name;
        public EChestType level;
        public EChestState state;
        /// <summary>
        /// Minutes to wait once opening starts (BoxStencil.unlock_time).
        /// </summary>
        public int needTime;
        /// <summary>
        /// Coins to open at once with the whole wait left (BoxStencil.unlock_coin).
        /// </summary>
        public int needCoin;
        /// <summary>
        /// Network time in ticks when the wait started; an ad moves it earlier.
        /// </summary>
        public long startTicks;
        /// <summary>
        /// Rolled by ChestManager.ForceOpen.
        /// </summary>
        public List<ChestReward> rewards;

        public string remainTime {
            get {
                var time = TimeSpan.FromSeconds(Math.Ceiling(_remainSeconds));
                return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)time.TotalHours, time.Minutes, time.Seconds);
            }
        }

        public int remainMinutes {
            get { return (int)Math.Ceiling(_remainSeconds / 60); }
        }

        public int remainCoin {
            get { return (int)Math.Ceiling(needCoin * _remainSeconds / (needTime * 60)); }
        }

        /// <summary>
        /// The whole wait until opening starts, then what is left of it on network time, never
        /// below 0.
        /// </summary>
        double _remainSeconds {
            get {
                if (state != EChestState.OPENING) {
                    return needTime * 60;
                }
                var passed = TimeSpan.FromTicks(GlobalUnit.netTimeManager.netTime.Ticks - startTicks).TotalSeconds;
                return Math.Max(0, needTime * 60 - passed);
            }
        }
    }
}
