/*
 * Lazily created singleton holding one run's score, ring streaks, energy, tokens and coins, plus
 * values kept across launches through LocalData: the high score, coins, game and relive counts,
 * the music flag and consecutive open days. StartGame adds a 0.1-second timer; each tick raises
 * the score and spawns fish when the score crosses thresholds. Ring passes add score through
 * ThroughCenter, ThroughBorder and ThroughMissed. AddEnergy reaching the cap runs a coroutine into
 * and back out of the reward scene, and GameOver removes the timer and saves records; other code
 * learns of changes through LTEventCenter notifications.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LTGame.Utils;
using LTGame;

namespace MainGame
{
    class GameManager
    {
        static GameManager _instance;

        /// <summary>
        /// Created on first access; the constructor reads saved data and registers the high-score
        /// callback, so that first access does both.
        /// </summary>
        public static GameManager instance {
            get {
                if(_instance == null) {
                    _instance = new GameManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Id returned by LTTimeManager.AddTimer in StartGame; GameOver removes the score timer
        /// through it.
        /// </summary>
        int _scoreTimerID;

        /// <summary>
        /// 通过的线圈数
        /// </summary>
        public int throughCircleCount {
            get;
            private set;
        }

        /// <summary>
        /// 连续通过的线圈数
        /// </summary>
        public int continueCircleCount {
            get;
            private set;
        }

        /// <summary>
        /// 通过的中心线圈数
        /// </summary>
        public int throughCircleCenterCount {
            get;
            private set;
        }

        /// <summary>
        /// 连续通过的中心线圈数
        /// </summary>
        public int continueCircleCenterCount {
            get;
            private set;
        }

        /// <summary>
        /// 最高得分
        /// </summary>
        public float highestScore {
            get;
            private set;
        }

        /// <summary>
        /// 得分
        /// </summary>
        public float score {
            get;
            private set;
        }

        /// <summary>
        /// 人鱼-神秘王国的能量值
        /// </summary>
        int _energyCount;

        public int energyCount {
            get {
                return _energyCount;
            }
        }

        /// <summary>
        /// Energy cap: AddEnergy clamps to it, and reaching it starts the reward scene.
        /// </summary>
        public const int MAX_ENERGY_COUNT = 100;

        /// <summary>
        /// 最后一次使用强制广告的时间
        /// </summary>
        public float lastWatchADTime {
            get;
            private set;
        }

        /// <summary>
        /// Minimum seconds of real time between two forced ads in ForceWatchAd.
        /// </summary>
        const float AD_SKIP_TIME = 60f;

        /// <summary>
        /// 当前连续穿过中心点的次数
        /// </summary>
        int _currentContinueCenter;
        /// <summary>
        /// 当前连续穿过线圈的次数
        /// </summary>
        int _currentContinueBorder;

        /// <summary>
        /// 游戏局数
        /// </summary>
        int _gameCount;

        /// <summary>
        /// 获取到的token数量
        /// </summary>
        public int tokenCount {
            get;
            private set;
        }

        /// <summary>
        /// 本局游戏获得的金币数
        /// </summary>
        public int addCoinCount {
            get;
            private set;
        }

        /// <summary>
        /// 吃到的宝箱
        /// </summary>
        public List<EChestType> chestList;

        /// <summary>
        /// 金币数
        /// </summary>
        int _coinCount;

        public int coinCount {
            get {
                return _coinCount;
            }
        }

        /// <summary>
        /// One decimal place, e.g. a score of 12.34 shows as "12.3".
        /// </summary>
        public string scoreStr {
            get {
                return System.String.Format("{0:0.0}", instance.score);
            }
        }

        public string coinStr {
            get {
                return System.String.Format("{0}", instance.coinCount);
            }
        }

        public string highestScoreStr {
            get {
                return System.String.Format("{0:0.0}", instance.highestScore);
            }
        }

        /// <summary>
        /// Every assignment writes through to LocalData and saves, including the one made by the
        /// constructor while loading.
        /// </summary>
        public int gameCount {
            get {
                return _gameCount;
            }
            private set {
                _gameCount = value;
                LocalData.instance.SaveInt(GAME_COUNT_KEY, _gameCount);
                LocalData.instance.SaveAll();
            }
        }

        /// <summary>
        /// 使用了复活服务的局数
        /// </summary>
        int _reliveCount;

        /// <summary>
        /// 使用了复活服务得到的分数
        /// </summary>
        float _reliveScore;

        public int reliveCount {
            get {
                return _reliveCount;
            }
            private set {
                _reliveCount = value;
                LocalData.instance.SaveInt(RELIVE_COUNT, reliveCount);
                LocalData.instance.SaveAll();
            }
        }

        /// <summary>
        /// Stored as an integer count of tenths, e.g. 12.37 is saved as 123 and read back by the
        /// constructor as 12.3; the cast drops digits past the first decimal.
        /// </summary>
        public float reliveScore {
            get {
                return _reliveScore;
            }
            private set {
                _reliveScore = value;
                LocalData.instance.SaveInt(RELIVE_SCORE, (int)(_reliveScore * 10));
                LocalData.instance.SaveAll();
            }
        }

        /// <summary>
        /// 是否使用了复活
        /// </summary>
        public bool isContinue {
            get;
            private set;
        }

        /// <summary>
        /// 保存最近一次打开的时间戳
        /// </summary>
        long _lastOpenTime;

        /// <summary>
        /// READY after construction, GAME during play, REWARD while the reward coroutine runs and
        /// OVER after GameOver; the score timer and AddEnergy only act in GAME.
        /// </summary>
        public EGameState eState {
            get;
            private set;
        }

        /// <summary>
        /// 连续登陆的天数
        /// </summary>
        int _continueOpenDay;

        public int continueOpenDay {
            get {
                return _continueOpenDay;
            }
        }

        private GameManager()
        {
            chestList = new List<EChestType>();

            // The high score loaded from the service is handled by _OnHandleHighScoreLoaded, which
            // compares it with highestScore.
            GameServiceHelper.instance.onHighScoreLoaded = _OnHandleHighScoreLoaded;

            // The high score is saved as tenths, so a stored 123 becomes 12.3.
            int score = LocalData.instance.GetInt(SCORE_KEY);
            highestScore = score * 1.0f / 10;
            int saveReliveScore = LocalData.instance.GetInt(RELIVE_SCORE);
            _reliveScore = saveReliveScore * 1.0f / 10;
            _coinCount = LocalData.instance.GetInt(COIN_KEY);
            // Goes through the gameCount setter, so the loaded value is written back and saved
            // straight away.
            gameCount = LocalData.instance.GetInt(GAME_COUNT_KEY);
            // Goes through the isMusicOn setter: a loaded true differs from the field's default
            // and is written back, while a loaded false matches it and is skipped.
            isMusicOn = LocalData.instance.GetBool(MUSIC_KEY, true);
            _reliveCount = LocalData.instance.GetInt(RELIVE_COUNT);
            // Defaults to 1, so a first launch counts as one day.
            _continueOpenDay = LocalData.instance.GetInt(CONTINUE_OPEN_COUNT, 1);
            _lastOpenTime = LocalData.instance.GetLong(SAVE_OPEN_TIME);
            DateTime lastOpenTime = new DateTime(_lastOpenTime);
            long nowTick = DateTime.Now.Ticks;
            // The current open is saved before comparing, so the next launch compares against this
            // one.
            LocalData.instance.SaveLong(SAVE_OPEN_TIME, nowTick);
            DateTime nowTime = new DateTime(nowTick);
            // Compared by calendar day, not elapsed time: opening at 23:50 and again at 00:10
            // gives a difference of one day.
            int dayDiff = (nowTime.Date - lastOpenTime.Date).Days;//计算上次打开时间和这次的相差天数
            // The next day extends the streak and a gap of two or more days resets it to 1; the
            // same day, or a negative difference from a clock set back, leaves it unchanged.
            if(dayDiff == 1)
            {
                _continueOpenDay++;
            }
            else if(dayDiff > 1)
            {
                _continueOpenDay = 1;
            }
            LocalData.instance.SaveInt(CONTINUE_OPEN_COUNT, _continueOpenDay);
            UnityEngine.Debug.Log("上次打开:" + lastOpenTime + "," + "已连续登陆" + _continueOpenDay + "天");
            eState = EGameState.READY;
        }

        const string MUSIC_KEY = "MUSIC_KEY";
        const string SCORE_KEY = "SCORE_KEY";
        const string COIN_KEY = "COIN_KEY";
        const string GAME_COUNT_KEY = "GAME_COUNT_KEY";
        const string SAVE_OPEN_TIME = "SAVE_OPEN_TIME";
        const string CONTINUE_OPEN_COUNT = "CONTINUE_OPEN_COUNT";
        const string RELIVE_COUNT = "RELIVE_COUNT";
        const string RELIVE_SCORE = "RELIVE_SCORE";

        bool _isMusicOn;

        public bool isMusicOn {
            get {
                return _isMusicOn;
            }
            set {
                if (_isMusicOn == value) {
                    return ;
                }
                _isMusicOn = value;
                LocalData.instance.SaveBool(MUSIC_KEY, _isMusicOn);
            }
        }

        /// <summary>
        /// Alternates the spawn at each big-fish threshold: true calls GenBigFish, false calls
        /// GenChenchuan; StartGame sets it to true for a new run.
        /// </summary>
        bool _genFish = false;

        /// <summary>
        /// The score at the last timer tick.
        /// </summary>
        float _lastTickScore;

        /// <summary>
        /// Runs every 0.1 s from the timer added in StartGame and adds 0.1 per tick; ticks outside
        /// GAME, such as during REWARD, add nothing and spawn nothing.
        /// </summary>
        void _TimerAddScore()
        {
            if(eState != EGameState.GAME) {
                return ;
            }
            // Measured from the last tick, so points a ring added in between are crossed too.
            float oldScore = _lastTickScore;
            score += 0.1f;
            _lastTickScore = score;
            // Race fish threshold, e.g. _lastGenFishScore 5 with a previous tick of 4.95 and a new
            // score of 5.05 spawns once. It is not advanced here, so it fires once per value until
            // EatFish or the reward exit moves it.
            if(_CheckPassPoint(oldScore, score, _lastGenFishScore)) {
                WorldController.instance.GenRaceFish();
            }
            // After a spawn the next threshold moves up 30, so starting at 20 gives spawns at 20,
            // 50, 80 and so on.
            if(_CheckPassPoint(oldScore, score, _lastBigFishScore)) {
                if(_genFish) {
                    WorldController.instance.GenBigFish();
                } else {
                    WorldController.instance.GenChenchuan();
                }
                _genFish = !_genFish;
                _lastBigFishScore += 30f;
            }
            LTEventCenter.SendNotify("UPDATE_SCORE");
        }

        /// <summary>
        /// 上一次大鱼生成的得分
        /// </summary>
        float _lastBigFishScore = 0f;

        /// <summary>
        /// 上一次赛鱼生成的的分数
        /// </summary>
        float _lastGenFishScore = 0f;

        /// <summary>
        /// True only when the value moves from below checkValue to at or above it, e.g. (19.95,
        /// 20.05, 20) is true and (20.05, 20.15, 20) is false.
        /// </summary>
        bool _CheckPassPoint(float oldValue, float newValue, float checkValue)
        {
            return oldValue < checkValue && newValue >= checkValue;
        }

        /// <summary>
        /// A service score above the local record replaces it and notifies the UI; otherwise the
        /// local record is posted to the service.
        /// </summary>
        void _OnHandleHighScoreLoaded(float score)
        {
            if(score > highestScore)
            {
                highestScore = score;
                LTEventCenter.SendNotify("ON_LOAD_HIGH_SCORE");
            }
            else
            {
                GameServiceHelper.instance.PostScore(highestScore);
            }
        }

        /// <summary>
        /// 开始游戏,当isContinue为false,调用会重置得分变量
        /// </summary>
        public void StartGame(bool isContinue)
        {
            this.isContinue = isContinue;
            // When continuing, the score, energy, tokens, coins gained, chests and spawn
            // thresholds carry over from the previous attempt; the streaks are reset and a timer
            // is added in both cases.
            if(!isContinue) {
                score = 0;
                _lastTickScore = 0;
                _energyCount = 0;
                // The first big spawn comes at score 20 and the first race fish at 5.
                _lastBigFishScore = 20f;
                _lastGenFishScore = 5f;
                tokenCount = 0;
                addCoinCount = 0;
                chestList.Clear();
                _genFish = true;
            }
            // Each call overwrites the stored id; only GameOver removes the timer by it.
            _scoreTimerID = LTTimeManager.instance.AddTimer(0.1f, _TimerAddScore);

            _currentContinueCenter = 0;
            _currentContinueBorder = 0;

            eState = EGameState.GAME;
        }

        /// <summary>
        /// Shows an interstitial at most once per 60 s of real time, never when ads are removed,
        /// and only when one is loaded. lastWatchADTime starts at 0, so no ad shows in the first 60
        /// s after startup. The time is only stored when an ad is shown, and audio stays muted
        /// until the ad's callback restores it.
        /// </summary>
        public void ForceWatchAd () {
            float time = Time.realtimeSinceStartup;
            if(time - lastWatchADTime < AD_SKIP_TIME || ADManager.instance.isRemovedAds) {
                return ;
            }
            if(ADManager.instance.isInterstitialAdsLoaded) {
                lastWatchADTime = time;
                GlobalUnit.audioManager.MuteAudio();
                ADManager.instance.ShowNormalAds(()=>{
                    GlobalUnit.audioManager.RestoreAudio();
                });
            }
        }

        public void ResetHighestScore(float score)
        {
            highestScore = score;
        }

        /// <summary>
        /// Records the chest and moves the next race fish to 10 points past the current score, e.g.
        /// eaten at 32.4 means the next spawn is at 42.4.
        /// </summary>
        public void EatFish(EChestType chestType)
        {
            _lastGenFishScore = score + 10f;
            chestList.Add(chestType);
        }

        /// <summary>
        /// 游戏结束
        /// </summary>
        public void GameOver()
        {
            // GAME_OVER is sent while eState is still GAME; the best streaks are then folded in, a
            // counter is saved, the timer is removed, and a new record is saved as tenths and
            // posted.
            LTEventCenter.SendNotify("GAME_OVER");
            eState = EGameState.OVER;
            Debug.Log("完成游戏:" + gameCount + "局");
            Debug.Log("是否使用复活:" + isContinue);
            Debug.Log("本场游戏得分:" + score);
            if(continueCircleCount < _currentContinueBorder) {
                continueCircleCount = _currentContinueBorder;
            }
            if(continueCircleCenterCount < _currentContinueCenter) {
                continueCircleCenterCount = _currentContinueCenter;
            }
            // A continued run adds its whole score to reliveScore, including the points from
            // before the relive, because StartGame(true) keeps the score.
            if(!isContinue) {
                gameCount++;
            } else {
                reliveCount++;
                Debug.Log("本场游戏使用了复活,复活得到的分数:" + score);
                reliveScore += score;
            }
            LTTimeManager.instance.RemoveTimer(_scoreTimerID);
            if(highestScore < score) {
                highestScore = score;
                GameServiceHelper.instance.PostScore(highestScore);
                LocalData.instance.SaveInt(SCORE_KEY, (int)(highestScore * 10));
                LocalData.instance.SaveAll();
            }
            LTEventCenter.SendNotify("SHOP_UNLOCK_CHECK");
        }

        /// <summary>
        /// 加能量
        /// </summary>
        /// <param name="value">Value.</param>
        public void AddEnergy(int value)
        {
            // Ignored outside GAME, so energy gained during REWARD is dropped. The coroutine sets
            // REWARD before its first yield, so further calls are ignored until it returns to
            // GAME.
            if(eState != EGameState.GAME) {
                return ;
            }
            _energyCount += value;
            LTEventCenter.SendNotify("UPDATE_ENERGY");
            if(_energyCount >= MAX_ENERGY_COUNT) {
                _energyCount = MAX_ENERGY_COUNT;
                Debug.Log("触发切换场景");
                LTEventCenter.SendNotify("CLOSE_UI_Checkpoint");
                MonoHelper.instance.StartCoroutine(_SwitchToRewardScene());
            }
        }

        /// <summary>
        /// Timed sequence: fade and stop the player, show the ride intro, fade into the reward
        /// scene, drain energy, then after 20 s return to the normal scene. The waits total 0.5 +
        /// 1.8 + 0.4 + 0.2 + 20 + 0.5 = 23.4 s.
        /// </summary>
        IEnumerator _SwitchToRewardScene()
        {
            eState = EGameState.REWARD;
            LTEventCenter.SendNotify("START_FADEIN");
            LTEventCenter.SendNotify("STOP_PLAYER");
            yield return new WaitForSeconds(0.5f);
            LTEventCenter.SendNotify("START_FADEOUT");
            WorldController.instance.HideNormalScene();
            LTEventCenter.SendNotify("REWARD_RIDE_ENTER");
            yield return new WaitForSeconds(1.8f);
            LTEventCenter.SendNotify("START_FADEIN");
            yield return new WaitForSeconds(0.4f);
            WorldController.instance.ShowRewardScene();
            LTEventCenter.SendNotify("REWARD_ENTER");
            yield return new WaitForSeconds(0.2f);
            LTEventCenter.SendNotify("START_FADEOUT");
            // Drains in parallel, one point every two frames, so 100 energy empties in 200 frames
            // (about 3.3 s at 60 fps).
            MonoHelper.instance.StartCoroutine(_DecreaseEnergy());
            yield return new WaitForSeconds(20f);

            // Set to 0 whether or not the drain has finished.
            _energyCount = 0;
            LTEventCenter.SendNotify("START_FADEIN");
            yield return new WaitForSeconds(0.5f);
            WorldController.instance.SwitchToNormal();
            // The next race fish comes five points after the return.
            _lastGenFishScore = score + 5f;
            LTEventCenter.SendNotify("START_FADEOUT");
            LTEventCenter.SendNotify("REWARD_EXIT");
            eState = EGameState.GAME;
        }

        IEnumerator _DecreaseEnergy()
        {
            while(_energyCount > 0) {
                yield return null;
                yield return null;
                _energyCount--;
                LTEventCenter.SendNotify("UPDATE_ENERGY");
            }
        }

        public void AddToken(int addNum)
        {
            tokenCount += addNum;
            LTEventCenter.SendNotify("UPDATE_TOKEN");
        }

        /// <summary>
        /// Adds to both the saved total and this run's gain, saving on every call.
        /// </summary>
        public void AddCoin(int addNum)
        {
            _coinCount += addNum;
            addCoinCount += addNum;
            LTEventCenter.SendNotify("UPDATE_COIN");
            LocalData.instance.SaveInt(COIN_KEY, _coinCount);
            LocalData.instance.SaveAll();
        }

        /// <summary>
        /// The centre streak counts itself, so the points added are streak + 1: the first centre
        /// gives 2, a second in a row 3 and a third 4. It also extends the ring streak.
        /// </summary>
        public void ThroughCenter()
        {
            _currentContinueCenter++;
            _currentContinueBorder++;
            score += _currentContinueCenter + 1;
            LTEventCenter.SendNotify("THROUGH_PORTAL", _currentContinueCenter + 1);
            GlobalUnit.audioManager.PlayOneShot(7200003);
            throughCircleCenterCount++;
            throughCircleCount++;
        }

        public void ThroughBorder()
        {
            // Passing the border breaks the centre streak (its best is kept) but extends the ring
            // streak.
            continueCircleCenterCount = Mathf.Max(continueCircleCenterCount, _currentContinueCenter);
            _currentContinueCenter = 0;
            _currentContinueBorder++;
            score += 1;
            LTEventCenter.SendNotify("THROUGH_PORTAL", 1);
            GlobalUnit.audioManager.PlayOneShot(7200002);
            throughCircleCount++;
        }

        public void ThroughMissed()
        {
            // Both current streaks are folded into their bests and then broken.
            continueCircleCount = Mathf.Max(continueCircleCount, _currentContinueBorder);
            continueCircleCenterCount = Mathf.Max(continueCircleCenterCount, _currentContinueCenter);
            _currentContinueCenter = 0;
            _currentContinueBorder = 0;
        }
    }
}
