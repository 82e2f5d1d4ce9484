/*
 * Tracks a daily sign-in streak of up to five days, based on network time. If network time is
 * ready at construction, the saved record is checked at once; otherwise a placeholder record with
 * nothing to show is used, and a repeating one-second timer polls until network time arrives, then
 * runs the check and removes itself. Callers read the record through GetCurrentSignDay and persist
 * it with SaveData, because the check itself does not save.
 */
using LTGame;
using LTGame.Utils;
using System;
using UnityEngine;

namespace MainGame
{
    /// <summary>
    /// 签到数据
    /// </summary>
    [Serializable]
    public class SignSaveData
    {
        /// <summary>
        /// 上次签到的时间
        /// </summary>
        public long lastSignTick;
        /// <summary>
        /// 累计签到的天数
        /// </summary>
        public int signDay;
        /// <summary>
        /// 是否显示今天可以领取
        /// </summary>
        public bool shouldShow;
    }

    class SignManager
    {
        private const string SAVE_KEY = "SignManager";

        /// <summary>
        /// 签到奖励金额
        /// </summary>
        public int[] coinArray = new[] { 100, 300, 500, 1000, 0 };

        private SignSaveData _signData;

        public SignManager()
        {
            var isAvailable = GlobalUnit.netTimeManager.isNetTimeAvaliable;
            if (isAvailable)
            {
                _DoCheck();
            }
            else
            {
                _signData = new SignSaveData();
                _signData.shouldShow = false;
                // The timer ID is kept so _Update can remove the timer once network time arrives.
                _timerId = LTTimeManager.instance.AddTimer(1, _Update, -1);//等待网络时间-轮询方案
            }
        }
        int _timerId;

        /// <summary>
        /// Calendar dates are compared, so any other day, even the same day of another year, is a
        /// new one. A first run starts on day 1 and shows the reward.
        /// </summary>
        private void _DoCheck()
        {
            _signData = LocalData.instance.GetObj<SignSaveData>(SAVE_KEY);
            var currentDate = GlobalUnit.netTimeManager.netTime;
            if (_signData == null)
            {
                _signData = new SignSaveData();
                _signData.lastSignTick = currentDate.Ticks;
                _signData.signDay = 1;
                _signData.shouldShow = true;
            }
            else
            {
                var currentDay = currentDate.Date;
                var lastDate = new DateTime(_signData.lastSignTick);
                var lastDay = lastDate.Date;


                // Once signDay is past 5 the streak is finished and nothing is shown again.
                if (_signData.signDay > 5)//满5天了都
                {
                    _signData.shouldShow = false;
                }
                else if (lastDay != currentDay)
                {
                    // A new calendar day advances the streak and stamps the current time. For
                    // example, signDay 3 becomes 4 with the reward shown, while going from 5 to 6
                    // ends the streak with nothing shown.
                    _signData.lastSignTick = currentDate.Ticks;
                    _signData.shouldShow = true;
                    _signData.signDay++;
                    if (_signData.signDay > 5)
                    {
                        _signData.shouldShow = false;
                    }
                }
                else
                {
                    // Same day as the last sign-in: it is already counted.
                    _signData.shouldShow = false;
                }
            }
        }

        /// <summary>
        /// Polled every second by the timer the constructor starts, until network time is
        /// available.
        /// </summary>
        void _Update()
        {
            var isAvailable = GlobalUnit.netTimeManager.isNetTimeAvaliable;
            if (isAvailable)
            {
                _DoCheck();
                LTTimeManager.instance.RemoveTimer(_timerId);
            }
        }

        /// <summary>
        /// 获取当前应领取的签到奖励
        /// </summary>
        public SignSaveData GetCurrentSignDay()
        {
            // Returns the shared record rather than a copy, so changes made by a caller are what
            // SaveData writes.
            return _signData;
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        public void SaveData()
        {
            LocalData.instance.SaveObj(SAVE_KEY, _signData);
        }
    }
}
